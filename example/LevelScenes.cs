using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Game
    {
        static partial void RegisterLevelScenes()
        {
            Host.RegisterScene("LevelSelect", LevelSelectScene.Build);
            Host.RegisterScene("Level", LevelScene.Build);
            Host.RegisterScene("Base", BaseScene.Build);
            Host.RegisterScene("Pause", PauseScene.Build);
            Host.RegisterScene("Completion", CompletionScene.Build);
            Host.RegisterScene("Comic", ComicScene.Build);
            Host.RegisterScene("Builder", BuilderScene.Build);
        }
    }

    /// <summary>
    /// What the level-side scene builds share beside Make: layers, masks, curves, named sprites
    /// and listeners with a constant argument.
    /// </summary>
    public static class Wire
    {
        public static int Layer(string name)
        {
            return LayerMask.NameToLayer(name);
        }

        public static LayerMask Mask(params string[] layers)
        {
            return LayerMask.GetMask(layers);
        }

        /// <summary>
        /// A world object with a placeholder sprite (world art: blocks, bubble, hole).
        /// </summary>
        public static SpriteRenderer Art(string name, Transform parent)
        {
            SpriteRenderer art = Make.Add<SpriteRenderer>(name, parent);
            art.sprite = Assets.blank;
            return art;
        }

        /// <summary>
        /// A placeholder sprite of its own name (e.g. the captured and the missing gem).
        /// </summary>
        public static Sprite Sprite(string name)
        {
            Sprite sprite = UnityEngine.Sprite.Create(Assets.blank.texture, Assets.blank.rect, new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        /// <summary>
        /// An empty text at (x, y), localized when a term is given.
        /// </summary>
        public static Text Text(string name, Transform parent, float x, float y, string term = null)
        {
            Text text = Make.Text(name, parent, "", term);
            text.transform.localPosition = new Vector3(x, y);
            return text;
        }

        public static AnimationCurve Ease()
        {
            return AnimationCurve.EaseInOut(0, 0, 1, 1);
        }
    }
}
