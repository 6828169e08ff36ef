// Stand-in for the Unity engine (not Unity itself): the data components, assets and services that the
// game's scripts use. Sprites and clips are named blank placeholders; what a player would see or hear
// goes to standard output, one line each.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }

    /// <summary>A blank placeholder clip; length is the seconds that it plays for.</summary>
    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        double end;

        public bool isPlaying => Engine.time < end;
        public void Play() => Sound(clip, loop ? double.MaxValue : clip.length);
        public void PlayOneShot(AudioClip oneShot) => Sound(oneShot, oneShot.length);

        /// <summary>Stops every clip that the source plays.</summary>
        public void Stop() => end = 0;

        /// <summary>Clips overlap: the source plays until the last one ends.</summary>
        void Sound(AudioClip c, double length)
        {
            end = Math.Max(end, Engine.time + length);
            if (!mute) Console.WriteLine("sound: " + c.name);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of its size around its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked for.</summary>
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open: " + url);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
