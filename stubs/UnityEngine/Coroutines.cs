// Stand-in for Unity's coroutine types (YieldInstruction, Coroutine, WaitForSeconds...) and their scheduler (plain C# replacement, not Unity).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int yieldFrame;
        internal double resumeTime;
        internal int endOfFrame;
        internal bool done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double until = -1;

        /// <summary>
        /// Private and fixed at construction here, whereas Unity's WaitForSecondsRealtime exposes
        /// waitTime as a public property that can be set to reuse the instruction.
        /// </summary>
        readonly float waitTime;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0)
                {
                    until = Time.realtimeNow + waitTime;
                }
                bool wait = Time.realtimeNow < until;
                if (!wait)
                {
                    until = -1;
                }
                return wait;
            }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        /// <summary>
        /// Finish sets progress to 1 and isDone to true whatever allowSceneActivation holds; in
        /// Unity, a false allowSceneActivation keeps a scene load at progress 0.9 with isDone
        /// false.
        /// </summary>
        internal void Finish()
        {
            progress = 1f;
            isDone = true;
        }
    }

    // Runs coroutines and Invoke calls at their place in the host's frame.
    internal static class Scheduler
    {
        class Invocation
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal double time;
        }

        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();

        internal static void Reset()
        {
            routines.Clear();
            invokes.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.IsAlive || !owner.gameObject.live || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine up to its next wait; a yielded IEnumerator runs nested.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    co.done = true;
                    Debug.LogException(e);
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    co.resumeTime = Time.now + w.seconds;
                }
                co.endOfFrame = UnityHost.inStep && !UnityHost.atEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.yieldFrame)
            {
                return false;
            }
            switch (co.waitFor)
            {
                case WaitForSeconds _: return Time.now >= co.resumeTime;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // One pass over the coroutines (and the Invoke calls), or over those waiting for the end of the frame.
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (!co.owner.IsAlive)
                {
                    co.done = true;
                    continue;
                }
                bool eof = co.waitFor is WaitForEndOfFrame;
                if (endOfFrame ? eof && co.endOfFrame <= Time.frameCount : !eof && Ready(co))
                {
                    Advance(co);
                }
            }
            routines.RemoveAll(c => c.done);
            if (endOfFrame)
            {
                return;
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (!i.owner.IsAlive)
                {
                    invokes.Remove(i);
                }
                else if (Time.now >= i.time && invokes.Contains(i))
                {
                    invokes.Remove(i);
                    if (!Messages.Send(i.owner, i.methodName, null))
                    {
                        Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
                    }
                }
            }
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in routines)
            {
                if (co.owner == owner && match(co))
                {
                    co.done = true;
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            Stop(owner, c => true);
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(new Invocation { owner = owner, methodName = methodName, time = Time.now + delay });
        }
    }
}
