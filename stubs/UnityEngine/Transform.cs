/*
 * Stand-in for the Unity engine's Transform and RectTransform. The world position is the parent's
 * world position plus localPosition (no scale, no rotation); a new parent keeps the world position;
 * the sibling order is the order that foreach and GetChild see.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get
            {
                if (_parent == null) return localPosition;
                var origin = _parent.position;
                return new Vector3(origin.x + localPosition.x, origin.y + localPosition.y, origin.z + localPosition.z);
            }
            set
            {
                var origin = _parent == null ? new Vector3() : _parent.position;
                localPosition = new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z);
            }
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            Attach(newParent);
            position = world;
        }

        internal void Attach(Transform newParent)
        {
            _parent?._children.Remove(this);
            _parent = newParent;
            _parent?._children.Add(this);
        }

        /// <summary>
        /// Out of range, this throws the list's ArgumentOutOfRangeException, where Unity throws its
        /// own UnityException.
        /// </summary>
        public Transform GetChild(int index) => _children[index];

        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            _parent._children.Remove(this);
            _parent._children.Insert(index, this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public void SetAsLastSibling() => SetSiblingIndex(_parent == null ? 0 : _parent._children.Count - 1);

        internal List<Transform> ToList() => new List<Transform>(_children);

        public IEnumerator GetEnumerator() => ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
