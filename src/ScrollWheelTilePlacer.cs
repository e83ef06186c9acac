/*
 * Spawns one pooled tile per menu item at Start and fans each frame's transition value out to all
 * of them; the swiper reads angleBetween.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollWheelTilePlacer : MonoBehaviour
{
	[Header("Properties")]
	public float angleBetween;
	public float wrapAngle = 0;

	[Header("References")] 
	public Transform echelonParent;
	public RectTransform rootCanvasRectTransform;
	
	[Header("Assets")]
	public GameObject tilePrefab;
	public MenuItemSO[] menuItemSOs;

	private int[] _positions = {0, -1, -2, -3, -4};
	private List<ScrollWheelTile> _scrollWheelTiles = new List<ScrollWheelTile>();
	
	private void Start()
	{
		for (var i = 0; i < menuItemSOs.Length; i++)
		{
			// Placement is 0, -1, -2, … by index, so _positions allows at most five menu items;
			// each tile gets the root canvas width for its echelon.
			var position = _positions[i];
			var tileHolder = SimplePool.Spawn(tilePrefab, transform.position, Quaternion.identity, false);
			var tile = tileHolder.GetComponent<ScrollWheelTile>();
			tile.transform.SetParent(transform, false);
			tile.Init(menuItemSOs[i], echelonParent, this, position, rootCanvasRectTransform.sizeDelta.x);
			_scrollWheelTiles.Add(tile);
		}
	}

	public void SetTransition(float transitionPosition)
	{
		foreach (var scrollWheelTile in _scrollWheelTiles)
		{
			scrollWheelTile.SetTransition(transitionPosition);
		}
	}
}
