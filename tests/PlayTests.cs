using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// Level play's own parts: the section of blocks, gem pickup, the pool and the grab bag.
/// </summary>
public class PlayTests
{
    static string Layout(IEnumerable<TileData> tiles)
    {
        return string.Join(";", tiles.Select(t => t.blockType + " " + t.position + " " + t.rotation).OrderBy(s => s));
    }

    [Fact]
    public void SectionIsBuiltEditedResetAndSaved()
    {
        using var game = new GameRun();
        Make.Add<BubbleSpawnController>("BubbleSpawnController");
        LevelGenerator generator = Blocks.Generator();
        LevelSection announced = null;
        LevelGenerator.OnNewSection += section => announced = section;
        CurrentLevel.SetLevel(new LevelInfo(1, 0));
        generator.BuildCurrentSection();
        LevelSection section = generator.currentSection;
        Assert.Same(section, announced);
        SBlock[] blocks = section.GetComponentsInChildren<SBlock>();
        Assert.Equal(Layout(section.blueprint.tiles), Layout(blocks.Select(b => b.tile)));
        Assert.All(blocks, b => Assert.Equal((Vector3)b.tile.position, b.transform.position));
        Assert.Equal(section.GetComponentInChildren<SpitkisserController>(), BubbleSpawnController.instance.currentStartPosition);

        // The editor's moves: the start replaced, a gem removed, a type without a prefab refused.
        section.RemoveBlock(section.blueprint.GetTileOfType(BlockType.start));
        section.AddBlock(BlockType.start, new Vector2(0.5f, 0.5f), 90);
        section.RemoveBlock(section.GetComponentsInChildren<Gem>()[0].GetComponent<SBlock>());
        generator.blockPrefabs[(int)BlockType.key] = null;
        section.AddBlock(BlockType.key, Vector2.zero, 0);
        game.Do("wait 0.02");
        blocks = section.GetComponentsInChildren<SBlock>();
        Assert.Equal(Layout(section.blueprint.tiles), Layout(blocks.Select(b => b.tile)));
        Assert.Single(section.blueprint.tiles, t => t.blockType == BlockType.start);
        Assert.Equal(new Vector3(0.5f, 0.5f), section.GetComponentInChildren<SpitkisserController>().transform.position);
        Assert.Equal(90, section.GetComponentInChildren<SpitkisserController>().transform.eulerAngles.z, 0.01f);

        // Gems are numbered in blueprint order; a taken one comes back on reset.
        var picked = new List<int>();
        Gem.OnPickup += picked.Add;
        section.ResetSection();
        Gem[] gems = section.GetComponentsInChildren<Gem>();
        Assert.Equal(new[] { 0, 1 }, gems.Select(g => g.id));
        GameObject probe = Make.Go("Probe", null, typeof(Rigidbody2D), typeof(CircleCollider2D));
        probe.tag = "Bubble";
        probe.GetComponent<Rigidbody2D>().gravityScale = 0;
        probe.transform.position = gems[1].transform.position;
        game.Do("wait 0.1");
        Assert.Equal(new[] { 1 }, picked);
        Assert.False(gems[1].gameObject.activeSelf);
        section.ResetSection();
        Assert.True(gems[1].gameObject.activeSelf);

        blocks[0].transform.position = new Vector3(9, 9);
        section.RealignSection();
        Assert.Equal((Vector3)blocks[0].tile.position, blocks[0].transform.position);

        string edited = Layout(section.blueprint.tiles);
        section.blueprint.SaveToFile();
        generator.RemoveCurrentSection();
        Assert.Null(generator.currentSection);
        Assert.False(section.gameObject.activeSelf);
        game.Boot();
        Assert.Equal(edited, Layout(BlueprintHolder.GetBlueprint(new LevelInfo(1, 0)).tiles));
    }

    [Fact]
    public void PoolHandsBackDespawnedCopies()
    {
        using var game = new GameRun();
        GameObject prefab = Make.Go("Thing", Make.Prefabs());
        GameObject a = SimplePool.Spawn(prefab, Vector3.zero, Quaternion.identity);
        GameObject b = SimplePool.Spawn(prefab, Vector3.zero, Quaternion.identity);
        Assert.NotSame(a, b);
        Assert.True(a.activeSelf);

        SimplePool.Despawn(a);
        Assert.False(a.activeSelf);
        GameObject again = SimplePool.Spawn(prefab, new Vector3(2, 0, 0), Quaternion.Euler(0, 0, 90));
        Assert.Same(a, again);
        Assert.True(again.activeSelf);
        Assert.Equal(new Vector3(2, 0, 0), again.transform.position);
        Assert.Equal(90, again.transform.eulerAngles.z, 0.01f);

        // A despawned copy destroyed meanwhile is passed over; a stranger is only deactivated.
        SimplePool.Despawn(b);
        Object.Destroy(b);
        GameObject stranger = Make.Go("Stranger");
        SimplePool.Despawn(stranger);
        game.Do("wait 0.02");
        Assert.False(stranger.activeSelf);
        GameObject fresh = SimplePool.Spawn(prefab, Vector3.zero, Quaternion.identity);
        Assert.True(fresh);
        Assert.NotSame(b, fresh);
        Assert.NotSame(stranger, fresh);
    }

    [Fact]
    public void GrabBagDrawsEachIndexOncePerRound()
    {
        var bag = new GrabBag(4);
        for (int round = 0; round < 3; round++)
        {
            Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 4).Select(_ => bag.Grab()).OrderBy(i => i));
        }
    }
}
