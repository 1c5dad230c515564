// Plain stand-in for part of the Unity engine: Component, Behaviour, MonoBehaviour (Invoke,
// coroutines) and the yield instructions.
// Written for this project from Unity's documented behaviour; it is not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField.transform;

        public override string name
        {
            get { return gameObjectField.name; }
            set { gameObjectField.name = value; }
        }

        public T GetComponent<T>() => gameObjectField.GetComponent<T>();
        public Component GetComponent(System.Type type) => gameObjectField.GetComponent(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentsInChildren<T>(includeInactive);

        // Self first, then each parent up to the root.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        // True between OnEnable and OnDisable.
        internal bool enableCalled;

        // Disabling calls OnDisable, enabling OnEnable, while the object is active.
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value)
                    return;
                enabledField = value;
                Host.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => enabledField && !destroyed && gameObjectField.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Scaled time; invokes wait while the object is inactive.
        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Host.CancelInvokes(this, methodName);

        // Runs at once up to the first yield.
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null)
                return;
            routine.done = true;
            coroutines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines)
                c.done = true;
            coroutines.Clear();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, FixedUpdate, Other }

        internal readonly MonoBehaviour owner;
        // Nested IEnumerators run on top of the one that yielded them.
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal int frameMark;
        internal double due;
        internal long fixedMark;
        internal Coroutine other;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }
}
