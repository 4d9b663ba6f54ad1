// A plain stand-in for Unity's engine (UnityEngine), not the engine: Component, Behaviour, MonoBehaviour and the messages they get.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, onEnabled;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string tag) => go.CompareTag(tag);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        // Methods of that name whatever their access, the most derived declaration first.
        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (!cache.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name));
                cache[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        // Calls a message: a one-parameter method that accepts the value, else a parameterless one.
        // An IEnumerator result is started as a coroutine; exceptions are logged and the frame goes on.
        internal static void Call(Component c, string name, object value = null, bool hasValue = false)
        {
            MethodInfo method = null;
            foreach (var m in Methods(c.GetType(), name))
            {
                var ps = m.GetParameters();
                if (hasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                { method = m; break; }
                if (ps.Length == 0 && method == null) method = m;
            }
            if (method == null) return;
            try
            {
                var result = method.Invoke(c, method.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.go.live) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if ((!(c is Behaviour b) || b.enabled) && !c.onEnabled && c.go.live && !c.destroyed) { c.onEnabled = true; Call(c, "OnEnable"); }
        }

        internal static void Disable(Component c)
        {
            if (c.onEnabled) { c.onEnabled = false; Call(c, "OnDisable"); }
        }

        static bool Ready(Component c) => !c.destroyed && c.go.live && c.awoken && (!(c is Behaviour b) || b.enabled);

        internal static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var c in components.ToArray())
                    if (!c.started && Ready(c)) { c.started = any = true; Call(c, "Start"); }
            }
        }

        internal static void RunEach(string message)
        {
            foreach (var c in components.ToArray()) if (c.started && Ready(c)) Call(c, message);
        }

        internal void Kill()
        {
            Disable(this);
            if (this is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); }
            if (awoken) Call(this, "OnDestroy");
            go.comps.Remove(this);
            components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value) Wake(this); else Disable(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);
        /// <summary>
        /// A name without a parameterless method throws here; Unity logs an error and starts
        /// nothing.
        /// </summary>
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Methods(GetType(), methodName).First(m => m.GetParameters().Length == 0).Invoke(this, null));
        public void StopCoroutine(Coroutine routine) { if (!(routine is null)) routine.done = true; }
        public void StopAllCoroutines() => Coroutine.all.ForEach(c => c.done |= ReferenceEquals(c.owner, this));

        public void Invoke(string methodName, float time) => Coroutine.invokes.Add((this, methodName, Time.now + time));
        public void CancelInvoke() => Coroutine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));

        public static void print(object message) => Debug.Log(message);
    }
}
