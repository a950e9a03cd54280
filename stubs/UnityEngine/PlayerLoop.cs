/*
 * Stand-in for the Unity engine's frame loop. Step() runs one frame: Start once for each new
 * MonoBehaviour on an active object, in the order they were added, then FixedUpdate, then Update,
 * then the coroutines whose WaitForSeconds has run out; then it clears released keys and advances
 * Time.time by one fixed step of 0.02 s. A script's exception is logged and the loop goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();

        public static void Step()
        {
            Each(b => !b.Started, b =>
            {
                b.Started = true;
                Call(b, "Start");
            });
            Each(b => b.Started, b => Call(b, "FixedUpdate"));
            Each(b => b.Started, b => Call(b, "Update"));
            foreach (var coroutine in Coroutines.ToArray())
                if (coroutine.ResumeAt <= Time.time)
                    Resume(coroutine);
            Input.Released.Clear();
            Time.Frames++;
        }

        /// <summary> Empties the scene and sets time and input back. </summary>
        public static void Reset()
        {
            GameObject.Scene.Clear();
            Behaviours.Clear();
            Coroutines.Clear();
            Input.Released.Clear();
            Time.Frames = 0;
        }

        internal static Coroutine Run(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            Coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        private static void Each(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> action)
        {
            for (var i = 0; i < Behaviours.Count; i++)
            {
                var behaviour = Behaviours[i];
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && which(behaviour))
                    action(behaviour);
            }
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            var info = behaviour.GetType().GetMethod(method,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                info?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        private static void Resume(Coroutine coroutine)
        {
            try
            {
                if (coroutine.Routine.MoveNext())
                {
                    coroutine.ResumeAt = Time.time + ((WaitForSeconds)coroutine.Routine.Current).Seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }

            Coroutines.Remove(coroutine);
        }
    }
}
