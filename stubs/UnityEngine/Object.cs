// Plain stand-in for part of the Unity engine: UnityEngine.Object (null semantics of destroyed
// objects, Destroy, Instantiate, FindObjectOfType, DontDestroyOnLoad).
// Written for this project from Unity's documented behaviour; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        // A destroyed object equals null.
        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        /// <summary>
        /// Only the same reference counts as equal here, so a destroyed object's Equals(null) is
        /// false, unlike Unity, where Equals treats a destroyed object as null just as == does.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        // Done at the end of the frame in which the delay (scaled time) has passed.
        public static void Destroy(Object obj, float t = 0f)
        {
            if (!IsNull(obj))
                Host.QueueDestroy(obj, t);
        }

        // Only roots survive loads, so the object's own root is moved to the top first.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go))
                return;
            // Unity leaves a child object where it is and only logs a warning; this stub instead
            // moves it to the root and marks it.
            go.transform.SetParent(null, true);
            go.dontDestroyOnLoad = true;
        }

        // Components on active objects in hierarchy order; T may be an interface.
        public static T FindObjectOfType<T>() => (T)(object)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Find(type).Find(_ => true);

        public static T[] FindObjectsOfType<T>() => Find(typeof(T)).ConvertAll(c => (T)(object)c).ToArray();

        static List<Component> Find(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject go in Host.ActiveObjects())
                found.AddRange(go.components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)));
            return found;
        }

        // ---- Instantiate ----

        // Keeps the local position, rotation and scale under the parent.
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity);

        // A root at that world position.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, true, position, rotation);

        static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // MemberwiseClone is shallow, so arrays, lists and class values are shared with
                // the original, whereas Unity copies the serialized fields of such an object
                // deeply.
                Object plain = (Object)original.MemberwiseClone();
                plain.name = original.name + "(Clone)";
                return plain;
            }

            // Every copied object, component and transform, keyed by its original.
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyHierarchy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from.GetType(), from, pair.Value, map, 0);
            }

            if (parent != null)
            {
                copy.transform.parentField = parent;
                parent.children.Add(copy.transform);
            }
            else
            {
                Host.roots.Add(copy);
                if (setPose)
                {
                    copy.transform.localPosition = position;
                    copy.transform.localRotation = rotation;
                }
            }
            if (copy.activeInHierarchy)
                Host.ActivateTree(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        // Fresh components (field initialisers run); their fields are filled in afterwards.
        static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, false) { tag = source.tag, activeSelfField = source.activeSelfField };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObjectField = go;
                if (c is Behaviour b)
                    ((Behaviour)made).enabledField = b.enabledField;
                go.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.parentField = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        // Engine types (namespace UnityEngine...) copy all their own fields; game types what Unity
        // would serialize: public or [SerializeField] fields of serializable types, base classes too.
        static void CopyFields(Type type, object from, object to, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && (engine || IsSerialized(f)))
                        f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
            => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType);

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            // Lists of lists and arrays of arrays pass this check, though Unity does not serialize
            // nested collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType || t.IsAbstract || t.Assembly == typeof(object).Assembly)
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        // References into the copied hierarchy are re-pointed; arrays, lists and [Serializable]
        // class values are copied (to a depth of 10, as Unity does); other references stay.
        static object CloneValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null [Serializable] class value stays null here, whereas Unity's serializer gives
            // such a field a new instance.
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object)
                return map.TryGetValue(value, out object mapped) ? mapped : value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            // Copies keep the runtime type of each value, whereas Unity copies a plain class value
            // as the field's declared type.
            Type t = value.GetType();
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                    copy.Add(CloneValue(item, map, depth));
                return copy;
            }
            if (depth >= 10)
                return null;
            object made = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(t, value, made, map, depth + 1);
            return made;
        }
    }
}
