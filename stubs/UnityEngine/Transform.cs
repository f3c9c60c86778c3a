// Stand-in of the Unity engine (not Unity's code): the Transform hierarchy with positions, rotations and scales.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Self is defined in this stub, unlike Unity, whose Space also has World.
    /// </summary>
    public enum Space { Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lpos;
        Quaternion lrot = Quaternion.identity;
        Vector3 lscale = Vector3.one;

        public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
        public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
        public Vector3 localScale { get { return lscale; } set { lscale = value; } }
        public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }

        internal Vector3 lossyScale
        {
            get { return parentTr == null ? lscale : Vector3.Scale(parentTr.lossyScale, lscale); }
        }

        public Vector3 position
        {
            get { return parentTr == null ? lpos : parentTr.TransformPoint(lpos); }
            set { lpos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTr == null ? lrot : Quaternion.Mul(parentTr.rotation, lrot); }
            set { lrot = parentTr == null ? value : Quaternion.Mul(parentTr.rotation.Inverse(), value); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return Quaternion.Rotate(rotation, new Vector3(0, 0, 1)); } }
        public Vector3 right { get { return Quaternion.Rotate(rotation, new Vector3(1, 0, 0)); } }
        public Vector3 up { get { return Quaternion.Rotate(rotation, new Vector3(0, 1, 0)); } }

        internal Vector3 TransformPoint(Vector3 p) { return position + Quaternion.Rotate(rotation, Vector3.Scale(lossyScale, p)); }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Rotate(rotation.Inverse(), p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        // Setting the parent keeps the world position, rotation and scale, as in Unity.
        public Transform parent
        {
            get { return parentTr; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                parentTr?.children.Remove(this);
                parentTr = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                lscale = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
                if (value != null && value.go.isPrefab != go.isPrefab)
                {
                    foreach (Transform t in SelfAndDescendants()) Engine.SetPrefab(t.go, value.go.isPrefab);
                }
                if (value != null && go.activeInHierarchy) Engine.AwakeTree(go);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.objName == part && !c.go.destroyed);
                if (t == null) return null;
            }
            return t;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z, Space.Self); }

        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            // The relativeTo argument is ignored in this stub, so the rotation is always applied
            // in local space; Unity does the same for Space.Self but turns about world axes for
            // Space.World.
            lrot = Quaternion.Mul(lrot, Quaternion.Euler(x, y, z));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + Quaternion.Rotate(q, position - point);
            rotation = Quaternion.Mul(q, rotation);
        }

        internal Transform Root() { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }
    }
}
