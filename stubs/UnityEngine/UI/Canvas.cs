// Stand-in for the Unity engine (not rebuilt): Canvas, CanvasGroup and RectTransformUtility. UI world
// space is screen pixels; the canvas pass does the layout once a frame and draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;

        /// <summary>
        /// The frame's canvas pass (the loop calls it after LateUpdate): root canvases are put at
        /// the screen's centre with the screen's size, then every active layout group places its
        /// children, inner groups before the groups around them.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
            foreach (Canvas canvas in (Canvas[])Object.FindObjectsOfType(typeof(Canvas)))
            {
                Transform parent = canvas.transform.parent;
                if (parent == null || parent.GetComponentInParent<Canvas>() == null)
                {
                    RectTransform rect = (RectTransform)canvas.transform;
                    rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, rect.position.z);
                    rect.sizeDelta = new Vector2(Screen.width, Screen.height);
                }
            }
            List<LayoutGroup> groups = new List<LayoutGroup>();
            foreach (LayoutGroup group in (LayoutGroup[])Object.FindObjectsOfType(typeof(LayoutGroup)))
            {
                if (group.isActiveAndEnabled)
                {
                    groups.Add(group);
                }
            }
            groups.Sort((a, b) => Depth(b.transform).CompareTo(Depth(a.transform)));
            foreach (LayoutGroup group in groups)
            {
                group.SetLayout();
            }
        }

        private static int Depth(Transform t)
        {
            int depth = 0;
            for (; t.parent != null; t = t.parent)
            {
                depth++;
            }
            return depth;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Whether the screen point lies in the rect's world corners (UI world space is screen
        /// pixels).
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 scale = rect.lossyScale;
            Rect r = rect.rect;
            Vector2 min = (Vector2)rect.position + new Vector2(r.xMin * scale.x, r.yMin * scale.y);
            Vector2 max = (Vector2)rect.position + new Vector2(r.xMax * scale.x, r.yMax * scale.y);
            return screenPoint.x >= Math.Min(min.x, max.x) && screenPoint.x <= Math.Max(min.x, max.x)
                && screenPoint.y >= Math.Min(min.y, max.y) && screenPoint.y <= Math.Max(min.y, max.y);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }
}
