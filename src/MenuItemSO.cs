/*
 * Asset for one menu entry: its sprite, echelon prefab, interactable flag and associated scene.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MenuItem", menuName = "SO/MenuItemSO")]
public class MenuItemSO : ScriptableObject
{
    public Sprite itemSprite;
    public GameObject echelonPrefab;
    public bool isInteractable = true;
    public SceneSO associatedScene;
}
