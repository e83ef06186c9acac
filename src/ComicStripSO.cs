using UnityEngine;

/// <summary>
/// A comic shown before its level in story mode; one sprite per page.
/// </summary>
[CreateAssetMenu(fileName = "ComicStrip", menuName = "SO/ComicStripSO")]
public class ComicStripSO : ScriptableObject
{
    public LevelInfo levelInfo;
    public Sprite[] frames;
}
