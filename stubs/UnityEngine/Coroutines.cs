// A plain stand-in for Unity's engine (UnityEngine), not the engine: coroutines, their yield instructions and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> all = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string name, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object wait;
        int frame;
        double until;

        Coroutine() { }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            all.Add(c);
            c.Resume();
            return c;
        }

        // Runs the routine up to its next yield and notes what it waits for.
        void Resume()
        {
            try { if (!routine.MoveNext()) { Finish(); return; } }
            catch (Exception e) { Debug.LogException(e); Finish(); return; }
            wait = routine.Current;
            frame = Time.frameCount;
            if (wait is WaitForSeconds w) until = Time.now + w.seconds;
            else if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
        }

        // A coroutine waiting on this one goes on in the same frame, as in Unity.
        void Finish()
        {
            done = true;
            foreach (var c in all.ToArray()) if (c.wait == this && !c.done) c.Resume();
        }

        bool Due(bool endOfFrame) => !done && (wait is WaitForEndOfFrame) == endOfFrame &&
            (endOfFrame || (wait is Coroutine c ? c.done : frame < Time.frameCount && (!(wait is WaitForSeconds) || Time.now + 1e-6 >= until)));

        // The coroutine phase (after Update) or the end-of-frame phase.
        internal static void Tick(bool endOfFrame)
        {
            foreach (var c in all.ToArray()) if (c.Due(endOfFrame)) c.Resume();
            all.RemoveAll(c => c.done);
        }

        internal static void RunInvokes()
        {
            Predicate<(MonoBehaviour owner, string name, double at)> due = i => i.at <= Time.now + 1e-6;
            var now = invokes.FindAll(due);
            invokes.RemoveAll(due);
            foreach (var i in now) if (!i.owner.destroyed) Component.Call(i.owner, i.name);
        }
    }
}
