using UnityEngine;

namespace Example
{
    /// <summary>
    /// Splash: shown for a second, then the Menu replaces it.
    /// Objects: Splash (InSceneSplash), SplashCanvas with SplashImage.
    /// </summary>
    public static class SplashScene
    {
        public static void Build()
        {
            InSceneSplash splash = Make.Add<InSceneSplash>("Splash");
            splash.splashTime = 1;
            splash.sceneToLoad = Assets.Scene("Menu");
            Make.Image("SplashImage", Make.Canvas("SplashCanvas"), 600, 600);
        }
    }
}
