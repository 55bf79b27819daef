// Stand-in for Unity, which does not run here: time, input, screen, log, physics body, animator, audio
// and the TMPro text and UnityEngine.Events namespaces that the game imports. The host sets the state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { A, D, S, W, Tab }

    /// <summary>The host fills held, pressed (this frame) and clicked (this frame) before a frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        public static readonly bool[] clicked = new bool[2];
        public static Vector3 mousePosition;

        /// <summary>
        /// Any axis name other than "Horizontal" is read as the vertical one in this stub, unlike
        /// Unity, which throws for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axis) =>
            axis == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => clicked[button];

        private static float Axis(KeyCode plus, KeyCode minus) => (held.Contains(plus) ? 1 : 0) - (held.Contains(minus) ? 1 : 0);
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }

    public static class Application
    {
        public static string persistentDataPath = AppContext.BaseDirectory;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// Moves the body at once in this stub, whereas Unity moves it during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 target) => position = target;

        /// <summary>An impulse adds force / mass to the velocity at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (1 / mass);
    }

    public class Collision2D
    {
        public Collision2D(Transform other) => transform = other;
        public Transform transform { get; }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip oneShot) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }
}
