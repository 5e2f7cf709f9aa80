// Stand-in for the game engine (UnityEngine), not the engine itself: input, time, logging,
// saved settings, audio snapshots and scenes, with only the members that src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { E, JoystickButton2 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    /// <summary>Kept for the whole run, across scenes.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) => Console.WriteLine($"[audio] transition to snapshot '{name}' over {timeToReach} s");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Drops every object of the current scene; the host builds the next one.</summary>
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine($"[scene] loading '{sceneName}'");
            active = sceneName;
            Engine.scene++;
            Engine.objects.Clear();
            Engine.routines.Clear();
        }
    }
}

namespace UnityEngine.UI { }
