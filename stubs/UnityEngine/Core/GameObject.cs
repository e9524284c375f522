// Stand-in for Unity's UnityEngine.GameObject: name, tag, layer, active self / in hierarchy,
// components (lookups by type or interface; the InChildren ones skip inactive objects unless
// asked, as Unity does) and the static Find calls, which see only active scene objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_Active = true;
        internal bool template;
        internal bool dontDestroy;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            template = Runtime.buildingTemplate;
            m_Transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(m_Transform);
            if (!template)
                Runtime.roots.Add(m_Transform);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && !template && !destroyed && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Any integer is taken as the layer here, unlike Unity, which logs an error and keeps the
        /// old layer when the value is outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as the tag here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy)
                Runtime.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                    m_Transform.ChangeTo(new RectTransform());
                return m_Transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Clone.FillSerialized(c);
            Attach(c);
            Runtime.Added(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            T[] all = GetComponents<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in components)
                if (c is T)
                    result.Add((T)(object)c);
            return result.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            foreach (Transform t in Runtime.Tree(m_Transform))
                if (includeInactive || t.gameObject.activeInHierarchy)
                    result.AddRange(t.gameObject.GetComponents<T>());
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public static GameObject Find(string name)
        {
            // A path from a root when it starts with '/', else from any object named as its first part.
            if (name.Contains("/"))
            {
                Transform t = Runtime.FindPath(name);
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
                if (name.StartsWith("/"))
                    return null;
                string first = name.Substring(0, name.IndexOf('/'));
                foreach (GameObject go in Runtime.SceneObjects())
                    if (go.name == first && (t = go.transform.Find(name.Substring(first.Length + 1))) != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                return null;
            }
            foreach (GameObject go in Runtime.SceneObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>
        /// An undefined tag just finds nothing in this stub, unlike Unity, which throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in Runtime.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy)
                    result.Add(go);
            return result.ToArray();
        }
    }
}
