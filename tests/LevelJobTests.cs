/*
 * Plays whole journeys of the level side through GameRun: the first story comic, the level select,
 * dying and winning, pause, challenge runs, menu chapters, the builder and custom-level
 * management. Where a test needs saved progress it writes it through ProgressLoaderSaver and calls
 * Boot again so the start reads it. It then feeds command strings and checks printed sound and
 * analytics lines, the current scene's build name and saved state. Gestures are shared constants,
 * and Regex counts pattern matches, so a count of one shows an event was reported once.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using LevelStats = LevelProgress.LevelStats;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level side's jobs, each through the start: boot, then input commands.
/// </summary>
public class LevelJobTests
{
    /// <summary>
    /// A leftward drag (x from 900 to 300) with a half-second wait; four of them get through the
    /// story comic's four pages, and on the level select one brings the world list back from 0 to
    /// 1.
    /// </summary>
    const string TurnPage = "press 900 1200\nmove 600 1200\nmove 300 1200\nrelease\nwait 0.5\n";
    /// <summary>
    /// Win10 wins 1-0 and Win11 wins 1-1 (and 2-2 in the challenge test); they differ only in the
    /// points moved to, and the trailing wait gives the run time to end before the next command.
    /// </summary>
    const string Win10 = "press 500 800\nmove 511 828\nmove 522 856\nwait 0.1\nrelease\nwait 6";
    /// <summary>
    /// Same press as Win10 at other move points; this run misses the second gem, and the trailing
    /// show prints the completion panel.
    /// </summary>
    const string Win10OneGem = "press 500 800\nmove 517 818\nmove 534 836\nwait 0.1\nrelease\nwait 6\nshow";
    const string Win11 = "press 500 800\nmove 513 827\nmove 527 854\nwait 0.1\nrelease\nwait 6";
    // Up-left into the wall of 1-1: the bubble slides down it and falls onto the spikes.
    internal const string Fall11 = "press 400 700\nmove 385 730\nmove 370 760\nwait 0.1\nrelease\nwait 5";

    /// <summary>
    /// Compared below with Comic, Base, LevelSelect, Pause, Settings, Completion and Menu.
    /// </summary>
    static string Current => SceneBehaviour.current.mySceneSO.buildName;

    /// <summary>
    /// A start whose saved progress has level 1-0 completed in 1.5 s with two gems.
    /// </summary>
    static GameRun PastFirstLevel()
    {
        // Returned undisposed; the caller's using disposes it, which restores Console and deletes
        // the save folder.
        var game = new GameRun();
        // Writing before the second Boot lets the restart read 1-0 as done; the final false
        // records a story run, as true records a challenge run in LevelTests.
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 0),
            new LevelStats(true) { time = 1.5f, realtime = 2, jumps = 4, gems = new[] { true, false, true } }, false);
        game.Boot();
        // With 1-0 done, Play leads to LevelSelect rather than the story comic a first play opens.
        game.Do("wait 1.5\nclick Play\nwait 3");
        return game;
    }

    [Fact]
    public void FirstPlayOpensTheStoryComicThenLevelOne()
    {
        using var game = new GameRun();
        string comic = game.Do("wait 1.5\nclick Play\nwait 3\nshow");
        Assert.Equal("Comic", Current);
        // Regex takes a pattern, so the parentheses of (Clone) are escaped.
        Assert.Equal(4, Regex(comic, "Image Page\\(Clone\\)"));
        Assert.Equal(3, Regex(comic, "Image ProgressionDot\\(Clone\\)"));

        // Four page turns finish the comic and start 1-0 in story mode.
        string level = game.Do(TurnPage + TurnPage + TurnPage + TurnPage + "wait 3\nshow");
        Assert.Contains("[sound] event ui_ymer_dive_in", level);
        Assert.Contains("[analytics] levelStart 1-0 {mode=story}", level);
        Assert.Contains("[sound] event lvl_begin", level);
        Assert.Contains("Text TutorialText \"Drag to aim, release to jump!\"", level);
        Assert.Equal("Base", Current);
        Assert.Contains("[sound] event bub_spawn", game.Do("wait 5"));

        // A steep jump lands on the wall's up block, which sends the bubble up to the gem above.
        Assert.Contains("[sound] event gem_pickup", game.Do("press 500 800\nmove 507 830\nmove 514 860\nwait 0.1\nrelease\nwait 2"));
    }

    [Fact]
    public void LevelSelectLocksSwipesSelectsAndLoads()
    {
        using var game = PastFirstLevel();
        string shown = game.Do("show");
        Assert.Equal("LevelSelect", Current);
        // InfoLevel shows the one-based number, so 1-0 reads 1; InfoTime prints the saved 1.5 with
        // two decimals.
        Assert.Contains("Text InfoLevel \"1\"\n", shown);
        Assert.Contains("Text InfoTime \"1.50\"\n", shown);
        // World 1's page is on screen with 1-0's button, and its list is the current one.
        int Shown() => VerticalScrollable.currentVerticalScrollable.GetComponentInChildren<LevelButton>().levelInfo.worldNum;
        Assert.Equal(1, Shown());
        // The third argument is a tolerance, so any x from 539 to 541 passes.
        Assert.Equal(540, LevelButton.selectedLevelButton.transform.position.x, 1.0);
        // Only 1-0 is done, so the button clicked here is locked and answers with the lock sound.
        Assert.Contains("[sound] event ui_lock_locked", game.Do("click LevelButton 5"));
        // ArrowLeft moves the list to world 0's page; the leftward TurnPage swipe then returns it
        // to world 1.
        Assert.Contains("[sound] event ui_swipe_belly", game.Do("click ArrowLeft\nwait 1"));
        Assert.Equal(0, Shown());
        game.Do(TurnPage);
        Assert.Equal(1, Shown());

        // Challenge stats of 1-0 are not there yet.
        string challenge = game.Do("toggle Challenge\nshow");
        Assert.Contains("[sound] event ui_challenge", challenge);
        Assert.DoesNotContain("InfoTime", challenge);

        // One click selects 1-1 and updates the info panel without leaving LevelSelect; no
        // Challenge toggle is printed for it.
        string second = game.Do("click LevelButton 4\nwait 0.5\nshow");
        Assert.Contains("Text InfoLevel \"2\"\n", second);
        Assert.DoesNotContain("Toggle Challenge", second);
        Assert.Equal("LevelSelect", Current);
        // The zoom lines of this second transition come from the pool, seen again before they fade.
        game.Do("click LevelButton 4\nwait 0.1");
        // A second click on the selected button starts the load; after only 0.1 s the zoom lines
        // are still present.
        ZoomLine[] lines = (ZoomLine[])Object.FindObjectsOfType(typeof(ZoomLine));
        Assert.NotEmpty(lines);
        // Alpha exactly 1 on each line found means every line, reused or not, starts fully opaque.
        Assert.All(lines, line => Assert.Equal(1, line.image.color.a));
        // A level not yet completed is played in story mode.
        Assert.Contains("[analytics] levelStart 1-1 {mode=story}", game.Do("wait 4"));
        Assert.Equal("Base", Current);
    }

    [Fact]
    public void ADragJumpsBurstsOnSpikesAndAWinMovesOn()
    {
        using var game = PastFirstLevel();
        // The first click selects 1-1 and the second loads it.
        game.Do("click LevelButton 4\nclick LevelButton 4\nwait 4");

        // The new life does not carry on the last one's run: one burst, then it waits at the start.
        string died = game.Do(Fall11);
        Assert.Equal(1, Regex(died, "event bub_burst"));
        // Searching only after the burst shows the respawn follows the death, not just the level's
        // first spawn.
        Assert.Contains("[sound] event bub_spawn", died.Substring(died.IndexOf("bub_burst")));

        string won = game.Do(Win11);
        Assert.Contains("[sound] event lvl_slomo_start", won);
        Assert.Contains("[sound] event traj_max_height", won);
        Assert.Contains("[sound] event i_drag_launch", won);
        Assert.Equal(3, Regex(won, "event gem_pickup"));
        Assert.Contains("[sound] event lvl_complete", won);
        // deaths=1 carries the fall above into this run's report, yet jumps=1 counts just the
        // winning drag.
        Assert.Contains("[analytics] levelComplete 1-1 {mode=story, deaths=1, ", won);
        Assert.Contains(", jumps=1}", won);
        // A story win goes straight on to 1-2.
        Assert.Contains("[analytics] levelStart 1-2 {mode=story}", won);
        // The saved stats match this run: completed, one jump and all three gems.
        LevelStats saved = ProgressLoaderSaver.GetLevelProgress(new LevelInfo(1, 1)).levelStats;
        Assert.True(saved.isCompleted);
        Assert.Equal(1, saved.jumps);
        Assert.Equal(new[] { true, true, true }, saved.gems);
    }

    [Fact]
    public void PauseClosesThreeWaysRestartsAndOpensSettingsAndMenu()
    {
        using var game = new GameRun();
        const string Pause = "click PauseButton\nwait 1\n";
        // In 1-0, not yet completed, Settings' back still returns to Pause.
        game.Do("wait 1.5\nclick Play\nwait 3\n" + TurnPage + TurnPage + TurnPage + TurnPage + "wait 8\n" + Pause + "click PauseSettings\nwait 1");
        Assert.Equal("Settings", Current);
        // Back from Settings lands on Pause, where it was opened from.
        game.Do("click SettingsBack\nwait 1");
        Assert.Equal("Pause", Current);
        // Winning 1-0 here saves it, so after the restart button 4 loads 1-1.
        game.Do("click PauseBack\nwait 1\n" + Win10 + "\nwait 4");

        // A restart from inside a level leaves no handlers of the old one: one respawn a death.
        game.Do("click RestartGame\nwait 1.5\nclick Play\nwait 3\nclick LevelButton 4\nclick LevelButton 4\nwait 4");
        Assert.Equal(1, Regex(game.Do(Fall11), "event bub_spawn"));

        // PauseTitle uses the one-based number: 1-1 reads Level 2.
        Assert.Contains("Text PauseTitle \"Level 2 paused\"", game.Do(Pause + "show"));
        Assert.Equal("Pause", Current);
        // Three ways to close pause: its back button, its background and a press-drag-release
        // gesture; each must return to Base.
        foreach (string close in new[] { "click PauseBack", "click PauseBg",
            "press 540 1300\nmove 540 1320\nmove 540 1360\nmove 540 1400\nrelease" })
        {
            game.Do(Pause + close + "\nwait 1");
            Assert.Equal("Base", Current);
        }
        // Restart reloads the level, which spawns the bubble again.
        Assert.Contains("[sound] event bub_spawn", game.Do(Pause + "click Restart\nwait 3"));
        Assert.Equal("Base", Current);

        game.Do(Pause + "click PauseMenu\nwait 3");
        Assert.Equal("LevelSelect", Current);
    }

    [Fact]
    public void ChallengeWinShowsRunAgainstBestReplaysAndGoesOn()
    {
        using var game = new GameRun();
        // Unlocking before the second Boot makes every level selectable from the start.
        ProgressLoaderSaver.UnlockAll();
        game.Boot();
        game.Do("wait 1.5\nclick Play\nwait 3\ntoggle Challenge\nclick LevelButton 3\nwait 4");

        string won = game.Do(Win10OneGem);
        Assert.Contains("[analytics] levelComplete 1-0 {mode=challenge", won);
        // Unlike a story win, a challenge win stops on the Completion scene.
        Assert.Equal("Completion", Current);
        // This first challenge run sets the best that the slower run is compared with.
        float best = ProgressLoaderSaver.GetLevelProgress(new LevelInfo(1, 0)).levelStatsChallenge.time;
        Assert.True(best > 0);
        Assert.Contains("Image Gem2 sprite GemMissing\n", won);
        Assert.Contains("Image Gem3 sprite GemCaptured\n", won);
        Assert.True(GameRun.Find("Challenge3").GetComponent<Image>().enabled);

        // A slower second run: the panel shows it against the kept best.
        string again = game.Do("click Replay\nwait 5\n" + Win10 + "\nshow");
        Assert.Contains("[analytics] levelComplete 1-0 {mode=challenge", again);
        // The slower run leaves the saved best unchanged.
        Assert.Equal(best, ProgressLoaderSaver.GetLevelProgress(new LevelInfo(1, 0)).levelStatsChallenge.time);
        // Single fails unless exactly one printed line starts with two spaces and Text Time; b is
        // the best in the two-decimal, invariant-culture form.
        string time = again.Split('\n').Single(l => l.StartsWith("  Text Time ")), b = best.ToString("0.00", CultureInfo.InvariantCulture);
        // The best appears highlighted in the line, but not as the value straight after the Time
        // label.
        Assert.Contains("<color=#FDF992>" + b + "</color>", time);
        Assert.DoesNotContain("Time: </color>" + b, time);

        // NextLevel keeps challenge mode.
        Assert.Contains("[analytics] levelStart 1-1 {mode=challenge}", game.Do("click NextLevel\nwait 4"));
        Assert.Equal("Base", Current);
        // Button 8, selected then loaded, is 2-2, as the next assertion shows.
        game.Do("click PauseButton\nwait 1\nclick PauseMenu\nwait 3\nclick LevelButton 8\nclick LevelButton 8\nwait 4");
        Assert.Contains("[analytics] levelComplete 2-2 {mode=challenge", game.Do(Win11));
        // 2-2 has no next level, so the button is not interactable and the click is refused.
        Assert.Contains("NextLevel is not interactable", game.Do("click NextLevel"));
    }

    [Fact]
    public void MenuChapterOfAFinishedWorldPlaysItsComicAndReturns()
    {
        using var game = new GameRun();
        // Completes all three levels of world 1, so its chapter opens.
        for (int i = 0; i < 3; i++)
        {
            ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, i), new LevelStats(true), false);
        }
        game.Boot();
        // Tile 3 opens the menu's comics page.
        game.Do("wait 1.5\nclick Tile 3\nwait 2");
        // World 2 is not finished, so its chapter is locked and the scene stays Menu.
        Assert.Contains("[sound] event ui_lock_locked", game.Do("click Chapter2\nwait 2"));
        Assert.Equal("Menu", Current);

        game.Do("click Chapter1\nwait 3");
        Assert.Equal("Comic", Current);
        // A chapter's comic returns to Menu when finished, where the first story comic goes on to
        // a level.
        string back = game.Do(TurnPage + TurnPage + TurnPage + TurnPage + "wait 3");
        Assert.Contains("[sound] event ui_ymer_dive_in", back);
        Assert.Equal("Menu", Current);

        // A second comic in the same session gets its own dots.
        Assert.Contains("Image ProgressionDot(Clone)", game.Do("click Chapter1\nwait 3\nshow"));
    }

    [Fact]
    public void BuilderEditsSavesTestsAndSwitchesLevels()
    {
        using var game = PastFirstLevel();
        var level = new LevelInfo(0, 0);
        // True when custom level 0-0's blueprint has a tile of that type at exactly that position
        // and rotation.
        bool Has(BlockType type, float x, float y, float rotation = 0) => BlueprintHolder.GetBlueprint(level).tiles
            .Exists(t => t.blockType == type && t.position == new Vector2(x, y) && t.rotation == rotation);
        // Button 1, selected then loaded, opens custom level 0-0 with the editor shown.
        game.Do("click LevelButton 1\nclick LevelButton 1\nwait 3");
        Assert.Equal("Base", Current);
        Assert.True(LevelEditor.instance.gameObject.activeSelf);

        // Test play: a jump into a wall of spikes respawns; without the wall it wins, which
        // returns to editing.
        const string Wall = "press 492 720\nmove 492 816\nmove 492 912\nmove 492 1008\nmove 492 1104\nmove 492 1200\nrelease\n";
        // A near-vertical drag that hits the spike wall while it stands and wins once the wall is
        // erased.
        const string Jump = "press 500 800\nmove 501 830\nmove 502 860\nwait 0.1\nrelease\nwait 6";
        // deadly picks the block, Wall draws a column of tiles at one x, and Test starts a play
        // that hides the editor.
        Assert.Contains("[sound] event bub_spawn", game.Do("click deadly\n" + Wall + "click Test\nwait 3"));
        Assert.False(LevelEditor.instance.gameObject.activeSelf);
        string died = game.Do(Jump);
        Assert.Contains("[sound] event bub_spawn", died.Substring(died.IndexOf("[sound] event bub_burst")));
        // Test is pressed while the play runs, then Erase with the same stroke clears the wall
        // before a new test.
        game.Do("click Test\nclick Erase\n" + Wall + "click Test\nwait 3");
        Assert.Contains("[sound] event bub_hit_object", game.Do(Jump));
        Assert.True(LevelEditor.instance.gameObject.activeSelf);

        // Presses map to tile centres at 96 units a tile with y growing upward: 492,816 is
        // (-0.5,-1.5), 204,720 is (-3.5,-2.5), three tiles left and one down, and 396,1200 is
        // (-1.5,2.5), four rows up.
        game.Do("click deadly\npress 492 816\nrelease\nclick start\npress 204 720\nrelease\n"
            + "click Erase\npress 204 624\nrelease\nclick water\npress 684 816\nrelease\n"
            + "click Rotate\nclick regular\npress 396 1200\nrelease");
        Assert.True(Has(BlockType.deadly, -0.5f, -1.5f));
        Assert.True(Has(BlockType.start, -3.5f, -2.5f));
        // Placing start moves it: the old start at (-2.5,-2.5) is gone.
        Assert.False(Has(BlockType.start, -2.5f, -2.5f));
        Assert.False(Has(BlockType.regular, -3.5f, -3.5f));
        Assert.True(Has(BlockType.water, 1.5f, -1.5f));
        // Rotate before regular places the tile at -90 degrees.
        Assert.True(Has(BlockType.regular, -1.5f, 2.5f, -90));
        game.Do("click EraseWater\npress 684 816\nrelease");
        Assert.False(Has(BlockType.water, 1.5f, -1.5f));
        string file = Path.Combine(Application.persistentDataPath, "levels.json");
        // Edits stay in memory until Save writes levels.json in the persistent data folder.
        Assert.False(File.Exists(file));
        game.Do("click Save");
        Assert.True(File.Exists(file));

        // In the builder, NextLevel and PrevLevel step between custom levels 0-0 and 0-1.
        game.Do("click NextLevel\nwait 1");
        Assert.Equal(new LevelInfo(0, 1), CurrentLevel.levelInfo);
        game.Do("click PrevLevel\nwait 1");
        Assert.Equal(level, CurrentLevel.levelInfo);
        game.Do("click Test\nwait 3\nclick BuilderBack\nwait 3");
        Assert.Equal("LevelSelect", Current);
        // Leaving during a test play ends it, so a level still wins.
        Assert.Contains("[analytics] levelComplete 1-1", game.Do("click LevelButton 4\nclick LevelButton 4\nwait 4\n" + Win11));

        game.Boot();
        // After a reboot the saved edits are read back from levels.json.
        Assert.True(Has(BlockType.deadly, -0.5f, -1.5f));
        Assert.True(Has(BlockType.start, -3.5f, -2.5f));
        Assert.False(Has(BlockType.regular, -3.5f, -3.5f));
        Assert.True(Has(BlockType.regular, -1.5f, 2.5f, -90));
    }

    [Fact]
    public void CustomLevelsMoveDuplicateChangeWorldAndRemoveForGood()
    {
        using var game = PastFirstLevel();
        // Titles of a world's levels in index order.
        string[] Titles(int world) => Enumerable.Range(0, BlueprintHolder.levelCount[world]).Select(i => BlueprintHolder.GetBlueprint(new LevelInfo(world, i)).info.title).ToArray();

        // World 0 is the first: moving a level left of it changes and saves nothing.
        game.Do("click WorldLeft 1\nwait 1");
        Assert.Equal(new[] { "Custom 1", "Custom 2" }, Titles(0));
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "levels.json")));
        // MoveRight on the first level swaps it with the second.
        game.Do("click MoveRight 1\nwait 1");
        Assert.Equal(new[] { "Custom 2", "Custom 1" }, Titles(0));
        // Duplicate leaves world 0 with three levels; WorldRight on the third, Custom 1, appends
        // it to world 1.
        game.Do("click Duplicate 1\nwait 1\nclick WorldRight 3\nwait 1");
        Assert.Equal(new[] { "Custom 2", "Custom 2" }, Titles(0));
        Assert.Equal(new[] { "First jump", "Spikes", "Sticky wall", "Custom 1" }, Titles(1));
        // Two presses 0.2 s apart remove nothing yet; the third, followed by a full second,
        // removes one level.
        game.Do("click Remove 2\nwait 0.2\nclick Remove 2\nwait 0.2");
        Assert.Equal(2, BlueprintHolder.levelCount[0]);
        game.Do("click Remove 2\nwait 1");
        Assert.Equal(new[] { "Custom 2" }, Titles(0));

        game.Boot();
        // The removal and the world move were saved and survive a reboot.
        Assert.Equal(new[] { "Custom 2" }, Titles(0));
        Assert.Equal("Custom 1", BlueprintHolder.GetBlueprint(new LevelInfo(1, 3)).info.title);
    }

    /// <summary>
    /// Counts matches of a regular expression, so metacharacters in pattern must be escaped.
    /// </summary>
    static int Regex(string text, string pattern)
    {
        return System.Text.RegularExpressions.Regex.Matches(text, pattern).Count;
    }
}
