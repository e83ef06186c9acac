/*
 * Singleton that plays a comic from the menu. It sets the current level and comic, fades the
 * transition in, loads the comic scene and fades out. It then waits until that scene is unloaded
 * before clearing its busy flag. A request made while a comic is playing or the scene loader is
 * busy is dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuComicLoader : MonoBehaviour
{
    public static MenuComicLoader instance;
    public SceneSO comicSceneSo;

    private bool _isplayingComic = false;

    private void Awake()
    {
        instance = this;
    }

    public void LoadComic(ComicStripSO stripToLoad)
    {
        if (_isplayingComic || SceneLoader.instance.isWorking) return;
        StartCoroutine(PlayComic(stripToLoad));
    }

    IEnumerator PlayComic(ComicStripSO stripToLoad)
    {
        _isplayingComic = true;
        
        CurrentLevel.SetLevel(stripToLoad.levelInfo);
        ComicLoader.currentComic = stripToLoad;
        yield return TransitionCanvas.instance.ActivateTransition(true);

        yield return SceneLoader.instance.LoadScene(comicSceneSo, false);

        yield return TransitionCanvas.instance.ActivateTransition(false);


        yield return new WaitUntil(() => !SceneLoader.instance.IsLoaded(comicSceneSo));

        yield return TransitionCanvas.instance.ActivateTransition(false);


        _isplayingComic = false;
    }
}
