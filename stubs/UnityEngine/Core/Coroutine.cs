// Stand-in for Unity's coroutines: Coroutine, YieldInstruction, CustomYieldInstruction and the
// Wait* instructions. A coroutine runs at once up to its first yield, then resumes from the frame
// loop: after Update (null, WaitForSeconds, a Coroutine, an AsyncOperation, a nested IEnumerator or
// CustomYieldInstruction, checked each frame) or at the end of the frame (WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal bool done;
        private bool finished;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingFor;
        private int readyFrame;
        private float readyTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame { get { return waitingFor is WaitForEndOfFrame; } }

        internal bool Ready(bool endOfFrame)
        {
            if (done || endOfFrame != WaitsForEndOfFrame || Time.frameCount < readyFrame)
                return false;
            if (waitingFor is WaitForSeconds)
                return Time.time >= readyTime;
            if (waitingFor is Coroutine)
                return ((Coroutine)waitingFor).finished;
            if (waitingFor is AsyncOperation)
                return ((AsyncOperation)waitingFor).isDone;
            return true;
        }

        internal void Resume()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Report(e);
                    Stop();
                    return;
                }
                if (done)
                    return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        finished = true;
                        foreach (Coroutine waiting in Runtime.coroutines.ToArray())
                            if (waiting.waitingFor == this && !waiting.done)
                                waiting.Resume();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator && !stack.Contains((IEnumerator)y))
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is Coroutine && ((Coroutine)y).finished)
                    continue;
                waitingFor = y;
                readyFrame = y is WaitForEndOfFrame && !Runtime.inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                if (y is WaitForSeconds)
                    readyTime = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }
}
