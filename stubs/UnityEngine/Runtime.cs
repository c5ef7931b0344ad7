// Stand-in for the Unity engine's time, input, sound, animation, rendering settings, logging and
// application calls. No sound is played and nothing is drawn: each records or prints what it does.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>Records the clip asked for; no clip is played.</summary>
    public class Animation : Behaviour
    {
        public string lastPlayed;

        public bool Play(string animation) { lastPlayed = animation; return true; }
    }

    /// <summary>Records the state asked for; no state is played.</summary>
    public class Animator : Behaviour
    {
        public string lastPlayed;

        public void Play(string stateName) { lastPlayed = stateName; }
    }

    public class Material : Object { }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>Raised by Quit; the host ends its run.</summary>
        public static event Action quitting;

        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void Quit() { quitting?.Invoke(); }
    }
}
