// Plain stand-in for part of the Unity engine: Transform (hierarchy, local and world position,
// rotation and scale).
// Written for this project from Unity's documented behaviour; it is not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores each Transform's local position, rotation and scale, derives world values by walking
    /// up the parent chain, and has SetParent move the object between a parent's children and the
    /// scene roots, starting activation or deactivation when that changes.
    /// </summary>
    public enum Space
    {
        World = 0,
        Self = 1
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform(GameObject gameObject)
        {
            gameObjectField = gameObject;
        }

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // World position = parent.position + parent.rotation * Scale(parent.lossyScale, localPosition).
        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
            set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        /// <summary>
        /// This is internal here, while Unity's InverseTransformPoint is public; an axis with zero
        /// scale maps to 0 here instead of being divided.
        /// </summary>
        internal Vector3 InverseTransformPoint(Vector3 point) => Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);

        static Vector3 Divide(Vector3 v, Vector3 s)
            => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
                localRotation = (localRotation * turn).Normalized();
            else
                rotation = (turn * rotation).Normalized();
        }

        // Setting the parent keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return parentField; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, parentField))
                return;
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Transform root = this;
            while (root.parentField != null)
                root = root.parentField;

            if (parentField != null)
                parentField.children.Remove(this);
            else
                Host.roots.Remove(go);
            parentField = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                // A detached child stays in the scene of its old root.
                Host.roots.Add(go);
                go.dontDestroyOnLoad = root.gameObject.dontDestroyOnLoad;
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = Divide(worldScale, parent == null ? Vector3.one : parent.lossyScale);
            }
            bool isActive = go.activeInHierarchy;
            if (!wasActive && isActive)
                Host.ActivateTree(go);
            else if (wasActive && !isActive)
                Host.DeactivateTree(go);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // A direct child by name (active or not); "a/b" walks down the path.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
