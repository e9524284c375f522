// Stand-in for DOTween's tween types (DG.Tweening.Tween, Tweener, Sequence, DG.Tweening.Core.TweenerCore)
// and for its hidden "[DOTween]" object, whose Update moves every running tween with the stand-in's Time.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }

    /// <summary>
    /// A tween waits for its delay, starts (reading its start value), plays its loops and completes.
    /// Time is counted from its creation, delay included; loops of -1 play forever.
    /// </summary>
    public abstract class Tween
    {
        public TweenCallback onStart;
        public TweenCallback onComplete;

        public object target { get; internal set; }
        public bool active { get; internal set; }

        internal TweenCallback onStepComplete;
        internal Ease easeType;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isIndependentUpdate;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool started;
        internal double elapsed;
        internal Sequence parent;
        internal int completedLoops;

        internal Tween()
        {
            active = true;
        }

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        internal virtual void Startup()
        {
        }

        /// <summary>Shows the tween at a position inside one loop (0 to duration).</summary>
        internal abstract void Render(float position, bool callbacks);

        /// <summary>Puts what a loop changed back to its start, before the next loop plays.</summary>
        internal virtual void Rewind()
        {
        }

        /// <summary>
        /// Moves the tween to time t (a double, so that a second of frames adds up to a full second).
        /// Callbacks inside a Sequence fire only when callbacks is true; a tween's own step and
        /// completion callbacks fire always, unless it is nested.
        /// </summary>
        internal void Goto(double t, bool callbacks)
        {
            elapsed = t;
            if (isComplete || t < delay)
            {
                return;
            }
            bool own = callbacks || parent == null;
            if (!started)
            {
                started = true;
                Startup();
                if (!active)
                {
                    return;
                }
                if (callbacks)
                {
                    Call(onStart);
                }
            }
            double time = t - delay;
            bool done = loops >= 0 && time >= duration * loops;
            int loop = done ? Math.Max(loops - 1, 0) : duration > 0 ? (int)(time / duration) : 0;
            while (completedLoops < loop && active)
            {
                Render(loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? 0 : duration, callbacks);
                completedLoops++;
                if (own)
                {
                    Call(onStepComplete);
                }
                Rewind();
            }
            float position = done ? duration : (float)Math.Min(time - loop * duration, duration);
            Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - position : position, callbacks);
            if (!done || !active)
            {
                return;
            }
            isComplete = true;
            completedLoops = loops;
            if (own)
            {
                Call(onStepComplete);
                Call(onComplete);
            }
        }

        /// <summary>Jumps to the end and fires the completion; infinite and nested tweens are left alone.</summary>
        internal void DoComplete(bool withCallbacks)
        {
            if (!active || isComplete || loops < 0 || parent != null)
            {
                return;
            }
            Goto(FullDuration, withCallbacks);
            active = false;
        }

        internal void Restart()
        {
            isComplete = false;
            completedLoops = 0;
            elapsed = 0;
            if (started && active)
            {
                Rewind();
                Render(0, false);
            }
        }

        /// <summary>An error inside a callback is logged and the tween goes on, as DOTween's safe mode does.</summary>
        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e);
            }
        }
    }

    /// <summary>
    /// A tween of values: at its start, capture reads the start value and returns what applies an
    /// eased progress from 0 to 1. A destroyed target or a failing getter or setter kills it silently.
    /// </summary>
    public class Tweener : Tween
    {
        internal Func<Action<float>> capture;
        private Action<float> apply;

        internal Tweener()
        {
            easeType = Ease.OutQuad;
        }

        internal override void Startup()
        {
            try
            {
                apply = capture();
            }
            catch (Exception)
            {
                active = false;
            }
        }

        internal override void Render(float position, bool callbacks)
        {
            if (target is UnityEngine.Object unityTarget && unityTarget == null)
            {
                active = false;
                return;
            }
            try
            {
                apply(duration > 0 ? EaseManager.Evaluate(easeType, position / duration) : 1);
            }
            catch (Exception)
            {
                active = false;
            }
        }
    }

    /// <summary>
    /// A timeline of tweens and callbacks, each at its own position; a nested tween starts when the
    /// Sequence reaches it and is moved by the Sequence only.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> items = new List<Item>();
        private float lastInsert;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastInsert, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.parent = this;
            t.isPlaying = true;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            items.Add(new Item { time = atPosition, tween = t });
            lastInsert = atPosition;
            duration = Math.Max(duration, atPosition + t.FullDuration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(duration, callback);
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add(new Item { time = atPosition, callback = callback });
            duration = Math.Max(duration, atPosition);
            return this;
        }

        internal override void Render(float position, bool callbacks)
        {
            if (duration > 0)
            {
                position = EaseManager.Evaluate(easeType, position / duration) * duration;
            }
            for (int i = 0; i < items.Count && active; i++)
            {
                Item item = items[i];
                if (position < item.time)
                {
                    continue;
                }
                if (item.tween == null)
                {
                    if (!item.fired)
                    {
                        item.fired = true;
                        if (callbacks)
                        {
                            Call(item.callback);
                        }
                    }
                }
                else if (item.tween.active && !item.tween.isComplete)
                {
                    item.tween.Goto(Math.Min(position - item.time, item.tween.FullDuration), callbacks);
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].fired = false;
                if (items[i].tween != null)
                {
                    items[i].tween.Restart();
                }
            }
        }
    }

    /// <summary>
    /// The hidden object that moves the tweens: each frame every running tween that is not nested
    /// advances by Time.deltaTime (unscaledDeltaTime when it ignores the time scale).
    /// </summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent instance;

        internal static T Add<T>(T t) where T : Tween
        {
            Create();
            tweens.Add(t);
            return t;
        }

        /// <summary>A destroyed object (a new run of the stand-in) takes the old tweens with it.</summary>
        internal static void Create()
        {
            if (instance != null)
            {
                return;
            }
            tweens.Clear();
            GameObject go = new GameObject("[DOTween]");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<DOTweenComponent>();
        }

        /// <summary>Runs op on every tween that is still alive and not nested; returns how many it applied to.</summary>
        internal static int Each(Func<Tween, bool> op)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.parent == null && op(t))
                {
                    count++;
                }
            }
            return count;
        }

        private void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.parent != null || !t.isPlaying)
                {
                    continue;
                }
                t.Goto(t.elapsed + (t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime), true);
                if (t.isComplete)
                {
                    t.active = false;
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A Tweener that keeps its values and plugin options, as the spiral uses it.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T1 startValue;
        public T2 endValue;
        public TPlugOptions plugOptions;

        internal TweenerCore()
        {
        }
    }
}
