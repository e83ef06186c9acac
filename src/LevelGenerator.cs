using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Builds the current level's section under this object, one prefab per BlockType, and removes it.
/// </summary>
public class LevelGenerator : MonoBehaviour
{
    public static event Action<LevelSection> OnNewSection;

    [Header("Assets")]
    public GameObject[] blockPrefabs;
    public EmojiSequenceSetSO emojiSequences;
    public EmojiSequenceSO defaultEmojiSequence;

    public LevelSection currentSection { get; private set; }

    public Coroutine BuildCurrentSection()
    {
        return StartCoroutine(BuildCurrentSectionCr());
    }

    public Coroutine RemoveCurrentSection()
    {
        return StartCoroutine(RemoveCurrentSectionCr());
    }

    /// <summary>
    /// Builds within the call, so a caller that does not wait (LevelEditor) still gets the section.
    /// </summary>
    IEnumerator BuildCurrentSectionCr()
    {
        GameObject sectionObject = new GameObject("Section");
        sectionObject.transform.SetParent(transform, false);
        currentSection = sectionObject.AddComponent<LevelSection>();

        // The end's win zone always needs a sequence for its animation trigger.
        EmojiSequenceSO emojiSequence = emojiSequences.GetSequence(CurrentLevel.levelInfo, false);
        currentSection.Build(BlueprintHolder.GetBlueprint(CurrentLevel.levelInfo), blockPrefabs,
            emojiSequence ? emojiSequence : defaultEmojiSequence);

        if (OnNewSection != null) OnNewSection(currentSection);
        yield break;
    }

    IEnumerator RemoveCurrentSectionCr()
    {
        // Nothing to remove when the section is already gone, e.g. after the last level.
        if (currentSection)
        {
            // Hidden at once, so a section built in the same frame does not meet the old blocks.
            currentSection.gameObject.SetActive(false);
            Destroy(currentSection.gameObject);
            currentSection = null;
        }
        yield break;
    }
}
