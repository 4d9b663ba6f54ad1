// A plain stand-in for Unity's engine (UnityEngine), not the engine: the base object, with destroying, finding and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Every GameObject and component in creation order (scene, DontDestroyOnLoad and prefabs).
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string objName;

        public string name
        {
            get => this is Component c ? c.gameObject.name : objName;
            set { if (this is Component c) c.gameObject.name = value; else objName = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xn = x is null || x.destroyed, yn = y is null || y.destroyed;
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !(exists is null) && !exists.destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!(obj is null)) doomed.Add((obj, Time.now + t)); }
        public static void DestroyImmediate(Object obj) => Kill(obj);

        internal static void Kill(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            // Destroying a Transform is skipped silently here; Unity refuses it too, but logs an
            // error.
            if (obj is GameObject g) g.Kill();
            else if (obj is Component c) { if (!(c is Transform)) c.Kill(); }
            else obj.destroyed = true;
        }

        internal static void DestroyDue()
        {
            Predicate<(Object obj, double at)> due = d => d.at <= Time.now + 1e-6;
            for (var now = doomed.FindAll(due); now.Count > 0; now = doomed.FindAll(due))
            {
                doomed.RemoveAll(due);
                foreach (var d in now) Kill(d.obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (!(g is null)) g.keep = true;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
        // Objects in the scene on active GameObjects; components whether enabled or not.
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = objects.Where(g => g.live && type.IsInstanceOfType(g)).Cast<Object>()
                .Concat(components.Where(c => c.go.live && type.IsInstanceOfType(c))).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        public static Object Instantiate(Object original) => Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            Clone(original, parent, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, position, rotation);

        // Clones the whole hierarchy like Unity's serializer, then wakes it like any new object.
        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                // Objects outside any GameObject, such as a Material, are copied field by field,
                // so the clone and the original share reference-type state such as a Material's
                // property dictionary; Unity's Instantiate gives an independent copy.
                var copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyHierarchy(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            root.name = source.name + "(Clone)";
            if (!(parent is null)) root.transform.SetParent(parent, false);
            if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
            foreach (var g in map.Values.OfType<GameObject>()) g.prefab = false;
            root.Refresh();
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name, true, s.transform.GetType()) { tag = s.tag, layer = s.layer };
            g.active = s.active;
            g.transform.CopyLocal(s.transform);
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (var c in s.comps.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in s.transform) CopyHierarchy(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        // Serialized fields: public or [SerializeField] ones; the engine's own types keep all their state.
        static void CopyFields(object s, object d, Dictionary<Object, Object> map)
        {
            for (Type t = s.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool builtIn = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || builtIn || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(d, CopyValue(f.GetValue(s), map));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            if (v is Array a)
            {
                var b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
                return b;
            }
            Type t = v?.GetType();
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in list) l.Add(CopyValue(x, map));
                return l;
            }
            if (t != null && !t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
            {
                var n = Activator.CreateInstance(t, true);
                CopyFields(v, n, map);
                return n;
            }
            return v;
        }
    }
}
