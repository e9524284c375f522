// Stand-in for the copy that Unity's Object.Instantiate makes: the whole tree of the object, with
// references inside the tree pointing at the copies and references outside kept. Of the game's
// scripts only the fields Unity serializes are copied (public or [SerializeField], not readonly
// or [NonSerialized], of a serializable type; lists, arrays and [Serializable] objects cloned);
// the engine's own components (this assembly) have all their fields copied but the [NonSerialized]
// ones, their own helper objects cloned. UnityEvents keep the copy's own (runtime listeners are not
// serialized). Awake / OnEnable follow on the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate copies an asset that is not a GameObject by CopyFields alone. For a GameObject,
    /// Tree first builds every copied object and blank component down the hierarchy. It fills a map
    /// keyed by reference from each original to its copy, and a list of component pairs. Only after
    /// the root is placed does CopyFields run over those pairs, so that Value can send any
    /// reference into the tree to its copy through the map. Runtime.Added is called on the new
    /// components only after every field is copied.
    /// </summary>
    internal static class Clone
    {
        private sealed class ByReference : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
        }

        private static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(new ByReference());
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component)
                source = ((Component)original).gameObject;
            if ((object)source == null)
            {
                Object copy = (Object)New(original.GetType());
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            List<Component> made = new List<Component>(); // original, copy, original, copy...
            GameObject root = Tree(source.transform, null, map, made);
            root.name = source.name + "(Clone)";
            if (parent != null)
                root.transform.SetParent(parent, worldStays && !position.HasValue);
            if (source.transform.parent != null && parent == null && !position.HasValue)
            {
                root.transform.position = source.transform.position;
                root.transform.rotation = source.transform.rotation;
            }
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation.Value;
            }
            for (int i = 0; i < made.Count; i += 2)
                CopyFields(made[i], made[i + 1], map);
            for (int i = 1; i < made.Count; i += 2)
                Runtime.Added(made[i]);
            return (Object)map[original];
        }

        private static GameObject Tree(Transform from, Transform parent, Dictionary<object, object> map, List<Component> made)
        {
            GameObject src = from.gameObject;
            GameObject go = from is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.m_Active = src.m_Active;
            go.tag = src.tag;
            go.layer = src.layer;
            if (parent != null)
                go.transform.SetParent(parent, false);
            go.transform.CopyFrom(from);
            map[src] = go;
            map[from] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                    continue;
                Component copy = (Component)New(c.GetType());
                if (c is Behaviour)
                    ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
                go.Attach(copy);
                map[c] = copy;
                made.Add(c);
                made.Add(copy);
            }
            foreach (Transform child in from.children)
                Tree(child, go.transform, map, made);
            return go;
        }

        private static object New(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return FormatterServices.GetUninitializedObject(type);
            }
        }

        private static bool IsCore(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && !IsCore(t) && !t.IsValueType; t = t.BaseType)
            {
                bool all = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(UnityEventBase).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    if (!f.IsNotSerialized && (all || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))))
                        f.SetValue(to, Value(f.GetValue(from), map));
                }
            }
        }

        // Unity's serializer leaves no serialized field of a script null: strings become "", lists
        // and arrays empty, [Serializable] objects new (to a depth of 10, as Unity).
        internal static void FillSerialized(object o, int depth = 0)
        {
            for (Type t = o.GetType(); t != null && !IsCore(t) && t.Assembly != engine && depth < 10; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(ft) || f.GetValue(o) != null || typeof(Object).IsAssignableFrom(ft) || ft.Assembly == engine)
                        continue;
                    if (ft == typeof(string))
                        f.SetValue(o, "");
                    else if (ft.IsArray)
                        f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (!ft.IsValueType)
                    {
                        object v = New(ft);
                        f.SetValue(o, v);
                        if (!(v is IList))
                            FillSerialized(v, depth + 1);
                    }
                }
        }

        private static bool Serializable(Type t)
        {
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Plain(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Plain(t.GetGenericArguments()[0]);
            return Plain(t);
        }

        private static bool Plain(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == engine)
                return true;
            return t.IsSerializable && !t.IsAbstract && !t.IsArray && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        private static object Value(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate)
                return v;
            object mapped;
            if (map.TryGetValue(v, out mapped))
                return mapped;
            if (v is Object)
                return v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Assembly == engine))
                return v;
            if (t.IsArray)
            {
                Array src = (Array)v;
                Array copy = Array.CreateInstance(t.GetElementType(), src.Length);
                map[v] = copy;
                for (int i = 0; i < src.Length; i++)
                    copy.SetValue(Value(src.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                map[v] = copy;
                foreach (object item in (IList)v)
                    copy.Add(Value(item, map));
                return copy;
            }
            if (t.IsValueType)
            {
                object copy = RuntimeHelpers.GetObjectValue(v);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, Value(f.GetValue(v), map));
                return copy;
            }
            if ((!t.IsSerializable && t.Assembly != engine) || t.Assembly == typeof(object).Assembly)
                return v;
            object clone = New(t);
            // Recording the clone before copying its fields keeps shared or cyclic references
            // shared in the copy. Unity serializes [Serializable] classes inline, so there each
            // field gets its own copy.
            map[v] = clone;
            CopyFields(v, clone, map);
            return clone;
        }
    }
}
