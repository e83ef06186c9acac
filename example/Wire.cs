using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What the level-side scene builds share beside Make: world art, named sprites, placed
    /// texts and curves.
    /// </summary>
    public static class Wire
    {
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
