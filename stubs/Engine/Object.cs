// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the engine's messages sent by name through reflection, Instantiate that
// clones a hierarchy and points references into it at the clone, and deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }

    public class Object
    {
        static int nextId = 1;
        internal bool destroyed;
        internal readonly int id = nextId++;
        public string name { get => NameOf(); set => SetName(value); }
        protected virtual string NameOf() => "";
        protected virtual void SetName(string n) { }

        public int GetInstanceID() => id;
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : (o == null && !this);
        public override int GetHashCode() => id;
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
        public static Object Instantiate(Object original) => Engine.Clone(original);
        public static void Destroy(Object o) { if (o) Engine.QueueDestroy(o); }
        public static void DestroyObject(Object o) => Destroy(o);
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }
        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() returns an empty
        /// array here, unlike Unity, which returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal string objName;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, isPrefab, keepOnLoad;
        /// <summary>
        /// Any string can be set as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] comps)
        {
            objName = name;
            isPrefab = Engine.buildingPrefab;
            Engine.Register(this);
            AddComponentInternal(typeof(Transform));
            foreach (var t in comps) AddComponent(t);
        }
        protected override string NameOf() => objName;
        protected override void SetName(string n) => objName = n;

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was && !now) Engine.Deactivated(this);
            if (!was && now) Engine.Activated(this);
        }

        public bool CompareTag(string t) => tag == t;

        internal Component AddComponentInternal(Type t)
        {
            if (t == typeof(RectTransform) && components.Count > 0 && components[0].GetType() == typeof(Transform))
            {
                var old = (Transform)components[0];
                var rt = (RectTransform)Activator.CreateInstance(t);
                rt.owner = this;
                rt.CopyHierarchyFrom(old);
                components[0] = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(t);
            c.owner = this;
            components.Add(c);
            return c;
        }
        /// <summary>
        /// DisallowMultipleComponent is not checked, so a second copy is added here, while Unity
        /// refuses it.
        /// </summary>
        public Component AddComponent(Type t)
        {
            var c = AddComponentInternal(t);
            if (c is Behaviour b && activeInHierarchy) Engine.ComponentAdded(b);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string typeName) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == typeName);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool inactive, List<T> list)
        {
            if (t.destroyed || (!inactive && !t.gameObject.activeSelf)) return;
            foreach (var c in t.gameObject.components) if (!c.destroyed && c is T x) list.Add(x);
            foreach (var ch in t.children.ToArray()) Collect(ch, inactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        /// <summary>
        /// Only the exact object name matches here, while Unity also accepts a path with slashes
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.objName == name);
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public virtual Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        protected override string NameOf() => owner?.objName;
        protected override void SetName(string n) => owner.objName = n;
        public Component GetComponent(Type t) => owner.GetComponent(t);
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(string typeName) => owner.GetComponent(typeName);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public bool CompareTag(string t) => owner.tag == t;
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool enabledFlag = true;
        internal bool awoken, started, enabledCalled;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (owner != null && owner.activeInHierarchy && !owner.isPrefab) Engine.EnabledChanged(this);
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitingOn;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string method, float delay) => Engine.Invoke(this, method, delay);
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Marks a field set at runtime only, not copied by Instantiate.</summary>
    [AttributeUsage(AttributeTargets.Field)] public class RuntimeOnly : Attribute { }
}
