// Engine stand-in (Unity): Coroutine and the yield instructions (WaitForSeconds, WaitForSecondsRealtime, CustomYieldInstruction).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float seconds;
        float until = -1;
        public WaitForSecondsRealtime(float time) { seconds = time; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + seconds;
                if (Time.realtimeSinceStartup < until) return true;
                until = -1;
                return false;
            }
        }
    }

    // Asked once a frame whether it still waits (WWW is one)
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    // A running coroutine: a stack of IEnumerators (nested ones on top) and what the top one waits for
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Add(routine);
        }

        internal bool Ready
        {
            get
            {
                if (frame >= Time.frameCount) return false;
                if (wait is WaitForSeconds) return Time.time >= until;
                Coroutine c = wait as Coroutine;
                // Any yielded value other than WaitForSeconds or a Coroutine, such as
                // WaitForFixedUpdate or WaitForEndOfFrame, resumes on the next frame after Update
                // in this stub, whereas Unity resumes those after the fixed step or at the end of
                // the frame.
                return c == null || c.done;
            }
        }

        // Runs to the next yield; a yielded IEnumerator runs nested at once, as Unity does
        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                IEnumerator top = stack[stack.Count - 1];
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { done = true; Debug.LogException(e); return; }
                if (!more) { stack.RemoveAt(stack.Count - 1); continue; }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { stack.Add(nested); continue; }
                wait = y;
                frame = Time.frameCount;
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null) until = Time.time + ws.seconds;
                return;
            }
        }
    }
}
