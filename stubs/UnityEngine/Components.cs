// Stand-in for Unity's built-in components and assets, as plain as their callers allow: sounds
// print what they play, animations keep what they play, cameras project for real.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public class Texture2D : Object
    {
        internal byte[] data;
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Rect and pivot are ignored here, unlike Unity, which cuts the sprite from the
            // texture by rect and sets its pivot from pivot.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Host.Print("Sound: " + (clip ? clip.name : "(none)") + " at " + volumeScale.ToString(CultureInfo.InvariantCulture));
        }

        public void Play()
        {
            isPlaying = true;
            Host.Print("Sound: " + (clip ? clip.name : "(none)") + " playing");
        }

        public void Stop()
        {
            if (isPlaying)
                Host.Print("Sound: " + (clip ? clip.name : "(none)") + " stopped");
            isPlaying = false;
        }
    }

    public class Animation : Behaviour
    {
        public string playing;
        /// <summary>
        /// Any name plays and true comes back here, unlike Unity, which returns false when the
        /// Animation holds no clip by that name.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Triggers just pile up in this list, unlike Unity, where a trigger stays set only until a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out var v) ? v : 0f; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float z = local.z == 0 ? 1e-5f : local.z;
            return new Vector3(Screen.width / 2f + local.x / z * f, Screen.height / 2f + local.y / z * f, local.z);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class CharacterController : Component { }

    /// <summary>Android's Java bridge: there is no Android device here, and no caller runs it off Android.</summary>
    public class AndroidJavaObject
    {
        public T GetStatic<T>(string fieldName) { throw new PlatformNotSupportedException("No Android runtime"); }
        public T Call<T>(string methodName, params object[] args) { throw new PlatformNotSupportedException("No Android runtime"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
