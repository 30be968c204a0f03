// Stand-in for Unity's Transform and RectTransform: parent and sibling order (= draw order),
// Find by path, local and world position, rotation and scale through the parent chain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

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

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 p = parentTransform == null ? world : parentTransform.InverseTransformPoint(world);
            Vector3 r = Quaternion.Inverse(localRot) * (p - localPos);
            return new Vector3(Div(r.x, localScl.x), Div(r.y, localScl.y), Div(r.z, localScl.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Scene.Unlink(this);
            parentTransform = newParent;
            if (newParent == null)
            {
                if (!gameObject.isAsset) Scene.roots.Add(gameObject);
            }
            else
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Scene.OnReparented(gameObject);
        }

        /// <summary>Looks down a path of child names ("a/b"), inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => !c.destroyed && c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        List<Transform> Siblings => parentTransform != null ? parentTransform.children : null;

        public void SetAsLastSibling()
        {
            List<Transform> list = Siblings;
            // A root object stays where it is; Unity also reorders root objects among the scene's
            // roots.
            if (list == null) return;
            list.Remove(this);
            list.Add(this);
        }

        public void SetAsFirstSibling()
        {
            List<Transform> list = Siblings;
            if (list == null) return;
            list.Remove(this);
            list.Insert(0, this);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// The pivot is fixed at the centre and sizeDelta is taken as the full size. Unity places
        /// the rect by the pivot, and with spread anchors it adds the parent's span to sizeDelta.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size;
            else sizeDelta.y = size;
        }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            // The camera is ignored and the screen point is used as a world point; Unity projects
            // it through the camera onto the rectangle's plane.
            Vector3 local = rect.InverseTransformPoint(screenPoint);
            return rect.rect.Contains(local);
        }

        /// <summary>Screen space is world space here, so the point keeps the rectangle's depth.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // Always succeeds; Unity returns false when the camera ray misses the rectangle's
            // plane.
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
