/*
 * Runs the menu side through GameRun: splash and menu, the swipe pages and their tiles, saved
 * settings, the stats card, credits, language and the developer bindings. Tests seed progress with
 * ProgressLoaderSaver and call Boot again so the start reads it, then check printed sound,
 * analytics and show lines. The last test also reflects over every static delegate field of the
 * game's assembly to find handlers left on destroyed objects.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LevelStats = LevelProgress.LevelStats;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu side's jobs, each through the start: boot, then input commands.
/// </summary>
public class MenuJobTests
{
    /// <summary>
    /// Horizontal drags in opposite directions, each followed by a 1.5 s wait; from page 1
    /// SwipeRight shows page 0 and SwipeLeft brings back page 1.
    /// </summary>
    const string SwipeRight = "press 300 1000\nmove 500 1000\nmove 800 1000\nrelease\nwait 1.5";
    const string SwipeLeft = "press 800 1000\nmove 500 1000\nmove 300 1000\nrelease\nwait 1.5";

    /// <summary>
    /// realtime is time plus one, so a world's realtime total exceeds its time total by one per
    /// counted run.
    /// </summary>
    static LevelStats Stats(float time, int jumps, params bool[] gems)
    {
        return new LevelStats(true) { time = time, realtime = time + 1, jumps = jumps, gems = gems };
    }

    [Fact]
    public void BootShowsSplashThenMenuAtTheSavedLevel()
    {
        using var game = new GameRun();
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(2, 1), new LevelStats(true), false);
        game.Boot();

        // Half a second in, Splash is current beside Main, and the saved level 2-1 is already the
        // current level.
        string splash = game.Do("wait 0.5\nshow");
        Assert.Equal(new LevelInfo(2, 1), CurrentLevel.levelInfo);
        Assert.Contains("scene Main\n", splash);
        Assert.Contains("scene Splash (current)", splash);
        Assert.DoesNotContain("scene Menu", splash);

        // A second later Menu has replaced Splash.
        string menu = game.Do("wait 1\nshow");
        Assert.Contains("[analytics] screenVisit ymer", menu);
        Assert.Contains("scene Menu (current)", menu);
        Assert.DoesNotContain("scene Splash", menu);
    }

    [Fact]
    public void SwipesAndTilesActivateEachPage()
    {
        using var game = new GameRun();
        SwipeMenus pages = null;
        void Page(string commands, int page, string screen, string sound)
        {
            string printed = game.Do(commands);
            // Looked up once, on first use, after the first commands have brought up the menu.
            pages ??= (SwipeMenus)Object.FindObjectsOfType(typeof(SwipeMenus))[0];
            // transitionPosition is minus the page index, so page 2 reads -2, within 0.01.
            Assert.Equal(-page, pages.transitionPosition, 0.01f);
            Assert.Contains("[sound] event ui_pop_up", printed);
            Assert.Contains("[analytics] screenVisit " + screen, printed);
            Assert.Contains("[sound] event " + sound, printed);
        }

        // The menu opens on page 1.
        Page("wait 1.5", 1, "ymer", "ui_select_play");
        Page(SwipeRight, 0, "settings", "ui_select_options");
        // Past the first page nothing moves.
        Assert.DoesNotContain("[sound]", game.Do(SwipeRight));
        Assert.Equal(0, pages.transitionPosition, 0.01f);
        Page(SwipeLeft, 1, "ymer", "ui_select_play");
        // Tiles 3, 4 and 5 open pages 2, 3 and 4.
        Page("click Tile 3\nwait 1.5", 2, "comic", "ui_select_comics");
        Page("click Tile 4\nwait 1.5", 3, "stats", "ui_select_progress");
        Page("click Tile 5\nwait 1.5", 4, "credits", "ui_select_credits");
    }

    [Fact]
    public void SettingsAreSavedAndSent()
    {
        using var game = new GameRun();
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 0), new LevelStats(true), false);
        // Tile 1 opens the settings page.
        game.Do("wait 1.5\nclick Tile 1\nwait 1.5");

        // Each settings change prints its new value as the last line.
        Assert.EndsWith("music = 40\n", game.Do("slide MusicSlider 40"));
        // Muting drops music to 0 and a second press brings back 40.
        Assert.EndsWith("music = 0\n", game.Do("click MusicMute"));
        Assert.EndsWith("music = 40\n", game.Do("click MusicMute"));
        // Muting a slider already at zero gives the fallback volume.
        Assert.EndsWith("sfx = 0\n", game.Do("slide EffectsSlider 0"));
        Assert.EndsWith("sfx = 80\n", game.Do("click EffectsMute"));
        // Invert plays ui_bird and is stored in PlayerPrefs as 1.
        Assert.Contains("ui_bird", game.Do("toggle Invert"));
        Assert.Equal(1, PlayerPrefs.GetInt("invert"));

        // ResetProgress clears 1-0; UnlockAll then brings total progress to 1.
        game.Do("click ResetProgress");
        Assert.False(ProgressLoaderSaver.GetLevelProgress(new LevelInfo(1, 0)).levelStats.isCompleted);
        game.Do("click UnlockAll");
        Assert.Equal(1f, ProgressLoaderSaver.GetTotalProgress());

        game.Boot();
        string shown = game.Do("wait 1.5\nshow");
        // After a reboot both volumes are sent before anything else, and the slider, toggle and
        // unlocks come back.
        Assert.StartsWith("[sound] rtpc rtpc_options_vol_music = 40\n[sound] rtpc rtpc_options_vol_sfx = 80\n", shown);
        Assert.Contains("Slider MusicSlider 40\n", shown);
        Assert.Contains("Toggle Invert on\n", shown);
        Assert.Equal(1f, ProgressLoaderSaver.GetTotalProgress());
        // Inverted, a drag to the left aims right.
        game.Do("click Play\nwait 3\nclick LevelButton 4\nclick LevelButton 4\nwait 4\npress 500 800\nmove 440 800");
        // The drag runs from x 500 to 440, so a positive x direction shows the aim reversed.
        Assert.True(ShotManager.instance.currentDirection.x > 0);
    }

    [Fact]
    public void StatsShowACardPerFinishedWorld()
    {
        using var game = new GameRun();
        // With no world finished, a lock card stands in for stats and the bar is empty.
        string locked = game.Do("wait 1.5\nclick Tile 4\nwait 1.5\nshow");
        Assert.Contains("Button LockCard", locked);
        Assert.DoesNotContain("StatsCard", locked);
        Assert.Contains("ProgressBar fill 0\n", locked);

        // Only 1-0, 1-1 and 1-2 finish a world, so totals cover world 1's story runs: time
        // 1.5+2.5+1 = 5, realtime 2.5+3.5+2 = 8, jumps 2+3+1 = 6, gems 2+3+0 = 5; neither the 2-0
        // run nor 1-0's 9 s challenge run is in them.
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 0), Stats(1.5f, 2, true, false, true), false);
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 0), Stats(9, 1, false, true, false), true);
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 1), Stats(2.5f, 3, true, true, true), false);
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 2), Stats(1, 1, false, false, false), false);
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(2, 0), Stats(1, 1, true, true, true), false);
        game.Boot();
        string card = game.Do("wait 1.5\nclick Tile 4\nwait 1.5\nshow");
        // A single card, since world 2 has only 2-0 done.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(card, "StatsCard"));
        Assert.DoesNotContain("LockCard", card);
        Assert.Contains("Total time:</color> <color=#FDF992>5.00<", card);
        Assert.Contains("Total realtime:</color> <color=#FDF992>8.00<", card);
        Assert.Contains("Total jumps:</color> <color=#FDF992>6<", card);
        Assert.Contains("Text Gems \"5/48\"", card);
        // The one challenge run, on 1-0, counts here.
        Assert.Contains("Text Challenges \"1/16\"", card);
        Assert.Contains("ProgressBar fill 0.67", card);
        Assert.Contains("Text ProgressText \"Progress: 67%\"", card);
    }

    [Fact]
    public void CreditsAppearAndGo()
    {
        using var game = new GameRun();
        string printed = game.Do("wait 1.5\nclick Tile 5\nwait 1.5\nshow");
        Assert.Contains("[analytics] screenVisit credits", printed);
        Assert.Contains("[sound] event ui_select_credits", printed);
        Assert.Contains("Text CreditsText \"Made by a small team. Thanks for playing!\"", printed);
        Transform text = GameRun.Find("CreditsText").transform;
        // The credits text is at full scale on its page and shrinks to zero once another page is
        // opened.
        Assert.Equal(Vector3.one, text.localScale);

        game.Do("click Tile 4\nwait 1.5");
        Assert.Equal(Vector3.zero, text.localScale);
    }

    [Fact]
    public void TermsShowInTheChosenLanguage()
    {
        using var game = new GameRun();
        ProgressLoaderSaver.CompleteLevel(new LevelInfo(1, 0), new LevelStats(true), false);
        game.Boot();
        // Choosing Spanish retitles the settings, the play label and the progress text at once.
        string spanish = game.Do("wait 1.5\nclick Tile 1\nwait 1.5\nclick Spanish\nshow");
        Assert.Contains("Text SettingsTitle \"Ajustes\"", spanish);
        Assert.Contains("Text PlayLabel \"Jugar\"", spanish);
        Assert.Contains("Text ProgressText \"Progreso: 17%\"", spanish);

        game.Boot();
        // The language is kept across a reboot.
        Assert.Contains("Text SettingsTitle \"Ajustes\"", game.Do("wait 1.5\nshow"));
        string english = game.Do("click Tile 1\nwait 1.5\nclick English\nshow");
        Assert.Contains("Text SettingsTitle \"Settings\"", english);
        Assert.Contains("Text ProgressText \"Progress: 17%\"", english);
    }

    [Fact]
    public void DeveloperBindingsHideZoomFollowAndRestart()
    {
        using var game = new GameRun();
        ProgressLoaderSaver.UnlockAll();
        game.Boot();
        // HideUI sets the developer flag, and the Zoom slider sets the camera's orthographic size.
        game.Do("wait 1.5\ntoggle HideUI\nslide Zoom 15");
        Assert.True(DeveloperMode.hideUI);
        Assert.Equal(15f, Camera.main.orthographicSize);
        game.Do("toggle HideUI");
        Assert.False(DeveloperMode.hideUI);
        // In a level the hidden Hud leaves `show`, and comes back.
        game.Do("click Play\nwait 2\nclick LevelButton 4\nclick LevelButton 4\nwait 4");
        // Each toggle flips the hidden Hud in and out of show's output.
        Assert.DoesNotContain("PauseButton", game.Do("toggle HideUI\nshow"));
        Assert.Contains("Button PauseButton", game.Do("toggle HideUI\nshow"));

        // The bubble of a test play in the builder (custom level 0-0).
        game.Do("click PauseButton\nwait 1\nclick PauseMenu\nwait 3\nclick LevelButton 1\nclick LevelButton 1\nwait 3\nclick Test\nwait 2");
        Vector2 bubble = Bubble.instance.transform.position;
        // The camera starts more than one unit from the bubble; FollowBubble brings it within 0.05
        // after 1.5 s.
        Assert.True((bubble - (Vector2)Camera.main.transform.position).magnitude > 1);
        game.Do("toggle FollowBubble\nwait 1.5");
        Assert.True((bubble - (Vector2)Camera.main.transform.position).magnitude < 0.05f);

        string restarted = game.Do("click RestartGame\nwait 1.5\nshow");
        // The first line after the command is the music volume at 100; RestartGame lands on Menu
        // without the builder scene, with Zoom at 10 and FollowBubble off.
        Assert.Contains("> click RestartGame\n[sound] rtpc rtpc_options_vol_music = 100", restarted);
        Assert.Contains("scene Menu (current)", restarted);
        Assert.DoesNotContain("scene Builder", restarted);
        Assert.Contains("Slider Zoom 10\n", restarted);
        Assert.Contains("Toggle FollowBubble off\n", restarted);
        Assert.Equal(10f, Camera.main.orthographicSize);

        // The restarted menu (a second tile press), stats (every world finished), level and respawn
        // report once, not also through the objects of the first start and its test play.
        string settings = game.Do("click Tile 1\nwait 1.5\nclick Tile 2\nwait 1.5");
        Assert.Contains("ui_select_options", settings);
        Assert.DoesNotContain("ui_swipe_belly", settings);
        Assert.Single(Regex.Matches(game.Do("click Play\nwait 2\nclick LevelButton 4\nclick LevelButton 4\nwait 4"), "levelStart 1-1"));
        Assert.Single(Regex.Matches(game.Do(LevelJobTests.Fall11), "bub_spawn"));

        // Nor do the destroyed objects of the scenes left and of the first start stay on the
        // game's static events.
        var stale = typeof(SceneLoader).Assembly.GetTypes().Where(type => !type.ContainsGenericParameters)
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Select(field => field.GetValue(null)).OfType<System.Delegate>().SelectMany(e => e.GetInvocationList())
            .Where(handler => handler.Target is Object target && !target).Select(handler => handler.Method.Name);
        // Open generic types are skipped because their static fields cannot be read; a handler is
        // stale when its target is a UnityEngine.Object that converts to false, as a destroyed one
        // does, and the query yields method names so a failure lists them.
        Assert.Empty(stale);
    }
}
