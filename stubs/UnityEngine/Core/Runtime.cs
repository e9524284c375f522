// Stand-in for Unity's player loop (internal): the scene's root list, the MonoBehaviour messages
// (Awake / OnEnable when added or activated, Start before the first Update, Update, LateUpdate,
// OnDisable, OnDestroy) in [DefaultExecutionOrder] order, coroutines, Invoke, Destroy at the end
// of the frame, scene loads and Application.Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static int nextId;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool buildingTemplate;
        internal static bool inEndOfFrame;
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static AsyncOperation pendingSceneOp;
        internal static Action beforeUpdate;
        private static List<MonoBehaviour> deferred;
        private static bool sorted;

        // Scene objects in hierarchy order (roots in order, each tree depth first).
        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (Transform root in roots.ToArray())
                foreach (Transform t in Tree(root))
                    yield return t.gameObject;
        }

        internal static List<Transform> Tree(Transform t)
        {
            List<Transform> list = new List<Transform>();
            AddTree(t, list);
            return list;
        }

        private static void AddTree(Transform t, List<Transform> list)
        {
            list.Add(t);
            foreach (Transform child in t.children)
                AddTree(child, list);
        }

        // "a/b/c" from a scene root; a leading '/' is allowed.
        internal static Transform FindPath(string path)
        {
            string trimmed = path.TrimStart('/');
            int slash = trimmed.IndexOf('/');
            string first = slash < 0 ? trimmed : trimmed.Substring(0, slash);
            foreach (Transform root in roots)
            {
                if (root.name != first)
                    continue;
                Transform t = slash < 0 ? root : root.Find(trimmed.Substring(slash + 1));
                if (t != null)
                    return t;
            }
            return null;
        }

        private static readonly Dictionary<Type, int> orders = new Dictionary<Type, int>();

        internal static int Order(Type type)
        {
            int order;
            if (!orders.TryGetValue(type, out order))
            {
                object[] attrs = type.GetCustomAttributes(typeof(DefaultExecutionOrder), false);
                orders[type] = order = attrs.Length > 0 ? ((DefaultExecutionOrder)attrs[0]).order : 0;
            }
            return order;
        }

        private static List<MonoBehaviour> Sorted(IEnumerable<MonoBehaviour> list)
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>(list);
            // When two scripts share an execution order, creation order decides (the id each
            // Object gets in sequence). Unity leaves the order of scripts with the same execution
            // order undefined.
            result.Sort((a, b) => Order(a.GetType()) != Order(b.GetType()) ? Order(a.GetType()).CompareTo(Order(b.GetType())) : a.id.CompareTo(b.id));
            return result;
        }

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null || c.gameObject.template)
                return;
            behaviours.Add(mb);
            sorted = false;
            Activate(mb);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy)
                return;
            if (deferred != null)
            {
                if (!deferred.Contains(mb))
                    deferred.Add(mb);
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake", null);
            }
            if (mb.m_Enabled && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Messages.Call(mb, "OnEnable", null);
                if (!mb.started && !startQueue.Contains(mb))
                    startQueue.Add(mb);
            }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.enableSent)
                return;
            mb.enableSent = false;
            Messages.Call(mb, "OnDisable", null);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Transform t in Tree(go.transform))
            {
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null)
                        continue;
                    if (nowActive)
                        Activate(mb);
                    else
                    {
                        Deactivate(mb);
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        // Runs the builder of a scene; Awake / OnEnable of what it made follow in execution order.
        internal static void Build(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                // Unity loads scenes listed in the build settings. Here a scene is an action
                // registered under its name in scenes, and an unknown name only logs this error,
                // which is worded differently from Unity's.
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            activeScene = name;
            Time.timeSinceLevelLoadD = 0;
            deferred = new List<MonoBehaviour>();
            try
            {
                build();
            }
            finally
            {
                List<MonoBehaviour> made = Sorted(deferred);
                deferred = null;
                foreach (MonoBehaviour mb in made)
                    Activate(mb);
            }
        }

        internal static void LoadScene(string name)
        {
            foreach (Transform root in roots.ToArray())
                if (!root.gameObject.dontDestroy)
                    DestroyNow(root.gameObject);
            Build(name);
        }

        internal static void Frame()
        {
            if (pendingScene != null)
            {
                string name = pendingScene;
                AsyncOperation op = pendingSceneOp;
                pendingScene = null;
                pendingSceneOp = null;
                LoadScene(name);
                if (op != null)
                    op.Finish();
            }
            while (startQueue.Count > 0)
            {
                List<MonoBehaviour> starting = Sorted(startQueue);
                startQueue.Clear();
                foreach (MonoBehaviour mb in starting)
                {
                    if (mb.started || mb.destroyed || !mb.enableSent || !mb.isActiveAndEnabled)
                        continue;
                    mb.started = true;
                    IEnumerator routine = Messages.Call(mb, "Start", null) as IEnumerator;
                    if (routine != null)
                        mb.StartCoroutine(routine);
                }
            }
            if (beforeUpdate != null)
            {
                Action a = beforeUpdate;
                beforeUpdate = null;
                a();
            }
            // Unity's loop also sends FixedUpdate on its own fixed timestep, plus OnGUI and
            // physics and rendering messages. This stub's frame sends only Update and LateUpdate.
            Send("Update");
            foreach (MonoBehaviour mb in behaviours.ToArray())
                RunInvokes(mb);
            RunCoroutines(false);
            Send("LateUpdate");
            AudioTick.Frame(Time.unscaledDeltaTime);
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
            foreach (KeyValuePair<Object, float> d in delayedDestroys.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    delayedDestroys.Remove(d);
                    Object.Destroy(d.Key);
                }
            }
            // Unity carries out Destroy after the Update loop and before rendering, so before
            // WaitForEndOfFrame coroutines resume. Here the queue is flushed only after them, so
            // an object destroyed earlier in the frame still compares non-null inside an
            // end-of-frame coroutine.
            FlushDestroys();
            if (Application.quitRequested)
                Quit();
        }

        private static void Send(string message)
        {
            if (!sorted)
            {
                List<MonoBehaviour> list = Sorted(behaviours);
                behaviours.Clear();
                behaviours.AddRange(list);
                sorted = true;
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.enableSent && !mb.destroyed && mb.isActiveAndEnabled)
                    Messages.Call(mb, message, null);
        }

        private static void RunInvokes(MonoBehaviour mb)
        {
            foreach (Invocation i in mb.invokes.ToArray())
            {
                if (mb.destroyed || i.time > Time.time || !mb.invokes.Contains(i))
                    continue;
                if (i.repeatRate > 0f)
                    i.time += i.repeatRate;
                else
                    mb.invokes.Remove(i);
                Messages.Call(mb, i.methodName, null);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.Ready(endOfFrame))
                    co.Resume();
            coroutines.RemoveAll(co => co.done);
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if ((object)comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + comp.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                    return;
                }
                Drop(comp);
                comp.gameObject.components.Remove(comp);
                return;
            }
            if ((object)go == null)
            {
                obj.destroyed = true;
                return;
            }
            List<Transform> tree = Tree(go.transform);
            foreach (Transform t in tree)
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour)
                        Deactivate((MonoBehaviour)c);
            foreach (Transform t in tree)
                foreach (Component c in t.gameObject.components.ToArray())
                    Drop(c);
            go.transform.Siblings().Remove(go.transform);
            foreach (Transform t in tree)
                t.gameObject.destroyed = true;
        }

        private static void Drop(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                Deactivate(mb);
                if (mb.awoken)
                    Messages.Call(mb, "OnDestroy", null);
                mb.StopAllCoroutines();
                mb.invokes.Clear();
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // Application.Quit: OnApplicationQuit to every behaviour of an active object; unless one of
        // them called Application.CancelQuit, the run ends and every object is destroyed.
        internal static void Quit()
        {
            Application.quitRequested = false;
            Application.quitCancelled = false;
            Application.quitting = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                    Messages.Call(mb, "OnApplicationQuit", null);
            Application.quitting = false;
            Application.quitRequested = false;
            if (Application.quitCancelled)
                return;
            Host.quit = true;
            foreach (Transform root in roots.ToArray())
                DestroyNow(root.gameObject);
        }

        internal static void SendFocus(bool focus)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.isActiveAndEnabled)
                    Messages.Call(mb, "OnApplicationFocus", focus);
        }
    }

    // The MonoBehaviour messages, found by reflection: the most derived instance method of that
    // name (any access) declared above MonoBehaviour, with no parameter, or one when an argument
    // is given.
    internal static class Messages
    {
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int count)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name + count);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == count && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
            cache[key] = found;
            return found;
        }

        internal static object Call(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, arg == null ? 0 : 1);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.Report(e.InnerException);
                return null;
            }
        }
    }
}
