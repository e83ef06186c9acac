using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blocks of one level, one per tile of its blueprint. Edits change the blueprint in place, so
/// saving it keeps them.
/// </summary>
public class LevelSection : MonoBehaviour
{
    public static event Action OnSectionLoaded, OnSectionChange;

    public Blueprint blueprint { get; private set; }

    GameObject[] _blockPrefabs;
    EmojiSequenceSO _emojiSequence;
    List<SBlock> _blocks = new List<SBlock>();

    /// <summary>
    /// Every block is initialized before any is made ready, so ready handlers find the whole level.
    /// Tiles whose type has no prefab stay in the blueprint unbuilt.
    /// </summary>
    public void Build(Blueprint newBlueprint, GameObject[] blockPrefabs, EmojiSequenceSO emojiSequence)
    {
        blueprint = newBlueprint;
        _blockPrefabs = blockPrefabs;
        _emojiSequence = emojiSequence;

        foreach (TileData tile in blueprint.tiles)
        {
            if (_blockPrefabs[(int)tile.blockType])
                SpawnBlock(tile);
        }
        foreach (SBlock block in _blocks)
            block.Initialize();
        foreach (SBlock block in _blocks)
            block.SetSectionReady();

        if (OnSectionLoaded != null) OnSectionLoaded();
    }

    SBlock SpawnBlock(TileData tile)
    {
        SBlock block = Instantiate(_blockPrefabs[(int)tile.blockType], tile.position,
            Quaternion.Euler(0f, 0f, tile.rotation), transform).GetComponent<SBlock>();
        block.tile = tile;
        _blocks.Add(block);

        WinZone winZone = block.GetComponent<WinZone>();
        if (winZone)
            winZone.SetCurrent(_emojiSequence);
        return block;
    }

    public void AddBlock(BlockType blockType, Vector2 position, float rotation)
    {
        // A type without a prefab is not placed, so the editor does not pile up unbuilt tiles.
        if (!_blockPrefabs[(int)blockType]) return;

        TileData tile = new TileData { blockType = blockType, position = position, rotation = rotation };
        blueprint.tiles.Add(tile);
        SBlock block = SpawnBlock(tile);
        block.Initialize();
        block.SetSectionReady();

        if (OnSectionChange != null) OnSectionChange();
    }

    public void RemoveBlock(TileData tile)
    {
        RemoveBlock(_blocks.Find(block => block.tile == tile));
    }

    public void RemoveBlock(SBlock block)
    {
        blueprint.tiles.Remove(block.tile);
        _blocks.Remove(block);
        // Hidden at once, so overlap tests later in this frame no longer find it.
        block.gameObject.SetActive(false);
        Destroy(block.gameObject);

        if (OnSectionChange != null) OnSectionChange();
    }

    /// <summary>
    /// Runs on every spawn. Gems are numbered here in blueprint order, so the editor's changes are
    /// counted before the bubble can pick one up.
    /// </summary>
    public void ResetSection()
    {
        int gemId = 0;
        foreach (SBlock block in _blocks)
        {
            Gem gem = block.GetComponent<Gem>();
            if (gem)
                gem.id = gemId++;
            block.ResetBlock();
        }
    }

    public void RealignSection()
    {
        foreach (SBlock block in _blocks)
        {
            block.transform.position = block.tile.position;
            block.transform.rotation = Quaternion.Euler(0f, 0f, block.tile.rotation);
            block.SetSectionReady();
        }
    }
}
