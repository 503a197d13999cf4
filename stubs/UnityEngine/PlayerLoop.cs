// Stand-in for the Unity engine's player loop: the host's own small API to load a scene's objects,
// run frames of a fixed deltaTime and put an object under the pointer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float deltaTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;
        internal static int frame;
        internal static GameObject pointer;

        /// <summary>
        /// Every object of the scene, in the order they were made.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// True while a coroutine of the scene has not ended.
        /// </summary>
        public static bool Busy
        {
            get { return Behaviours().Exists(b => b.coroutines.Count > 0); }
        }

        /// <summary>
        /// Drops the scene, its clock and the scene it asked for.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            time = 0;
            frame = 0;
            SceneManager.loaded = null;
        }

        /// <summary>
        /// Runs the frames that cover that time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-3); i > 0; i--)
            {
                Step();
            }
        }

        /// <summary>
        /// One frame with the object under a pressed pointer.
        /// </summary>
        public static void Tap(GameObject obj)
        {
            pointer = obj;
            Step();
            pointer = null;
        }

        // As Unity: Start before the first Update, Update on enabled behaviours of active objects,
        // then the coroutines.
        static void Step()
        {
            frame++;
            time += deltaTime;
            List<MonoBehaviour> live = Behaviours().FindAll(b => b.enabled && b.gameObject.activeInHierarchy);
            foreach (MonoBehaviour behaviour in live.FindAll(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                {
                    coroutine.Step();
                }
                behaviour.coroutines.RemoveAll(c => c.done);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in objects.ToArray())
            {
                behaviours.AddRange(obj.GetComponents<MonoBehaviour>());
            }
            return behaviours;
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, flags, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    if (info.Invoke(behaviour, null) is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                    return;
                }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    /// <summary>
    /// A started routine: it goes on a frame after it yields null, once its seconds have passed,
    /// or once the coroutine or request it yields has ended.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator routine;
        object waiting;
        double resume;
        int frame;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Step()
        {
            if (done || frame == PlayerLoop.frame || PlayerLoop.time < resume - 1e-6
                || waiting is Coroutine inner && !inner.done
                || waiting is CustomYieldInstruction request && request.keepWaiting)
            {
                return;
            }
            Next();
        }

        internal void Next()
        {
            frame = PlayerLoop.frame;
            done = !routine.MoveNext();
            waiting = done ? null : routine.Current;
            resume = waiting is WaitForSeconds wait ? PlayerLoop.time + wait.seconds : 0;
        }
    }
}
