/*
 * Each tile scales and tints itself by how far the wheel's transition value is from its own
 * placement, and owns an optional echelon panel. SetTransition, called every frame by the placer,
 * also elects the static current tile once a tile is near centre and slow. Pressing the current
 * tile loads its scene; pressing another raises OnPress with its placement.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScrollWheelTile : MonoBehaviour
{
    /// <summary>
    /// Shared by all tiles and the swiper, so at most one tile is current at a time.
    /// </summary>
    public static ScrollWheelTile current;
    public static Action<int> OnPress;
    
    public Color currentColor;
    public Color otherColor;
    public AnimationCurve scaleCurve;
    public float maxWidth = 150;
    public float maxSpeedToSetCurrent;
    public float maxPositionToSetCurrent;
    
    [Header("References")]
    public Image tileImage;
    public Image highlightedTileImage;
    public Image itemImage;
    public Button tileButton;
    public LayoutElement layoutElement;

    private MenuItemSO _menuItemSO;
    private Color _clearWhite = new Color(1f,1f,1f,0f);
    private Echelon _myEchelon;
    private int _placement;
    private ScrollWheelTilePlacer _scrollWheelTilePlacer;
    private float _myTransition;
    private float _transitionVelocity;

    public void Init(MenuItemSO menuItemSO, Transform echelonParent, ScrollWheelTilePlacer scrollWheelTilePlacer, int placement, float width)
    {
        _placement = placement;
        _menuItemSO = menuItemSO;
        itemImage.sprite = _menuItemSO.itemSprite;
        tileButton.interactable = menuItemSO.isInteractable;
        _scrollWheelTilePlacer = scrollWheelTilePlacer;
        if (menuItemSO.echelonPrefab)
        {
            _myEchelon = Instantiate(menuItemSO.echelonPrefab, echelonParent).GetComponent<Echelon>();
            _myEchelon.Init(width);
        }
    }

    public void SetTransition(float newTransition)
    {
        // Local offset from this tile: placement -2 at transition -2.1 gives -0.1. Velocity is the
        // change per frame over deltaTime, so a tile passing through quickly is not elected.
        var newTransition1 = newTransition - _placement;
        _transitionVelocity = (newTransition1 - _myTransition) / Time.deltaTime;
        _myTransition = newTransition1;
        
        if (current != this && Mathf.Abs(_myTransition) < maxPositionToSetCurrent && Mathf.Abs(_transitionVelocity) < maxSpeedToSetCurrent)
        {
            if (current) current.Activate(false);
            current = this;
            Activate(true);
        }
        if (_myEchelon) _myEchelon.SetTransition(_myTransition);
    }

    public void Activate(bool setActive)
    {
        // Forwards only a real change, so repeated calls with the same flag do nothing.
        if (_myEchelon && setActive != _myEchelon.isActive) _myEchelon.Activate(setActive);
    }
    
    private void Update()
    {
        // The curve of |offset| drives width, item tint and highlight alpha together.
        var absoluteTransition = scaleCurve.Evaluate(Mathf.Abs(_myTransition));
        layoutElement.preferredWidth = maxWidth * absoluteTransition;
        itemImage.color = Color.Lerp(otherColor, currentColor, absoluteTransition);
        highlightedTileImage.color = Color.Lerp(_clearWhite, Color.white, absoluteTransition);
    }

    public void ScrollToThis()
    {
        // Ignored while SceneLoader is busy; a tile without a scene always raises OnPress instead.
        if (current == this && _menuItemSO.associatedScene)
        {
	        if (SceneLoader.instance.isWorking) return;
	        SceneLoader.instance.LoadScene(_menuItemSO.associatedScene, true);
        }
        else OnPress?.Invoke(_placement);
    }
}
