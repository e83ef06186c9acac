/*
 * Tutorial that sends its messages in order, waiting timeBetweenMessages[i] seconds of scaled time
 * before sending message i.
 */
using System.Collections;
using UnityEngine;

public class TimedTutorial : LevelTutorial
{
    public TutorialMessageSO[] messages;

    public float[] timeBetweenMessages;
    
    
    public override void StartTutorial()
    {
        StartCoroutine(RunTutorialCr());
    }

    public override void EndTutorial()
    {
        base.EndTutorial();
    }

    IEnumerator RunTutorialCr()
    {
        for(int i = 0; i < messages.Length; i++)
        {
            // timeBetweenMessages must have at least as many entries as messages.
            yield return new WaitForSeconds(timeBetweenMessages[i]);
            tutorialManager.SendMessage(messages[i]);
        }
    }

   
}
