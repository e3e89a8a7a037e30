// Stand-in for the Unity engine (UnityEngine.Object): plain, draws nothing. Destroyed objects compare equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return other == null ? IsNull(this) : other is Object && this == (Object)other; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0f) EngineHost.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!EngineHost.destroyQueue.Contains(obj)) EngineHost.destroyQueue.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineHost.scene)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    // Instantiate: copies a GameObject tree with its components; references into the tree point to the copies.
    static class Cloner
    {
        static readonly Assembly stubs = typeof(Object).Assembly;

        internal static Object Clone(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (srcRoot == null)
            {
                // A GameObject-free Object gets a memberwise copy here, so its lists, arrays and
                // nested class instances are shared with the original; Unity's Instantiate copies
                // the serialized fields instead.
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root;
            EngineHost.suppress++;
            try
            {
                root = CopyTree(srcRoot, map);
                foreach (KeyValuePair<Object, Object> p in map.ToList())
                    if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map, p.Key.GetType(), 0);
                root.name = srcRoot.name + "(Clone)";
            }
            finally { EngineHost.suppress--; }
            EngineHost.Activated(root);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.active = src.active;
            map[src] = go;
            Transform st = src.transform;
            if (st is RectTransform) go.AddComponent<RectTransform>();
            Transform t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform) { ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta; }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = go.AddComponent(c.GetType());
                if (c is Behaviour) ((Behaviour)nc).enabledField = ((Behaviour)c).enabledField;
                map[c] = nc;
            }
            foreach (Transform child in st.children.ToList())
                CopyTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static bool Ser(Type t) { return t.IsDefined(typeof(SerializableAttribute), false); }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return t.Assembly == stubs || Ser(t);
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return Ser(t) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, Type type, int depth)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serializable(f.FieldType)) continue;
                    if (!(t.Assembly == stubs || f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy; Unity's serializer gives a null list, array or
            // serializable class field a new empty value instead.
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (t.IsArray)
            {
                Array a = (Array)v, na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (v is IList)
            {
                IList l = (IList)v, nl = (IList)Activator.CreateInstance(t);
                foreach (object e in l) nl.Add(CopyValue(e, map, depth));
                return nl;
            }
            // Nested serializable class values are cut off after seven levels and deeper ones
            // become null; Unity's serializer allows ten levels.
            if (depth >= 7) return null;
            object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, n, map, t, depth + 1);
            return n;
        }
    }
}
