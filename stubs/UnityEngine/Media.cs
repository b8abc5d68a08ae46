// Stands in for the Unity engine (not Unity): saved preferences, the log, and media that only
// record what they were asked, since nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Kept in memory for the process; a key never set gives "" and 0, as Unity does.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";

        public static void SetString(string key, string value) => values[key] = value;

        public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class WebCamTexture : Texture
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Animation : Behaviour
    {
        public int plays;

        public void Play() => plays++;
    }

    public class AudioSource : Behaviour
    {
        public int plays;

        public void Play() => plays++;
    }
}
