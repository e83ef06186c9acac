// Stand-in for the Unity engine (not rebuilt): UI layout, plain. A group places its active children
// from its local origin and sizes itself to them, as with a content size fitter.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Sizes a layout group gives this child instead of its sizeDelta (negative = not set).
    /// </summary>
    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth = -1f;
        public float preferredHeight = -1f;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        /// <summary>
        /// Places the active children (the first centred on this rect's origin) and sets this
        /// rect's sizeDelta to their extent; run by Canvas.ForceUpdateCanvases.
        /// </summary>
        public void SetLayout()
        {
            List<RectTransform> children = new List<RectTransform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf && transform.GetChild(i) is RectTransform rect)
                {
                    children.Add(rect);
                }
            }
            ((RectTransform)transform).sizeDelta = Place(children);
        }

        /// <summary>
        /// Puts each child in place and returns the extent of them all.
        /// </summary>
        protected abstract Vector2 Place(List<RectTransform> children);

        protected static void Put(RectTransform child, Vector2 position, Vector2 size)
        {
            child.localPosition = new Vector3(position.x, position.y, child.localPosition.z);
            child.sizeDelta = size;
        }

        /// <summary>
        /// The child's LayoutElement preferred sizes where set, else its sizeDelta.
        /// </summary>
        protected static Vector2 SizeOf(RectTransform child)
        {
            Vector2 size = child.sizeDelta;
            LayoutElement element = child.GetComponent<LayoutElement>();
            if (element != null && element.enabled)
            {
                size.x = element.preferredWidth >= 0f ? element.preferredWidth : size.x;
                size.y = element.preferredHeight >= 0f ? element.preferredHeight : size.y;
            }
            return size;
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;

        /// <summary>
        /// Children in a line, to the right or downward, each one spacing after the last.
        /// </summary>
        protected Vector2 PlaceInLine(List<RectTransform> children, bool horizontal)
        {
            float along = 0f;
            float across = 0f;
            float total = 0f;
            float previous = 0f;
            for (int i = 0; i < children.Count; i++)
            {
                Vector2 size = SizeOf(children[i]);
                float length = horizontal ? size.x : size.y;
                if (i > 0)
                {
                    along += previous / 2f + spacing + length / 2f;
                    total += spacing;
                }
                total += length;
                previous = length;
                across = Mathf.Max(across, horizontal ? size.y : size.x);
                Put(children[i], horizontal ? new Vector2(along, 0f) : new Vector2(0f, -along), size);
            }
            return horizontal ? new Vector2(total, across) : new Vector2(across, total);
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override Vector2 Place(List<RectTransform> children)
        {
            return PlaceInLine(children, true);
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected override Vector2 Place(List<RectTransform> children)
        {
            return PlaceInLine(children, false);
        }
    }
}
