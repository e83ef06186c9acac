using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Comic: the pages of ComicLoader.currentComic, turned by dragging left across the Book; going
    /// past the last page folds the robot arm out, zooms in and returns to the scene below.
    /// Objects: Comic (InSceneComic), ComicCamera (ComicCam with its own Camera), ArmTarget,
    /// ArmFoldOut, ZoomInPoint, Cutscene, ComicCanvas with Book (full screen; Page copies) and
    /// Dots (Progress; ProgressionDot copies with InnerDot); prefabs under ComicPrefabs: Page,
    /// ProgressionDot.
    /// </summary>
    public static class ComicScene
    {
        public static void Build()
        {
            InSceneComic comic = Make.Add<InSceneComic>("Comic");
            Transform prefabs = Make.Prefabs("ComicPrefabs");
            ComicCam cam = comic.comicCam = Make.Add<ComicCam>("ComicCamera");
            cam.transform.position = new Vector3(0, 0, -10);
            cam.cam = cam.gameObject.AddComponent<Camera>();
            cam.zoomOutSize = 10;
            cam.zoomInSize = 2;
            cam.zoomTime = 0.5f;
            cam.zoomEase = Ease.InOutQuad;
            comic.foldOutTarget = Make.Go("ArmFoldOut").transform;
            comic.foldOutTarget.position = new Vector3(0, 3);
            comic.robotArmTarget = Make.Add<ArmTarget>("ArmTarget");
            comic.robotArmTarget.foldOutTarget = comic.foldOutTarget;
            comic.robotArmTarget.foldOutTime = 0.4f;
            comic.robotArmTarget.foldOutEase = Ease.OutBack;
            comic.zoomInTransform = Make.Go("ZoomInPoint").transform;
            comic.cutsceneStuff = Wire.Art("Cutscene", null).gameObject;
            comic.timeToLoadGame = 0.5f;

            RectTransform canvas = Make.Canvas("ComicCanvas", 3);
            Book book = comic.book = Make.Ui("Book", canvas, Screen.width, Screen.height).gameObject.AddComponent<Book>();
            book.pagePrefab = Make.Image("Page", prefabs, Screen.width, Screen.height).gameObject;
            book.pageWidth = Screen.width;

            Progress progress = Make.Ui("Dots", canvas, 600, 40, 0, -850).gameObject.AddComponent<Progress>();
            progress.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 20;
            progress.progressDotParent = progress.transform;
            ProgressionDot dot = Make.Image("ProgressionDot", prefabs, 40, 40).gameObject.AddComponent<ProgressionDot>();
            dot.innerDot = Make.Image("InnerDot", dot.transform, 30, 30);
            dot.activeColor = Color.white;
            dot.hideColor = new Color(1, 1, 1, 0.2f);
            progress.progressDotPrefab = dot.gameObject;
        }
    }
}
