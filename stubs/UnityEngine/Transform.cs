// Stand-in for UnityEngine's Transform: parent/child hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.TransformPoint(localPos);
            set => localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }


        public Vector3 lossyScale => parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl);

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public Transform root
        {
            get { var t = this; while (t.parentTransform != null) t = t.parentTransform; return t; }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Finds a child by name, or by a path of names separated by '/'.
        public Transform FindChild(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            for (var a = p; a != null; a = a.parentTransform)
                if (a == this) { Debug.LogError("Cannot make a transform its own ancestor.", this); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            SetParentRaw(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScl = p == null ? ws : Divide(ws, p.lossyScale);
            }
            if (p != null && p.gameObject.isAsset) EngineLoop.MakeAsset(gameObject);
            EngineLoop.Refresh(gameObject);
        }

        internal void SetParentRaw(Transform p)
        {
            if (parentTransform is not null) EngineLoop.RemoveRef(parentTransform.children, this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>
        /// A transform without a parent is left where it is in this stub. Unity reorders root
        /// objects among the scene's roots.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            var list = parentTransform.children;
            EngineLoop.RemoveRef(list, this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRot) * (v - localPos), localScl);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        // Rotates about an axis given in local space.
        public void Rotate(Vector3 axis, float angle) => localRot = localRot * Quaternion.AngleAxis(angle, axis);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
    }
}
