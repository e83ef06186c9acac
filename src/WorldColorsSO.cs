/*
 * Asset holding a key and an array of colours, created from the SO/WorldColors menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WorldColors", menuName = "SO/WorldColors")]
public class WorldColorsSO : ScriptableObject
{
  public string key;
  public Color[] worldColors;
}
