/*
 * Asset for one tutorial bubble: a localization term, a Spitkisser, and a world-space minimum
 * corner and size.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Tutorial Message", menuName = "SO/Tutorial Message")]
public class TutorialMessageSO : ScriptableObject
{
    [TextArea]
    public string text;
    public Spitkisser spitkisser;

    public Vector2 cornerMin;
    public Vector2 size;
}
