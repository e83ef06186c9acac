/*
 * Each frame tints the overlay from clearColor toward overlayColor. The amount is the absolute sum
 * of the swipe positions, clamped at 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOverlay : MonoBehaviour
{
    public Color overlayColor;
    public Color clearColor;

    [Header("References")]
    public SwipeMenus swipeMenus;
    public Image myImage;
    
    private void Update()
    {
        myImage.color = Color.Lerp(clearColor, overlayColor, Mathf.Abs(swipeMenus.transitionPosition + swipeMenus.startPosition));
    }
}
