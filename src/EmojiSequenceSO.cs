using UnityEngine;

/// <summary>
/// One character's part of a level: the emoji it shows while loading and the end's animation.
/// </summary>
[CreateAssetMenu(fileName = "EmojiSequence", menuName = "SO/EmojiSequence")]
public class EmojiSequenceSO : ScriptableObject
{
    public Sprite emoji;
    public SpitkisserAnimation deliverReceiveAnimation;
}
