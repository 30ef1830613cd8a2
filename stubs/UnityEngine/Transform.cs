// Stand-in for the Unity engine (UnityEngine): the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction, worldUp);
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            SetParentQuiet(p);
            if (p != null) Engine.SetScene(gameObject, p.gameObject.sceneData);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            Engine.HierarchyChanged(gameObject, wasActive);
        }

        internal void SetParentQuiet(Transform p)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
        }

        public int GetSiblingIndex()
        {
            return _parent == null ? Engine.all.FindAll(g => g.transform.parent == null).IndexOf(gameObject) : _parent.children.IndexOf(this);
        }
        public void SetSiblingIndex(int index)
        {
            // A root object stays where it is here, unlike Unity, which reorders root objects
            // within their scene.
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Mathf.Clamp(index, 0, _parent.children.Count), this);
        }
    }

    /// <summary>A UI transform; its rect is set by the host, as a layout would.</summary>
    public class RectTransform : Transform
    {
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
    }
}
