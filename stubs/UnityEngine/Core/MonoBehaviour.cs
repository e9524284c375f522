// Stand-in for Unity's UnityEngine.MonoBehaviour: its messages (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy, ...) are sent by Runtime.cs; coroutines and Invoke are kept
// here per behaviour and run by the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enableSent;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<Invocation> invokes = new List<Invocation>();

        /// <summary>
        /// Unity also has StartCoroutine(string methodName). This stub has no such overload, so Run
        /// always gets a null name here.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Run(routine, null); }

        private Coroutine Run(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine, methodName);
            coroutines.Add(co);
            Runtime.coroutines.Add(co);
            co.Resume();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.root == routine)
                    co.Stop();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.methodName == methodName)
                    co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                co.Stop();
        }

        /// <summary>
        /// Unity also has CancelInvoke and IsInvoking; this stub offers neither.
        /// </summary>
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Invocation { methodName = methodName, time = Time.time + time, repeatRate = repeatRate });
        }
    }

    internal sealed class Invocation
    {
        internal string methodName;
        internal float time;
        internal float repeatRate;
    }
}
