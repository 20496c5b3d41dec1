// Stand-in for the Unity engine's coroutines and yield instructions: Coroutine, WaitForSeconds (scaled
// time), WaitForEndOfFrame and AsyncOperation, with the scheduler that resumes routines from the frame
// loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutines.Wait wait;
        internal int resumeFrame;
        internal double resumeAt;
        internal Coroutine waitingOn;
        internal Coroutine nested;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool done;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    // Everything the stand-in does finishes at once, so an operation is always done.
    public class AsyncOperation : YieldInstruction { }

    internal static class Coroutines
    {
        internal enum Wait { Frame, Seconds, Routine, EndOfFrame }

        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            running.Add(c);
            Advance(c);
            return c;
        }

        // Runs the routine up to its next yield and files it under what it waits for.
        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                object y;
                try
                {
                    if (!c.routine.MoveNext())
                    {
                        Finish(c);
                        return;
                    }
                    y = c.routine.Current;
                }
                catch (Exception e)
                {
                    Host.PrintException(e);
                    Finish(c);
                    return;
                }
                if (c.done) return;
                c.wait = Wait.Frame;
                c.resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w)
                {
                    c.wait = Wait.Seconds;
                    c.resumeAt = Time.timeD + w.seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.wait = Wait.EndOfFrame;
                    if (Runtime.InStep && Runtime.Phase < FramePhase.EndOfFrame) c.resumeFrame = Time.frameCount;
                }
                else if (y is Coroutine || y is IEnumerator)
                {
                    // Waits for another coroutine; a yielded IEnumerator runs nested as one.
                    Coroutine other = y as Coroutine ?? (c.nested = Start(c.owner, (IEnumerator)y));
                    if (other.done) continue;
                    c.wait = Wait.Routine;
                    c.waitingOn = other;
                    other.waiters.Add(c);
                }
                // null, WWW, AsyncOperation and anything else: the next frame.
                return;
            }
        }

        // A finished routine resumes the ones that waited on it at once.
        static void Finish(Coroutine c)
        {
            c.done = true;
            running.Remove(c);
            foreach (Coroutine w in c.waiters.ToArray())
            {
                if (w.done || w.waitingOn != c) continue;
                w.waitingOn = w.nested = null;
                Advance(w);
            }
            c.waiters.Clear();
        }

        // A stopped one lets routines of other behaviours that waited on it go on in the next frame.
        internal static void Stop(Coroutine c)
        {
            if (c.done) return;
            c.done = true;
            running.Remove(c);
            if (c.nested != null) Stop(c.nested);
            foreach (Coroutine w in c.waiters)
            {
                if (w.done || w.waitingOn != c) continue;
                w.waitingOn = null;
                w.wait = Wait.Frame;
                w.resumeFrame = Time.frameCount + 1;
            }
            c.waiters.Clear();
        }

        // All of the behaviour's routines.
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == (object)owner) Stop(c);
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount < c.resumeFrame) return false;
            switch (c.wait)
            {
                case Wait.Frame: return true;
                case Wait.Seconds: return Time.timeD + 1E-6 >= c.resumeAt;
                default: return false;
            }
        }

        // After Update: routines waiting for the next frame or for time.
        internal static void RunFrame()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && Ready(c)) Advance(c);
        }

        internal static void RunEndOfFrame()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.wait == Wait.EndOfFrame && c.resumeFrame <= Time.frameCount) Advance(c);
        }

        internal static void Clear()
        {
            running.ForEach(c => c.done = true);
            running.Clear();
        }
    }
}
