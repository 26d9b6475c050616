// Stand-in for the Unity engine: assets (blank art placeholders, text assets, audio), renderers, audio sources,
// the animator driven by a host-given table, the orthographic camera, Resources and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using UnityHost;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always one second here; Unity gives the clip's real duration.
        /// </summary>
        public float length { get { return 1f; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, while Unity's turns false on its own once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public float length;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] internal Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] internal AnimationClip current;
        [NonSerialized] internal float clipTime;

        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

        internal AnimationClip Current
        {
            get
            {
                if (current == null && runtimeAnimatorController is AnimatorTable table) current = table.Clip(table.startClip);
                return current;
            }
        }
        /// <summary>
        /// layerIndex is ignored in this stub; one clip stands for every layer, unlike Unity's
        /// per-layer state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip c = Current;
            return new AnimatorStateInfo { normalizedTime = c == null || c.length <= 0 ? 0 : clipTime / c.length, length = c == null ? 0 : c.length };
        }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return Current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = Current } };
        }

        /// <summary>After the Update pass: switch to the clip the int parameter names, else advance the clip.
        /// A clip marked toEnd goes back to the start clip only once it has run its length; other
        /// changes take it at once, as Unity's Any State transitions.</summary>
        internal void Advance(float dt)
        {
            if (!(runtimeAnimatorController is AnimatorTable table)) return;
            AnimationClip c = Current;
            if (table.parameter != null && table.clips.TryGetValue(GetInteger(table.parameter), out string next) && (c == null || c.name != next)
                && !(c != null && next == table.startClip && table.toEnd.Contains(c.name) && clipTime < c.length))
            {
                current = table.Clip(next);
                clipTime = 0;
                if (table.events.TryGetValue(next, out string[] calls))
                    foreach (string call in calls) Engine.SendMessage(gameObject, call);
                return;
            }
            clipTime += dt;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                // Unity's Camera.main also requires the camera to be enabled; this stub does not
                // check it.
                GameObject go = Engine.FindTagged("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
        /// <summary>
        /// Only position and orthographicSize count here, with no rotation or perspective, unlike
        /// Unity's camera, which applies its full view and projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * Screen.width / Screen.height;
            return new Vector3((p.x - c.x) / halfW * Screen.width / 2f + Screen.width / 2f,
                               (p.y - c.y) / halfH * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * Screen.width / Screen.height;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * halfW,
                               c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * halfH, c.z + s.z);
        }
    }

    public static class Resources
    {
        static string Norm(string path) { return path.Replace('\\', '/'); }
        static string Last(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

        public static Object Load(string path)
        {
            path = Norm(path);
            GameObject prefab = Engine.Prefab(path);
            if (prefab != null) return prefab;
            TextAsset text = LoadText(path);
            if (text != null) return text;
            // A fresh object comes back on each call, whereas Unity returns the same asset for
            // repeated loads of one path.
            if (path.StartsWith("Audio/")) return new AudioClip { name = Last(path) };
            if (path.StartsWith("ResImage/") || path.StartsWith("ResWeapon/")) return new Texture2D(64, 64) { name = Last(path) };
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            path = Norm(path);
            return typeof(T) == typeof(TextAsset) ? LoadText(path) as T : Load(path) as T;
        }

        /// <summary>A sheet of blank sprites, large enough for the indices the game uses.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = Norm(path);
            var list = new List<T>();
            // Any path gives 64 blank sprites here, and any other type an empty array; Unity
            // returns what the path holds.
            if (typeof(T) == typeof(Sprite))
                for (int i = 0; i < 64; i++)
                    list.Add(Sprite.Create(new Texture2D(64, 64) { name = Last(path) + "_" + i }, new Rect(0, 0, 64, 64), Vector2.zero) as T);
            return list.ToArray();
        }

        static TextAsset LoadText(string path)
        {
            string dir = Path.Combine(Engine.ResourcesRoot, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                    return new TextAsset { name = Last(path), text = File.ReadAllText(file) };
            return null;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0f; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestScene(sceneName); }
    }
}
