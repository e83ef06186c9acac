/*
 * Speech bubble for a tutorial. Initialize sets the localized text for the message's term, then
 * places and sizes the bubble by projecting the message's world-space corner and size through the
 * camera. Close destroys the bubble.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMessage : MonoBehaviour
{
    public float openTime;
    public float closeTime;
    
    [Header("References")]
    public Text text;
    public LayoutElement layoutElement;
    public Image profileImage;

    private LayoutGroup _layoutGroup;
    private RectTransform _rectTransform;

    private void Awake()
    {
        text = GetComponentInChildren<Text>();
        _rectTransform = GetComponent<RectTransform>();
        _layoutGroup = GetComponent<LayoutGroup>();
    }

    public void Initialize(TutorialMessageSO message)
    {

        text.text = I2.Loc.ScriptLocalization.Get(message.text);
        
        _rectTransform.position = RectTransformUtility.WorldToScreenPoint(CameraManager.instance.cam,  message.cornerMin);
        // The size is the screen distance of size from the projected origin, divided by
        // lossyScale.x to turn screen pixels into the canvas's local units.
        _rectTransform.sizeDelta = (RectTransformUtility.WorldToScreenPoint(CameraManager.instance.cam, message.size) -
                                   RectTransformUtility.WorldToScreenPoint(CameraManager.instance.cam,Vector2.zero))/ transform.lossyScale.x; 
    }

    public void Close()
    {
        Destroy(gameObject);
    }
    

}
