// Stand-in for the Unity engine, which is not on this machine: time, input that the start sets,
// the screen, saved values kept for the run, and opening URLs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Frame time, set by Engine.RunFrame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    /// <summary>
    /// Mouse and axes; the start sets what a finger or the arrow keys give.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;

        /// <summary>Whether mouse button 0 is held.</summary>
        public static bool mouseHeld;

        internal static bool heldLastFrame;

        /// <summary>"Horizontal" and "Vertical", from -1 to 1.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetMouseButtonDown(int button) => GetMouseButton(button) && !heldLastFrame;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    /// <summary>
    /// A portrait phone screen, in pixels.
    /// </summary>
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;
    }

    /// <summary>
    /// Saved values, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) ? (float)v : defaultValue;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void SetFloat(string key, float value) => values[key] = value;

        public static void SetString(string key, string value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    /// <summary>
    /// The running application.
    /// </summary>
    public static class Application
    {
        /// <summary>There is no browser here: the URL is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
    }
}
