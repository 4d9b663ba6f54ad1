// A plain stand-in for Unity's engine (UnityEngine), not the engine: GameObject, its components and its activation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        // prefab: not in the scene (no lifecycle); keep: DontDestroyOnLoad; live: active in the scene, as last notified.
        internal bool prefab, keep, live, active = true;

        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when the tag is not defined in its
        /// tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer here, while Unity rejects values outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public GameObject(string name) : this(name, false, typeof(Transform)) { }
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
        internal GameObject(string name, bool prefab, Type transformType)
        {
            this.name = name;
            this.prefab = prefab;
            live = !prefab;
            objects.Add(this);
            Attach((Component)Activator.CreateInstance(transformType, true));
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)comps[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool Live => !destroyed && !prefab && active && (transform.parent is null || transform.parent.gameObject.Live);

        public void SetActive(bool value)
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            active = value; Refresh();
        }
        public bool CompareTag(string tag) => this.tag == tag;

        // Sends Awake/OnEnable or OnDisable where being active in the scene changed, down the hierarchy.
        internal void Refresh()
        {
            bool now = Live;
            if (now != live)
            {
                live = now;
                foreach (var c in comps.ToArray())
                {
                    if (live != now) break;
                    if (now) Component.Wake(c);
                    else { Component.Disable(c); if (c is MonoBehaviour m) m.StopAllCoroutines(); }
                }
            }
            foreach (Transform child in transform) child.gameObject.Refresh();
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            components.Add(c);
            if (live) Component.Wake(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && !comps.Any(t.IsInstanceOfType))
                    {
                        if (typeof(Transform).IsAssignableFrom(t)) transform.Replace((Transform)Activator.CreateInstance(t, true));
                        else AddComponent(t);
                    }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        // Self first, then depth first; only active objects unless includeInactive.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }
        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(comps.OfType<T>());
            foreach (Transform child in transform) child.gameObject.Collect(found, includeInactive);
        }

        public void SendMessage(string methodName) => Send(methodName, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);
        void Send(string methodName, object value, bool hasValue)
        {
            if (!live) return;
            foreach (var c in comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) Component.Call(c, methodName, value, hasValue);
        }

        /// <summary>
        /// Only the whole name is matched here, while Unity also reads a name containing '/' as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.live && g.name == name);

        // OnDisable for the whole hierarchy, then OnDestroy, then gone.
        internal void Kill()
        {
            if (destroyed) return;
            var all = GetComponentsInChildren<Component>(true);
            var gos = all.OfType<Transform>().Select(t => t.gameObject).ToArray();
            foreach (var g in gos) g.live = false;
            foreach (var c in all) { Component.Disable(c); if (c is MonoBehaviour m) m.StopAllCoroutines(); }
            // every OnDestroy runs while the object's other components are still there, as in Unity
            foreach (var c in all) if (c.awoken && !(c is Transform)) { c.awoken = false; Component.Call(c, "OnDestroy"); }
            foreach (var c in all) if (!(c is Transform)) c.Kill();
            transform.parent?.children.Remove(transform);
            foreach (var g in gos) { objects.Remove(g); components.Remove(g.transform); g.destroyed = g.transform.destroyed = true; }
        }
    }
}
