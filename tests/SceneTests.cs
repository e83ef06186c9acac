/*
 * Each test boots a game run, drives the shared SceneLoader with LoadScene, ReplaceScene or Back,
 * waits briefly, and then checks the Scenes() string of loaded scene names against the expected
 * stack. One test does the same for the TransitionCanvas fade, checking its alpha and canvas after
 * overlapping fades.
 */
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The scene loader's stack, through the start's scenes.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// The loaded scenes, bottom first, then the current one, e.g. "Main Menu / Menu".
    /// </summary>
    static string Scenes()
    {
        // Names are added in SceneManager's index order, each followed by a space. For example,
        // "Main" and "Menu" give "Main Menu / Menu".
        string names = "";
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            names += SceneManager.GetSceneAt(i).name + " ";
        }
        // With no current scene, the string ends in "/ " and nothing after it.
        return names + "/ " + SceneBehaviour.current?.mySceneSO.buildName;
    }

    [Fact]
    public void LoadOnTopReturnAndBack()
    {
        using var game = new GameRun();
        // The wait lets the start's scenes finish loading before the loader is used.
        game.Do("wait 1.5");
        SceneLoader loader = SceneLoader.instance;
        SceneSO menu = Assets.Scene("Menu"), settings = Assets.Scene("Settings");

        loader.LoadScene(settings, false);
        game.Do("wait 0.1");
        Assert.Equal("Main Menu Settings / Settings", Scenes());
        Assert.True(loader.IsLoaded(settings));
        // Settings keeps the scene below it shown.
        Assert.True(GameRun.Find("MenuCanvas").activeInHierarchy);

        // Settings is on top of Menu here, so loading Menu unloads Settings instead of stacking
        // Menu twice.
        loader.LoadScene(menu, false);
        game.Do("wait 0.1");
        Assert.Equal("Main Menu / Menu", Scenes());
        Assert.False(loader.IsLoaded(settings));

        loader.LoadScene(settings, false);
        game.Do("wait 0.1");
        // Back from the stacked Settings returns to Menu, and the loader must be idle afterwards.
        loader.Back(false);
        game.Do("wait 0.1");
        Assert.Equal("Main Menu / Menu", Scenes());
        Assert.False(loader.isWorking);
    }

    [Fact]
    public void ReplaceHideAndShowAgain()
    {
        using var game = new GameRun();
        game.Do("wait 1.5");
        SceneLoader loader = SceneLoader.instance;
        // Replacing swaps Menu out, so only Main remains beneath Settings.
        loader.ReplaceScene(Assets.Scene("Settings"));
        game.Do("wait 0.1");
        Assert.Equal("Main Settings / Settings", Scenes());

        // Menu hides the scene below it, and Back shows that one again.
        loader.LoadScene(Assets.Scene("Menu"), false);
        game.Do("wait 0.1");
        Assert.Equal("Main Settings Menu / Menu", Scenes());
        // Unity's implicit bool conversion makes a missing canvas object count as false.
        Assert.False(GameRun.Find("SettingsCanvas"));
        loader.Back(false);
        game.Do("wait 0.1");
        Assert.Equal("Main Settings / Settings", Scenes());
        Assert.True(GameRun.Find("SettingsCanvas"));
    }

    [Fact]
    public void ALoadAskedForDuringAnotherHappens()
    {
        using var game = new GameRun();
        SceneSO settings = Assets.Scene("Settings");
        // As LevelSelect opens a level while it is being shown.
        SceneBehaviour.OnLoadComplete += scene =>
        {
            if (scene.buildName == "Menu")
            {
                SceneLoader.instance.LoadScene(settings, false);
            }
        };
        game.Do("wait 1.5");
        Assert.Equal("Main Menu Settings / Settings", Scenes());
        Assert.True(GameRun.Find("SettingsCanvas"));
        Assert.True(GameRun.Find("MenuCanvas"));
        Assert.False(SceneLoader.instance.isWorking);
    }

    [Fact]
    public void AFadeOutDuringALongerFadeInEndsUncovered()
    {
        using var game = new GameRun();
        game.Do("wait 1.5");
        TransitionCanvas transition = TransitionCanvas.instance;
        // A 1-second fade-in means the fade-out called 0.1 s later arrives mid-fade.
        transition.transitionInTime = 1;
        transition.ActivateTransition(true);
        game.Do("wait 0.1");
        transition.ActivateTransition(false);
        game.Do("wait 1.5");
        Assert.Equal(0, transition.fadeCanvas.alpha);
        Assert.False(transition.GetComponent<Canvas>().enabled);
    }
}
