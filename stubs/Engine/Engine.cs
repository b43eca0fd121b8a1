// Stand-in for the Unity engine's player loop. The host registers scenes by name and drives
// frames; this class keeps the scene's objects, sends the lifecycle messages (Awake, OnEnable,
// Start, FixedUpdate, Update, OnDisable, OnDestroy), runs Invoke and coroutines, steps physics
// and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Behaviour> deferred;
        static string sceneToLoad;
        static float fixedAccumulator;
        internal static bool buildingPrefab;
        public static string currentScene { get; private set; }
        public static bool quitRequested { get; internal set; }

        // ---- host API ----
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Builds objects as assets: never in the scene, no messages.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            bool was = buildingPrefab;
            buildingPrefab = true;
            try { return build(); } finally { buildingPrefab = was; }
        }

        /// <summary>Destroys the current scene (but objects kept with DontDestroyOnLoad) and builds
        /// the named one; Awake and OnEnable go out in creation order once it is built.</summary>
        public static void LoadScene(string name)
        {
            // The load runs at once here, unlike Unity's SceneManager.LoadScene, which finishes in
            // the next frame; RequestLoad gives that deferred form, taken up at the start of the
            // next Frame.
            sceneToLoad = null;
            if (!scenes.TryGetValue(name, out var build)) throw new ArgumentException("Unknown scene " + name);
            foreach (var go in objects.ToArray())
                if (!go.isPrefab && !go.transform.root.gameObject.keepOnLoad && go.transform.parent == null) DestroyNow(go);
            objects.RemoveAll(g => g.destroyed || g.isPrefab);
            invokes.RemoveAll(i => !i.target);
            coroutines.RemoveAll(c => !c.owner);
            currentScene = name;
            Time.levelLoadTime = Time.time;
            deferred = new List<Behaviour>();
            try { build(); }
            finally
            {
                var list = deferred;
                deferred = null;
                foreach (var b in list) ActivateBehaviour(b);
            }
            RunPendingStarts();
        }

        public static void RequestLoad(string name) => sceneToLoad = name;

        /// <summary>Runs one frame of FrameTime real seconds, scaled by Time.timeScale.</summary>
        public static void Frame()
        {
            FlushDestroyed();
            if (sceneToLoad != null) LoadScene(sceneToLoad);
            // Game time and real time both advance by exactly FrameTime per frame (game time
            // scaled by timeScale), where Unity measures how long each frame really took;
            // realtimeSinceStartup therefore counts frames, not wall-clock seconds.
            float dt = FrameTime * Time.timeScale;
            Time.unscaled += FrameTime;
            Time.deltaTime = dt;
            Time.time += dt;
            RunPendingStarts();
            fixedAccumulator += dt;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // Time.deltaTime keeps the frame's step inside FixedUpdate here, where Unity
                // returns Time.fixedDeltaTime there.
                foreach (var b in behaviours.ToArray()) if (Runs(b)) Send((MonoBehaviour)b, "FixedUpdate");
                Physics.Step();
                RunPendingStarts();
            }
            EventSystems.EventSystem.ProcessTouches();
            foreach (var b in behaviours.ToArray()) if (Runs(b)) Send((MonoBehaviour)b, "Update");
            RunCoroutines();
            RunInvokes();
            foreach (var b in behaviours.ToArray()) if (Runs(b)) Send((MonoBehaviour)b, "LateUpdate");
            FlushDestroyed();
            Input.EndFrame();
        }

        public static void RunSeconds(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < n && !quitRequested; i++) Frame();
        }

        public static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.isPrefab && !g.destroyed).ToArray();

        /// <summary>Drops every object and pending call; used before a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (!go.isPrefab && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); pendingStart.Clear(); destroyQueue.Clear();
            invokes.Clear(); coroutines.Clear(); sceneToLoad = null; quitRequested = false; fixedAccumulator = 0;
            Time.Reset(); Input.EndFrame(); Physics.Reset();
        }

        // ---- objects ----
        internal static void Register(GameObject go) => objects.Add(go);

        static bool Runs(Behaviour b) => b is MonoBehaviour && b.started && b.enabledFlag && !b.destroyed && b.owner.activeInHierarchy;

        internal static void ComponentAdded(Behaviour b)
        {
            if (b.owner.isPrefab) return;
            behaviours.Add(b);
            if (deferred != null) deferred.Add(b); else ActivateBehaviour(b);
        }

        static void ActivateBehaviour(Behaviour b)
        {
            if (b.destroyed || !b.owner.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; if (b is MonoBehaviour m) Send(m, "Awake"); }
            if (b.enabledFlag && !b.enabledCalled && b.owner.activeInHierarchy && !b.destroyed)
            {
                b.enabledCalled = true;
                if (b is MonoBehaviour m2) Send(m2, "OnEnable");
                if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
            }
        }

        static void DeactivateBehaviour(Behaviour b)
        {
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            if (b is MonoBehaviour m) Send(m, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabledFlag) { if (deferred != null) deferred.Add(b); else ActivateBehaviour(b); }
            else DeactivateBehaviour(b);
        }

        internal static void Activated(GameObject go)
        {
            if (go.isPrefab) return;
            foreach (var b in go.GetComponentsInChildren<Behaviour>(true))
            {
                if (!b.owner.activeInHierarchy) continue;
                if (!behaviours.Contains(b)) behaviours.Add(b);
                if (deferred != null) deferred.Add(b); else ActivateBehaviour(b);
            }
        }

        internal static void Deactivated(GameObject go)
        {
            if (go.isPrefab) return;
            foreach (var b in go.GetComponentsInChildren<Behaviour>(true)) DeactivateBehaviour(b);
        }

        internal static void RunPendingStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var b in list)
                {
                    if (b.started || b.destroyed || !b.enabledFlag || !b.owner.activeInHierarchy) continue;
                    b.started = true;
                    if (b is MonoBehaviour m) Send(m, "Start");
                }
            }
        }

        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list) if (o) DestroyNow(o);
            }
        }

        /// <summary>Destroys at once (as the end of a frame does for Destroy).</summary>
        public static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (var b in go.GetComponentsInChildren<Behaviour>(true))
                {
                    if (active && b.owner.activeInHierarchy) DeactivateBehaviour(b);
                    if (b.awoken && b is MonoBehaviour m) Send(m, "OnDestroy");
                }
                foreach (var t in go.GetComponentsInChildren<Transform>(true))
                {
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    behaviours.RemoveAll(b => b.owner == t.gameObject);
                }
                go.transform.parentT?.children.Remove(go.transform);
                go.transform.parentT = null;
                objects.Remove(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b) { if (c.owner.activeInHierarchy) DeactivateBehaviour(b); behaviours.Remove(b); }
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        public static MethodInfo FindMethod(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out var m)) return m;
            for (var tt = t; tt != null && m == null; tt = tt.BaseType)
                m = tt.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[(t, name)] = m;
            return m;
        }

        internal static void Send(MonoBehaviour target, string method, object arg = null)
        {
            var m = FindMethod(target.GetType(), method);
            if (m == null) return;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
            if (result is IEnumerator routine) StartCoroutine(target, routine);
        }

        // ---- invoke and coroutines ----
        internal static void Invoke(MonoBehaviour target, string method, float delay) => invokes.Add((target, method, Time.time + delay));

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.time > Time.time + 1e-6f) continue;
                invokes.Remove(inv);
                if (inv.target && inv.target.owner.activeInHierarchy) Send(inv.target, inv.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            c.waitingOn = c.routine.Current;
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (!c.owner || !c.owner.owner.activeInHierarchy) { coroutines.Remove(c); continue; }
                // the network answers within the frame: game time does not run ahead of a request
                if (c.waitingOn is WWW w && !w.WaitDone()) continue;
                // Any yielded value but an unfinished WWW resumes the coroutine in the next frame,
                // whereas Unity holds it for a yielded wait object or nested coroutine until that
                // is done.
                Step(c);
                if (c.done) coroutines.Remove(c);
            }
        }


        // ---- Instantiate ----
        internal static Object Clone(Object original)
        {
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object comes back as the same instance rather than a copy, unlike Unity's
            // Instantiate, which clones assets such as a ScriptableObject.
            if (srcGo == null) return original is Material m ? new Material(m) : original;
            var map = new Dictionary<Object, Object>();
            bool was = buildingPrefab;
            buildingPrefab = false;
            GameObject copy;
            try { copy = CloneTree(srcGo, null, map); } finally { buildingPrefab = was; }
            foreach (var kv in map) if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
            if (copy.activeInHierarchy) Activated(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.objName) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                Component nc = c is Transform ? (c is RectTransform ? go.AddComponentInternal(typeof(RectTransform)) : go.transform)
                                              : go.AddComponentInternal(c.GetType());
                map[c] = nc;
            }
            var t = go.transform;
            t.parentT = parent;
            parent?.children.Add(t);
            foreach (var ch in src.transform.children) CloneTree(ch.gameObject, t, map);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] SerializedFields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var tt = t; tt != null && tt != typeof(Component); tt = tt.BaseType)
            {
                bool engine = tt.Assembly == typeof(Engine).Assembly;
                foreach (var f in tt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsDefined(typeof(RuntimeOnly)) || f.IsInitOnly) continue;
                    bool include = engine ? !(f.Name is "awoken" or "started" or "enabledCalled" or "parentT")
                                          : f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (!include) continue;
                    if (!Serializable(f.FieldType, engine)) continue;
                    list.Add(f);
                }
            }
            return fieldCache[t] = list.ToArray();
        }

        static bool Serializable(Type t, bool engine)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // An array or List of arrays or Lists passes here too, though Unity serializes no
            // nested collection.
            if (t.IsArray) return Serializable(t.GetElementType(), engine);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0], engine);
            if (t.IsGenericType) return false;
            // Any struct counts as serializable here without [Serializable], so Instantiate copies
            // its fields, while Unity leaves a user struct lacking that attribute at its default.
            if (t.IsValueType) return true;
            return engine || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
            if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                // Each Material a cloned component refers to becomes a new copy, where Unity's
                // Instantiate keeps the reference to the same material.
                case Material m: return new Material(m);
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            // structs and serializable classes: copy member by member
            var copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
            return copy;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime = Engine.FrameTime;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        internal static float unscaled, levelLoadTime;
        public static float realtimeSinceStartup => unscaled;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        internal static void Reset() { timeScale = 1; time = 0; unscaled = 0; levelLoadTime = 0; deltaTime = Engine.FrameTime; fixedDeltaTime = 0.02f; }
    }

    public static class Debug
    {
        public static Action<string> output = Console.WriteLine;
        public static void Log(object message) => output(message?.ToString());
        public static void LogException(Exception e) => output("Exception: " + e);
    }
}
