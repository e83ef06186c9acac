/*
 * Base for per-level tutorials, keyed by levelInfo. The manager calls Init before StartTutorial.
 * Ending a tutorial stops its coroutines and destroys its object.
 */
using UnityEngine;

public abstract class LevelTutorial : MonoBehaviour
{
	public LevelInfo levelInfo;
    protected TutorialManager tutorialManager;


    public void Init(TutorialManager tutorialManager)
    {
        this.tutorialManager = tutorialManager;
    }

    public abstract void StartTutorial();
    public virtual void EndTutorial()
    {
        StopAllCoroutines();
        Destroy(gameObject);
    }



}
