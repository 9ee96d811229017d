// Stand-in for the Unity engine (not Unity's code): the frame loop that the host program drives,
// coroutines and time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The engine's frame loop, driven by the host: one Step runs one frame (Start, FixedUpdate,
    /// the trigger contacts, then Update and the coroutines).
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> live = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>The root objects of the scene.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            var frame = live.ToArray();
            var running = coroutines.ToArray();
            foreach (var b in frame)
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Object.Invoke(b, "Start");
                }
            }
            foreach (var b in frame) if (b.live) Object.Invoke(b, "FixedUpdate");
            Collider.Triggers();
            foreach (var b in frame) if (b.live) Object.Invoke(b, "Update");
            foreach (var co in running) co.Step();
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        /// <summary>The application going to the background (true) or coming back (false).</summary>
        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
            PlayerPrefs.Save();
        }

        /// <summary>The player closing the game: OnApplicationQuit, then the preferences are written.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        static void Broadcast(string message, object arg)
        {
            foreach (var b in live.ToArray()) Object.Invoke(b, message, arg);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: yield null waits a frame, WaitForSeconds waits game time, an enumerator or coroutine runs to its end first.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float wakeTime;
        object waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Step()
        {
            if (done) return;
            if (!owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            if (Time.time < wakeTime) return;
            if (waitingOn is Coroutine c && !c.done) return;
            if (waitingOn is AsyncOperation op && !op.isDone) return;
            waitingOn = null;
            while (stack.Count > 0)
            {
                bool more;
                try
                {
                    more = stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object cur = stack.Peek().Current;
                if (cur is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (cur is WaitForSeconds w) wakeTime = Time.time + w.seconds;
                else waitingOn = cur;
                return;
            }
            done = true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }
}
