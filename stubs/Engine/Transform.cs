// Stand-in for the Unity engine's Transform and RectTransform: a parent/children hierarchy with
// local position, rotation and scale, and world values derived through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] internal Vector3 localPos;
        [SerializeField] internal Quaternion localRot = Quaternion.identity;
        [SerializeField] internal Vector3 localScl = Vector3.one;

        public override Transform transform => this;
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerable<Transform> Children => children;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Translate(Vector3 d) => position += rotation * d;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(ps.x == 0 ? 0 : ws.x / ps.x, ps.y == 0 ? 0 : ws.y / ps.y, ps.z == 0 ? 0 : ws.z / ps.z);
            }
            bool now = gameObject.activeInHierarchy;
            if (was && !now) Engine.Deactivated(gameObject);
            if (!was && now) Engine.Activated(gameObject);
        }
        public void SetAsLastSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); } }
        /// <summary>
        /// Only direct children are searched, for an exact name; Unity's Find also follows a path
        /// such as "a/b" down through the children.
        /// </summary>
        public Transform Find(string n) { foreach (var c in children) if (c.name == n) return c; return null; }

        internal void CopyHierarchyFrom(Transform old)
        {
            localPos = old.localPos; localRot = old.localRot; localScl = old.localScl;
            parentT = old.parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (var c in children) c.parentT = this;
        }
    }

    /// <summary>One anchor point (anchorMin == anchorMax) and a pivot, both in 0..1 of the
    /// parent's and the own rectangle; anchoredPosition is the pivot's offset from the anchor.</summary>
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchor = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        Vector3 AnchorPoint()
        {
            if (!(parentT is RectTransform p)) return Vector3.zero;
            var r = p.rect;
            return new Vector3(r.x + anchor.x * r.width, r.y + anchor.y * r.height, 0);
        }
        public Vector2 anchoredPosition
        {
            get => localPos - AnchorPoint();
            set { var a = AnchorPoint(); localPos = new Vector3(value.x + a.x, value.y + a.y, localPos.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get => localPos - AnchorPoint();
            set => localPos = value + AnchorPoint();
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
        /// <summary>True when the world point lies inside this rectangle.</summary>
        public bool ContainsWorld(Vector3 p) => rect.Contains(InverseTransformPoint(p));
    }
}
