/*
 * Shows a comic chapter as locked or unlocked and handles its click. A locked chapter shakes and
 * plays a lock sound. An unlocked one punches its scale and asks the menu comic loader to play the
 * strip.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChapterButton : MonoBehaviour
{
    public ComicStripSO stripToLoad;
    public Button button;
    public Image chapterImage;

    private bool _isUnlocked;

    public Transform shakeWhenLockedTransform;


    void OnEnable()
    {
        if (!stripToLoad) return;
        // Unlocked only when the strip's world is fully completed, e.g. 8 of 8 levels. A button
        // with no strip keeps its previous state.
        _isUnlocked = BlueprintHolder.levelCount[stripToLoad.levelInfo.worldNum] ==
                      ProgressLoaderSaver.GetWorldProgress(stripToLoad.levelInfo.worldNum).levelsCompleted;
        chapterImage.color = _isUnlocked ? Color.white : Color.black;
    }


    public void Click()
    {
        if (_isUnlocked == false)
        {
            shakeWhenLockedTransform.DOPunchRotation(10f * Vector3.forward, .5f, 10, 1f);
            Audio.Event("ui_lock_locked");
            return;
        }

        shakeWhenLockedTransform.DOPunchScale(-Vector3.one * .1f, .2f, 10, 1f);
        Audio.Event("ui_select_general_bird");
        MenuComicLoader.instance.LoadComic(stripToLoad);
        
    }
}
