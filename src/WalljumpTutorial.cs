/*
 * Wall-jump tutorial that sends message1 when started and message2 on the first wall hit, only
 * once. Wall hits are listened for only while the component is enabled.
 */
using UnityEngine;

public class WalljumpTutorial : LevelTutorial
{
    public TutorialMessageSO message1;
    public TutorialMessageSO message2;

    private bool _isDone = false;
    
    public override void StartTutorial()
    {
       tutorialManager.SendMessage(message1);
    }

    private void OnEnable()
    {
        Bubble.OnHitWall += HandleHitWall;
    }

    private void OnDisable()
    {
        Bubble.OnHitWall -= HandleHitWall;
    }

    void HandleHitWall()
    {
        if (_isDone) return;
        tutorialManager.SendMessage(message2);
        _isDone = true;
    }
}
