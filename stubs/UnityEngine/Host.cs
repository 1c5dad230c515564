// Plain stand-in for part of the Unity engine: the player loop (frames, messages, Invoke,
// coroutines, deferred Destroy, scene loads) and the Host API a console host or a test drives it
// with.
// Written for this project from Unity's documented behaviour; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        // Real time of one frame.
        const float FrameLength = 0.02f;
        const double TimeEpsilon = 1e-6;

        static TextWriter outWriter;

        // Where Debug.Log, print, OpenURL, Quit, scene loads, audio and android calls write;
        // Console.Out unless set.
        public static TextWriter Out
        {
            get { return outWriter ?? Console.Out; }
            set { outWriter = value; }
        }

        public static bool QuitRequested { get; set; }

        // The builder that SceneManager.LoadScene(name) runs.
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static GameObject[] Roots() => roots.ToArray();

        // The first object with that name, active or not, searching roots depth first.
        public static GameObject FindAny(string name) => Objects(false).Find(go => go.name == name);

        // Runs frames until that much unscaled time has passed (at least one frame).
        public static void Step(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameLength - 1e-4));
            for (int i = 0; i < frames; i++)
                Frame();
        }

        // One frame: Starts, fixed steps, Update, Invokes, coroutines, LateUpdate, destroys, then a
        // scene load asked for during the frame.
        public static void Frame()
        {
            // Destroys asked for between frames are done before the frame starts.
            ProcessDestroys();
            inFrame = true;
            Time.frameCount++;
            RunPendingStarts();

            // Fixed steps follow scaled time, as in Unity: one per frame at timeScale 1.
            fixedAccumulator += FrameLength * Time.timeScale;
            while (Time.timeScale > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                FixedStep();
            }

            Time.unscaledDeltaTime = FrameLength;
            Time.frameDelta = FrameLength * Time.timeScale;
            Time.timeValue += Time.frameDelta;

            Broadcast(set => set.Update);
            RunInvokes();
            ResumeCoroutines(Coroutine.Wait.NextFrame);
            Broadcast(set => set.LateUpdate);

            ProcessDestroys();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadSceneNow(scene);
            }
            inFrame = false;
        }

        // Destroys everything at once, with no messages, and restores the start state. Registered
        // scenes and Out are kept.
        public static void Reset()
        {
            foreach (GameObject root in roots)
                MarkDestroyed(root);
            roots.Clear();
            pendingStarts.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            pendingScene = null;
            activeSceneName = "";
            inFrame = false;
            fixedAccumulator = 0;
            Time.timeValue = 0;
            Time.frameDelta = Time.unscaledDeltaTime = 0f;
            Time.inFixedStep = false;
            Time.fixedSteps = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
            Application.systemLanguage = SystemLanguage.English;
            QuitRequested = false;
        }

        // A contact: OnCollisionEnter(Collision) on every behaviour of a (about b) and of b (about
        // a). The relative velocity points from a to b; the contact is at the midpoint.
        public static void Collide(GameObject a, GameObject b, float speed)
        {
            if (!CanTouch(a, b))
                return;
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 dir = (pb - pa).sqrMagnitude < 1e-12f ? Vector3.right : (pb - pa).normalized;
            SendPhysics(a, MakeCollision(b, dir * speed, (pa + pb) * 0.5f));
            SendPhysics(b, MakeCollision(a, -dir * speed, (pa + pb) * 0.5f));
        }

        // OnTriggerEnter(Collider) on a with b's collider and on b with a's; a side whose other
        // object has no collider gets nothing.
        public static void Trigger(GameObject a, GameObject b)
        {
            if (!CanTouch(a, b))
                return;
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (cb != null)
                SendPhysics(a, cb);
            if (ca != null)
                SendPhysics(b, ca);
        }

        // ---- state ----

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string activeSceneName = "";
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static string pendingScene;
        static bool inFrame;
        static double fixedAccumulator;

        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public MethodInfo info;
            public double due;
            public float rate;
            public bool cancelled;
        }

        // Roots in creation order, each depth first.
        static List<GameObject> Objects(bool activeOnly)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in roots)
                Walk(root, activeOnly, found);
            return found;
        }

        internal static List<GameObject> ActiveObjects() => Objects(true);

        static void Walk(GameObject go, bool activeOnly, List<GameObject> found)
        {
            if (activeOnly && !go.activeSelfField)
                return;
            found.Add(go);
            foreach (Transform child in go.transform.children)
                Walk(child.gameObject, activeOnly, found);
        }

        // ---- messages, found by name on the class and its bases, public or private ----

        sealed class MessageSet
        {
            public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnCollisionEnter, OnTriggerEnter;
        }

        static readonly Dictionary<Type, MessageSet> messageCache = new Dictionary<Type, MessageSet>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MessageSet Messages(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (!messageCache.TryGetValue(t, out MessageSet set))
            {
                messageCache[t] = set = new MessageSet
                {
                    Awake = Message(t, "Awake", null),
                    OnEnable = Message(t, "OnEnable", null),
                    Start = Message(t, "Start", null),
                    FixedUpdate = Message(t, "FixedUpdate", null),
                    Update = Message(t, "Update", null),
                    LateUpdate = Message(t, "LateUpdate", null),
                    OnDisable = Message(t, "OnDisable", null),
                    OnDestroy = Message(t, "OnDestroy", null),
                    OnCollisionEnter = Message(t, "OnCollisionEnter", typeof(Collision)),
                    OnTriggerEnter = Message(t, "OnTriggerEnter", typeof(Collider)),
                };
            }
            return set;
        }

        // A method taking no parameter, or one parameter that accepts argType.
        static MethodInfo Message(Type t, string name, Type argType)
        {
            return Array.Find(Methods(t, name), m =>
            {
                ParameterInfo[] ps = m.GetParameters();
                return ps.Length == 0 || (argType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType));
            });
        }

        // Instance methods with that name, most derived first.
        static MethodInfo[] Methods(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out MethodInfo[] found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type bt = t; bt != typeof(MonoBehaviour) && bt != typeof(object); bt = bt.BaseType)
            {
                foreach (MethodInfo m in bt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition)
                        list.Add(m);
                }
            }
            return methodCache[(t, name)] = list.ToArray();
        }

        // Calls a game method; what it throws is logged ("Type: message") and the loop goes on.
        static object Call(MonoBehaviour target, MethodInfo method, object arg = null)
        {
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        static void LogException(Exception e) => Out.WriteLine(e.GetType().Name + ": " + e.Message);

        // Update or LateUpdate on every started, enabled behaviour of an active object.
        static void Broadcast(Func<MessageSet, MethodInfo> message)
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb && mb.started)
                        all.Add(mb);
                }
            }
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.destroyed && mb.enabledField && mb.gameObjectField.activeInHierarchy)
                    Call(mb, message(Messages(mb)));
            }
        }

        // Every MonoBehaviour of the object that has the method gets it; with a value, a
        // one-parameter method is preferred, without one a parameterless one.
        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                    continue;
                MethodInfo chosen = null;
                foreach (MethodInfo m in Methods(mb.GetType(), methodName))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length > 1 || (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)))
                        continue;
                    if (chosen == null || hasValue == (ps.Length == 1))
                        chosen = m;
                    if (hasValue == (ps.Length == 1))
                        break;
                }
                if (chosen == null)
                    continue;
                received = true;
                Type parameter = chosen.GetParameters().Length == 1 ? chosen.GetParameters()[0].ParameterType : null;
                Call(mb, chosen, value == null && parameter != null && parameter.IsValueType ? Activator.CreateInstance(parameter) : value);
            }
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Objects that are inactive, or have a disabled collider, do not touch.
        static bool CanTouch(GameObject a, GameObject b)
        {
            if (a == null || b == null || !a.activeInHierarchy || !b.activeInHierarchy)
                return false;
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            return (ca == null || ca.enabled) && (cb == null || cb.enabled);
        }

        static Collision MakeCollision(GameObject other, Vector3 relativeVelocity, Vector3 point)
        {
            return new Collision
            {
                gameObject = other,
                relativeVelocity = relativeVelocity,
                contacts = new[] { new ContactPoint { point = point } },
            };
        }

        // Physics messages also reach disabled behaviours, as in Unity.
        static void SendPhysics(GameObject go, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken)
                    Call(mb, arg is Collision ? Messages(mb).OnCollisionEnter : Messages(mb).OnTriggerEnter, arg);
            }
        }

        // ---- lifecycle ----

        // Awake once (Start is then due), and OnEnable if enabled and active.
        internal static void AwakeAndEnable(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && !mb.awoken)
            {
                mb.awoken = true;
                pendingStarts.Add(mb);
                Call(mb, Messages(mb).Awake);
            }
            if (!b.destroyed && b.enabledField && !b.enableCalled && b.gameObjectField.activeInHierarchy)
                SetEnabledState(b, true);
        }

        static void SetEnabledState(Behaviour b, bool on)
        {
            b.enableCalled = on;
            if (b is MonoBehaviour mb)
                Call(mb, on ? Messages(mb).OnEnable : Messages(mb).OnDisable);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabledField && !b.enableCalled && !b.destroyed && b.gameObjectField.activeInHierarchy && (!(b is MonoBehaviour mb) || mb.awoken))
                SetEnabledState(b, true);
            else if (!b.enabledField && b.enableCalled)
                SetEnabledState(b, false);
        }

        // The object has just become active in the hierarchy: its behaviours, then its children
        // depth first, over snapshots since Awake may move or destroy objects.
        internal static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && !b.destroyed && ReferenceEquals(b.gameObjectField, go))
                    AwakeAndEnable(b);
                if (!go.activeInHierarchy)
                    return;
            }
            // A child moved away by an Awake is still visited; the flags prevent repeats.
            foreach (Transform child in go.transform.children.ToArray())
                ActivateTree(child.gameObject);
        }

        // The object has just become inactive in the hierarchy: OnDisable, and coroutines stop.
        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.enableCalled)
                    SetEnabledState(b, false);
                if (c is MonoBehaviour mb)
                    mb.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelfField)
                    DeactivateTree(child.gameObject);
            }
        }

        // In the order the behaviours were awoken; one not active and enabled waits.
        static void RunPendingStarts()
        {
            foreach (MonoBehaviour mb in pendingStarts.ToArray())
            {
                if (!mb.isActiveAndEnabled)
                    continue;
                pendingStarts.Remove(mb);
                mb.started = true;
                if (Call(mb, Messages(mb).Start) is IEnumerator routine)
                    StartCoroutine(mb, routine);
            }
        }

        // FixedUpdate (Time.deltaTime is fixedDeltaTime), the bodies move, then the coroutines
        // waiting for WaitForFixedUpdate go on.
        static void FixedStep()
        {
            Time.inFixedStep = true;
            Broadcast(set => set.FixedUpdate);
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody body && !body.destroyed)
                        body.Move(Time.fixedDeltaTime);
                }
            }
            Time.fixedSteps++;
            ResumeCoroutines(Coroutine.Wait.FixedUpdate);
            Time.inFixedStep = false;
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object target, float delay) => destroys.Add((target, Time.timeValue + delay));

        static void ProcessDestroys()
        {
            List<(Object target, double due)> due;
            while ((due = destroys.FindAll(d => d.due <= Time.timeValue + TimeEpsilon)).Count > 0)
            {
                destroys.RemoveAll(d => due.Contains(d));
                foreach ((Object target, double _) in due)
                    DestroyNow(target);
            }
        }

        // OnDisable, then OnDestroy on awoken behaviours; a GameObject takes its children along.
        static void DestroyNow(Object target)
        {
            if (Object.IsNull(target))
                return;
            if (target is GameObject go)
            {
                ForTree(go, c => { if (c is Behaviour b && b.enableCalled) SetEnabledState(b, false); });
                ForTree(go, c => { if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, Messages(mb).OnDestroy); });
                MarkDestroyed(go);
                if (go.transform.parentField != null)
                    go.transform.parentField.children.Remove(go.transform);
                else
                    roots.Remove(go);
            }
            else if (target is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (target is Component c)
            {
                if (c is Behaviour b && b.enableCalled)
                    SetEnabledState(b, false);
                if (c is MonoBehaviour mb && mb.awoken)
                    Call(mb, Messages(mb).OnDestroy);
                MarkDestroyed(c);
                c.gameObjectField.components.Remove(c);
            }
            else
            {
                target.destroyed = true;
            }
        }

        static void ForTree(GameObject go, Action<Component> action)
        {
            foreach (Component c in go.components.ToArray())
                action(c);
            foreach (Transform child in go.transform.children.ToArray())
                ForTree(child.gameObject, action);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            ForTree(go, MarkDestroyed);
            ForTree(go, c => c.gameObjectField.destroyed = true);
        }

        static void MarkDestroyed(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                CancelInvokes(mb, null);
                pendingStarts.Remove(mb);
            }
        }

        // ---- scenes ----

        // During a frame the load waits for the end of it; outside a frame it is done at once.
        internal static void RequestSceneLoad(string name)
        {
            if (!scenes.ContainsKey(name))
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
            else if (inFrame)
                pendingScene = name;
            else
                LoadSceneNow(name);
        }

        static void LoadSceneNow(string name)
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (!root.dontDestroyOnLoad)
                    DestroyNow(root);
            }
            Out.WriteLine("Loading scene: " + name);
            activeSceneName = name;
            scenes[name]();
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
        {
            MethodInfo info = Array.Find(Methods(target.GetType(), methodName), m => m.GetParameters().Length == 0);
            if (info == null)
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
            else
                invokes.Add(new InvokeEntry { target = target, method = methodName, info = info, due = Time.timeValue + time, rate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            foreach (InvokeEntry e in invokes)
            {
                if (ReferenceEquals(e.target, target) && (methodName == null || e.method == methodName))
                    e.cancelled = true;
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // Due invokes fire once each; they wait while their object is inactive and still fire for
        // disabled behaviours.
        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.cancelled || !e.target.gameObjectField.activeInHierarchy || e.due > Time.timeValue + TimeEpsilon)
                    continue;
                if (e.rate < 0f)
                    e.cancelled = true;
                else if ((e.due += e.rate) <= Time.timeValue)
                    e.due = Time.timeValue + e.rate;
                Call(e.target, e.info);
            }
            invokes.RemoveAll(e => e.cancelled);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObjectField.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine up to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    co.owner.StopCoroutine(co);
                    return;
                }
                if (co.done)
                    return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        co.owner.StopCoroutine(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.frameMark = Time.frameCount;
                co.other = y as Coroutine;
                co.wait = Coroutine.Wait.NextFrame;
                if (y is WaitForSeconds ws)
                {
                    co.wait = Coroutine.Wait.Seconds;
                    co.due = Time.timeValue + ws.seconds;
                }
                else if (y is WaitForFixedUpdate)
                {
                    co.wait = Coroutine.Wait.FixedUpdate;
                    co.fixedMark = Time.fixedSteps;
                }
                else if (co.other != null)
                {
                    co.wait = Coroutine.Wait.Other;
                }
                return;
            }
        }

        // The NextFrame phase also resumes coroutines waiting for seconds or for another coroutine.
        static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                bool ready;
                if (co.done)
                    continue;
                if (phase == Coroutine.Wait.FixedUpdate)
                    ready = co.wait == phase && Time.fixedSteps > co.fixedMark;
                else
                    ready = Time.frameCount > co.frameMark && (co.wait == Coroutine.Wait.NextFrame
                        || (co.wait == Coroutine.Wait.Seconds && Time.timeValue + TimeEpsilon >= co.due)
                        || (co.wait == Coroutine.Wait.Other && co.other.done));
                if (ready)
                    Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
