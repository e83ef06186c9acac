using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// Level play's own parts: the section of blocks and gem pickup, and the special blocks of the
/// shipped levels.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// A drag of (dx, dy) pixels and its release, then a wait of that many seconds.
    /// </summary>
    static string Jump(int dx, int dy, string wait)
    {
        return $"press 500 800\nmove {500 + dx / 2} {800 + dy / 2}\nmove {500 + dx} {800 + dy}\nwait 0.1\nrelease\nwait {wait}\n";
    }

    static string Layout(IEnumerable<TileData> tiles)
    {
        return string.Join(";", tiles.Select(t => t.blockType + " " + t.position + " " + t.rotation).OrderBy(s => s));
    }

    [Fact]
    public void SectionIsBuiltEditedAndReset()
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

        generator.RemoveCurrentSection();
        Assert.Null(generator.currentSection);
        Assert.False(section.gameObject.activeSelf);
    }

    /// <summary>
    /// The shipped levels that hold the special blocks, each won in challenge mode by drags that
    /// need them; the completion replays the level or goes on to the next.
    /// </summary>
    [Fact]
    public void SpecialBlocksTakeTheBubbleToTheEnd()
    {
        using var game = new GameRun();
        ProgressLoaderSaver.UnlockAll();
        game.Boot();
        game.Do("wait 1.5\nclick Play\nwait 3\nclick LevelButton 8\nclick LevelButton 8\nwait 4");
        // 2-2's crawler is turning a corner when the spawn resets the section: its face, off for
        // the turn, is on again.
        Assert.True(((TravelAlongEdges)Object.FindObjectsOfType(typeof(TravelAlongEdges))[0]).disableOnCorner.enabled);
        game.Do("click PauseButton\nwait 1\nclick PauseMenu\nwait 3\ntoggle Challenge\nclick LevelButton 5\nclick LevelButton 5\nwait 4");
        string Win(string level, int jumps, string drags, string next)
        {
            string played = game.Do(drags);
            Assert.Matches("levelComplete " + level + " {mode=challenge, deaths=0, .*, jumps=" + jumps + "}", played);
            game.Do(next);
            return played;
        }
        // 1-2: held by the sticky wall, bounced down by the super-bouncy ceiling, a jump in the air.
        Assert.Contains("switch_surface = bounce", Win("1-2", 3,
            Jump(49, 34, "2") + Jump(-21, 56, "0.65") + Jump(-56, -20, "6"), "click Replay\nwait 5"));
        // Slid over the ice into the sticky corner in time for a jump from there to the end.
        Win("1-2", 2, Jump(59, 10, "1") + Jump(-24, 54, "5"), "click NextLevel\nwait 4");
        // 2-0: the power's lighter gravity for a jump while skimming the water.
        Win("2-0", 2, Jump(59, 10, "0.4") + Jump(-37, 47, "6"), "click Replay\nwait 5");
        // Down the wall into the water, whose current carries the bubble under the power.
        Assert.Contains("power_pickup", game.Do(Jump(52, 30, "3") + Jump(-60, 0, "2")));
        Win("2-0", 4, Jump(0, 60, "0.3") + Jump(-52, 30, "6"), "click NextLevel\nwait 4");
        // 2-1: held in the air by the sticky special, then to the end.
        Win("2-1", 2, Jump(46, 38, "1") + Jump(60, 0, "5"), "click NextLevel\nwait 4");
        // 2-2: caught and carried by the moving block.
        Win("2-2", 2, Jump(60, 2, "0.8") + Jump(27, 54, "5"), "");
    }
}
