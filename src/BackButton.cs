/*
 * Ignores clicks while SceneLoader is busy; otherwise plays a back sound, punches the scale and
 * calls SceneLoader.Back.
 */
using DG.Tweening;
using UnityEngine;

public class BackButton : MonoBehaviour {
    public bool doTransition;
    
    public void Click() {
        if(SceneLoader.instance.isWorking) return;
        Audio.Event("ui_back");
        transform.DOPunchScale(-0.07f * Vector3.one, 0.1f);
        SceneLoader.instance.Back(doTransition);
    }
}
