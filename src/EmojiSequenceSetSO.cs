using UnityEngine;

/// <summary>
/// The sequences of the start and end characters, by level number.
/// </summary>
[CreateAssetMenu(fileName = "EmojiSequenceSet", menuName = "SO/EmojiSequenceSet")]
public class EmojiSequenceSetSO : ScriptableObject
{
    public EmojiSequenceSO[] startSequences;
    public EmojiSequenceSO[] endSequences;

    /// <summary>
    /// isStart picks the start character's sequence, otherwise the end's; null past the list's end.
    /// </summary>
    public EmojiSequenceSO GetSequence(LevelInfo levelInfo, bool isStart)
    {
        EmojiSequenceSO[] sequences = isStart ? startSequences : endSequences;
        return levelInfo.levelNum < sequences.Length ? sequences[levelInfo.levelNum] : null;
    }
}
