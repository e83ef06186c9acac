/*
 * Base for menu panels. Init sets the panel's RectTransform width, SetTransition stores a
 * transition value, and Activate records the active flag and plays a pop-up sound only when
 * activating.
 */
using UnityEngine;

public abstract class Echelon : MonoBehaviour
{
    
    protected float _transition;
    protected RectTransform _rectTransform = null;
    public bool isActive { get; protected set; }
    public void Init(float width)
    {
        _rectTransform = GetComponent<RectTransform>();
        _rectTransform.sizeDelta = new Vector2(width, _rectTransform.sizeDelta.y);
    }

    public virtual void SetTransition(float newTransition)
    {
        _transition = newTransition;
    }

    public virtual void Activate(bool setActive)
    {
        isActive = setActive;
        if (setActive)
        {
            Audio.Event("ui_pop_up");
        }
    }    
}
