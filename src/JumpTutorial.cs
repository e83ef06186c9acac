/*
 * Jump tutorial. After message1Time it sends message1, and on the first swipe start after that it
 * sends message2, only once. Swipes before StartTutorial or before message1 is sent are ignored.
 * The swipe handler is subscribed only while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpTutorial : LevelTutorial
{
    public TutorialMessageSO message1;
    public TutorialMessageSO message2;

    public float message1Time;

    private bool _didFirstMessage = false;
    private bool _isDone = false;

    private bool _isStarted = false;
    
    public override void StartTutorial()
    {
        StartCoroutine(FirstTwoMessagesCr());
        _isStarted = true;
    }

    IEnumerator FirstTwoMessagesCr()
    {
        // This is a scaled-time wait, so the delay pauses while timeScale is zero.
        yield return new WaitForSeconds(message1Time);
        
        _didFirstMessage = true;
        tutorialManager.SendMessage(message1);
       
    }

    
    
    private void OnEnable()
    {
        ShotManager.OnStartSwipe += HandleStartSwipe;
    }

    private void OnDisable()
    {
        ShotManager.OnStartSwipe -= HandleStartSwipe;
    }

    void HandleStartSwipe()
    {
        if (_isDone || _isStarted == false || _didFirstMessage == false) return;
        tutorialManager.SendMessage(message2);
        _isDone = true;
    }
    
}
