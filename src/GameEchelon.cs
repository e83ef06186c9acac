/*
 * Play panel. Activating flashes the inner glass white, fades it back to its original color and
 * punches the magnifier. Clicking punches the magnifier and, once that punch finishes, loads
 * sceneSO through the scene loader. Clicks are ignored while the loader is working or a click is
 * still in progress.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameEchelon : Echelon
{
    public SceneSO sceneSO;

    public Image innerGlassImage;

    public RectTransform magnifyingThingy;

    private Color _innerColor;

    private bool _isClicked = false;
    private void Awake()
    {
        // Captures the glass color set in the scene, so that activation can fade back to it.
        _innerColor = innerGlassImage.color;
    }

    public override void SetTransition(float newTransition)
    {
        base.SetTransition(newTransition);
    }

    public override void Activate(bool setActive)
    {
        base.Activate(setActive);
        if (setActive)
        {
            Audio.Event("ui_select_play");
            AnalyticsManager.instance.ScreenEvent("ymer");
            innerGlassImage.color = Color.white;
            innerGlassImage.DOColor(_innerColor, .3f);
            magnifyingThingy.DOPunchScale(-.1f * Vector3.one, 1.3f, 10, 1f).WaitForCompletion();
        }
    }
    
    public void Click()
    {
        if (SceneLoader.instance.isWorking || _isClicked) return;
        StartCoroutine(ClickCr());
    }
    IEnumerator ClickCr()
    {
        _isClicked = true;
        Audio.Event("ui_select_general_bird");
        yield return magnifyingThingy.DOPunchScale(-.1f * Vector3.one, .3f, 10, 1f).WaitForCompletion();
        SceneLoader.instance.LoadScene(sceneSO, true);
        
        yield return null;
    
        _isClicked = false;
    }
}
