// Stand-in for Unity's UnityEngine.Object: names, Unity's == null for destroyed objects,
// Instantiate (see Clone.cs), Destroy at the end of the frame, DontDestroyOnLoad and
// FindObjectOfType(s) over the active objects of the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal readonly int id = ++Runtime.nextId;
        internal bool destroyed;
        internal bool destroyQueued;
        private string m_Name = "";

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return id; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        // As in Unity, a destroyed object, or a component made with new instead of AddComponent,
        // equals null.
        private static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed || (o is Component && ((Component)o).m_GameObject == null);
        }

        public static implicit operator bool(Object exists) { return exists != null; }

        /// <summary>
        /// Unity also has Instantiate(original, Transform parent) and Instantiate(original, parent,
        /// instantiateInWorldSpace). This stub offers only the overloads below, so a parent can be
        /// given only together with a position and rotation.
        /// </summary>
        public static Object Instantiate(Object original) { return Clone.Instantiate(original, null, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Instantiate(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone.Instantiate(original, parent, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null || obj.destroyQueued)
                return;
            if (t > 0f)
            {
                Runtime.delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
                return;
            }
            obj.destroyQueued = true;
            Runtime.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj) { Runtime.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
                go = ((Component)target).gameObject;
            if (go == null)
                return;
            if (go.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else
                go.dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>
        /// Results come in hierarchy order here: roots in list order, each tree depth first, and a
        /// GameObject before its components. FindObjectOfType therefore gives the first match in
        /// that order, whereas Unity promises no order.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in Runtime.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsAssignableFrom(typeof(GameObject)))
                    result.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        result.Add(c);
            }
            return result.ToArray();
        }
    }
}
