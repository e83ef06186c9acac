// Stand-in for the Unity engine (not rebuilt): the transform hierarchy and UI rect transforms.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and scale relative to the parent; children in sibling order.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Vector3 _localScale = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = value;
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        public Vector3 localEulerAngles
        {
            get => _localRotation.eulerAngles;
            set => _localRotation = Quaternion.Euler(value);
        }

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
            return _parent == null ? local : _parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = _parent == null ? p : _parent.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(_localRotation) * (local - _localPosition), _localScale);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>Moves the object under `p` (null: a root of its scene); activation follows the new parent.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent))
                return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool wasActive = _gameObject.activeInHierarchy;
            GameObject rootGo = root._gameObject;
            if (_parent != null)
                _parent._children.Remove(this);
            else
                rootGo._scene?.roots.Remove(_gameObject);
            _parent = p;
            if (p != null)
            {
                p._children.Add(this);
            }
            else
            {
                _gameObject._scene = rootGo._scene;
                _gameObject._scene?.roots.Add(_gameObject);
            }
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                _localScale = p == null ? ws : Divide(ws, p.lossyScale);
            }
            if (_gameObject.activeInHierarchy != wasActive)
                Engine.Propagate(_gameObject, !wasActive);
        }

        List<Transform> Siblings => _parent != null ? _parent._children : null;

        /// <summary>
        /// A root object always reports index 0 here, unlike Unity, which gives its position among
        /// its scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => Siblings?.IndexOf(this) ?? 0;

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            // Root objects are left where they are in this stub; Unity reorders them among the
            // scene's root objects.
            if (s == null)
                return;
            s.Remove(this);
            s.Insert(Mathf.Clamp(index, 0, s.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
    }

    /// <summary>UI placement, plain: anchoredPosition is the local position; rect comes from sizeDelta and pivot.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => _localPosition;
            set => _localPosition = new Vector3(value.x, value.y, _localPosition.z);
        }

        /// <summary>
        /// The stub ignores the anchors: with anchorMin and anchorMax apart, Unity adds the
        /// matching share of the parent's size to the rect's size, while here sizeDelta is always
        /// the whole size.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
