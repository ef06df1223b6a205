// Stand-in for Unity's rendering, audio and animation components. There is no renderer and no
// sound device here: the values the scripts set (skybox floats, volumes, animator parameters, the
// animation playing) are kept so that they can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        internal Material() { }
        public Material(Material source) { floats = new Dictionary<string, float>(source.floats); }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
    }

    public static class RenderSettings
    {
        /// <summary>Each scene opens with a skybox material of its own.</summary>
        public static Material skybox;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        T Get<T>(string name) { return parameters.TryGetValue(name, out object v) ? (T)v : default(T); }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public int GetInteger(string name) { return Get<int>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
    }

    /// <summary>A clip plays from Play until Stop; there are no clips to run out.</summary>
    public class Animation : Behaviour
    {
        string playing;

        public bool isPlaying { get { return playing != null; } }

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public void Stop(string name)
        {
            if (playing == name) playing = null;
        }
    }
}
