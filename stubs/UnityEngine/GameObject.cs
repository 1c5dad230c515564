// Plain stand-in for part of the Unity engine: UnityEngine.GameObject (activation, components,
// tags, SendMessage, Find).
// Written for this project from Unity's documented behaviour; it is not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // The Transform is always first.
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool dontDestroyOnLoad;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool addToScene)
        {
            this.name = name;
            transform = new Transform(this);
            components.Add(transform);
            if (addToScene)
                Host.roots.Add(this);
        }

        public Transform transform { get; }
        /// <summary>
        /// Any tag string can be set and CompareTag only compares text; Unity throws on setting a
        /// tag that is not defined in the Tag Manager and logs an error when comparing against one.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) => this.tag == tag;
        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy
            => !destroyed && activeSelfField && (transform.parentField == null || transform.parentField.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value)
                return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now)
                Host.ActivateTree(this);
            else if (was && !now)
                Host.DeactivateTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Adds the [RequireComponent] types first; Awake and OnEnable run at once if the object
        // is active.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
                {
                    if (needed != null && GetComponent(needed) == null)
                        AddComponent(needed);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectField = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy)
                Host.AwakeAndEnable(b);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(c => !c.destroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            Collect(this, false, true, found);
            return found.ToArray();
        }

        // Self included; only active objects unless includeInactive.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, false, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, bool selfOnly, List<T> found)
        {
            if (!includeInactive && !selfOnly && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
            {
                if (!c.destroyed && c is T t)
                    found.Add(t);
            }
            if (selfOnly)
                return;
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, includeInactive, false, found);
        }

        public void SendMessage(string methodName) => Host.SendMessage(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Host.SendMessage(this, methodName, value, true);
    }
}
