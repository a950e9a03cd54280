/*
 * Stand-in for the Unity engine's runtime services: Random, Screen, Time, Application, Debug and
 * Input. The log is standard error; there is no browser, so OpenURL writes the URL to the log.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random(0);

        public static void InitState(int seed) => _random = new System.Random(seed);

        /// <summary> A whole number from min to max, max excluded. </summary>
        public static int Range(int min, int max) => _random.Next(min, max);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public static class Time
    {
        internal static int Frames;

        /// <summary> Seconds since the start: 0.02 a frame, one fixed step. </summary>
        public static float time => Frames * 0.02f;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath => Environment.CurrentDirectory;

        public static event Action quitting;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum KeyCode
    {
        F1
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> Released = new HashSet<KeyCode>();

        /// <summary> True in the frame after the host released the key. </summary>
        public static bool GetKeyUp(KeyCode key) => Released.Contains(key);

        /// <summary> The host's call: the key goes up before the next frame. </summary>
        public static void ReleaseKey(KeyCode key) => Released.Add(key);
    }
}
