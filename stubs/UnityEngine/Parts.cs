// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, resources, sprites,
// cameras, audio and 2D colliders. What needs a screen or a speaker is reported as a line instead.
// Only the members that the project calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Stays at one sixtieth of a second unless set from inside this assembly, while Unity
        /// measures the time each frame took.
        /// </summary>
        public static float deltaTime { get; internal set; } = 1f / 60f;
    }

    public enum KeyCode
    {
        Escape,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return sKeys.Contains(key);
        }

        // Not Unity: the player holds a key down or lets it go.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                sKeys.Add(key);
            }
            else
            {
                sKeys.Remove(key);
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 pixels here, while Unity reports the size of the real window or
        /// display.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static bool fullScreen { get; set; }
    }

    public enum SystemLanguage
    {
        English,
        Japanese,
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        // The device language follows the process's culture (LANG=ja_JP.UTF-8 gives Japanese).
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
        }

        // Saves go to PERSISTENT_DATA_PATH, else to a folder under the user's local data.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Engine.Report("[url] " + url);
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            // Public properties are written along with public fields here, unlike Unity's
            // JsonUtility, which writes only serializable fields and skips properties.
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    // Reads the project's Resources/ folder: sound files give AudioClips, images give Sprites, and a folder
    // of images stands for a sprite sheet.
    public static class Resources
    {
        private static string sRoot;

        private static string Root
        {
            get
            {
                if (sRoot == null)
                {
                    for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                    {
                        if (Directory.Exists(Path.Combine(dir.FullName, "Resources")))
                        {
                            sRoot = Path.Combine(dir.FullName, "Resources");
                            break;
                        }
                    }
                }
                return sRoot;
            }
        }

        public static Object Load(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir, name + ".*"))
            {
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".wav" || ext == ".ogg" || ext == ".mp3")
                {
                    return new AudioClip(path);
                }
                if (ext == ".png" || ext == ".jpg")
                {
                    return new Sprite(name);
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    if (Load(path + "/" + Path.GetFileNameWithoutExtension(file)) is T t)
                    {
                        list.Add(t);
                    }
                }
            }
            else if (Load(path) is T single)
            {
                list.Add(single);
            }
            return list.ToArray();
        }
    }

    public class Sprite : Object
    {
        // Not Unity: sprites come from Resources or are made by the player as blank placeholders.
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Font : Object
    {
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor { get; set; }
    }

    public class AudioClip : Object
    {
        internal AudioClip(string path)
        {
            // The name is the whole path given to Resources.Load, folders included, while in Unity
            // a clip's name is its file name alone.
            name = path;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// Stays true after Play until Stop is called, unlike Unity, where it turns false once a
        /// clip that does not loop has ended.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Report(string.Format(CultureInfo.InvariantCulture, "[play] {0} volume {1:0.##}{2}", ClipName(clip), volume, loop ? " loop" : ""));
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Engine.Report("[stop] " + ClipName(clip));
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Engine.Report(string.Format(CultureInfo.InvariantCulture, "[sound] {0} volume {1:0.##}", ClipName(oneShot), volume));
        }

        private static string ClipName(AudioClip c)
        {
            return c == null ? "(no clip)" : c.name;
        }
    }

    // Trigger overlap of axis-aligned boxes in world space; every collider acts as a trigger.
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        internal virtual Vector2 Size { get { return Vector2.zero; } }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 s1 = transform.lossyScale, s2 = other.transform.lossyScale;
            Vector3 c1 = transform.position + Vector3.Scale(s1, offset), c2 = other.transform.position + Vector3.Scale(s2, other.offset);
            float w = (Math.Abs(Size.x * s1.x) + Math.Abs(other.Size.x * s2.x)) / 2f;
            float h = (Math.Abs(Size.y * s1.y) + Math.Abs(other.Size.y * s2.y)) / 2f;
            return Math.Abs(c1.x - c2.x) < w && Math.Abs(c1.y - c2.y) < h;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override Vector2 Size { get { return size; } }
    }
}
