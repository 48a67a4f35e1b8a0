// Stand-in for the Unity engine: resources read from the build output's Resources folder, sprites
// and their renderer, the animator, sounds, and the UI's text and images.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// A Sprite from path.png, named after its file, or a GameObject from path.prefab; null
        /// where there is no such file. A prefab holds one line an object, indented two spaces a
        /// level below its parent: its name, then a colon and its components' type names.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
            {
                return new Sprite { name = Path.GetFileName(path) } as T;
            }
            if (typeof(T) != typeof(GameObject) || !File.Exists(file + ".prefab"))
            {
                return null;
            }
            List<GameObject> levels = new List<GameObject>();
            foreach (string line in File.ReadAllLines(file + ".prefab"))
            {
                int level = (line.Length - line.TrimStart().Length) / 2;
                string[] parts = line.Trim().Split(':');
                GameObject gameObject = new GameObject(parts[0], false);
                gameObject.transform.parent = level > 0 ? levels[level - 1].transform : null;
                foreach (string type in parts.Length > 1 ? parts[1].Split(',') : new string[0])
                {
                    gameObject.AddComponent(Type.GetType(type.Trim()));
                }
                levels.RemoveRange(level, levels.Count - level);
                levels.Add(gameObject);
            }
            return levels[0] as T;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Animator : Component
    {
        const float framesPerSecond = 12;
        // host: the sprite frames of each state, as the scene's animation clips give them
        public Dictionary<string, Sprite[]> states = new Dictionary<string, Sprite[]>();
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private Sprite[] playing;
        private float playedTime;

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playing = states[stateName];
            playedTime = normalizedTime * playing.Length / framesPerSecond;
        }

        // shows the state's frame for the time played, holding the last one
        internal void Step()
        {
            if (playing != null)
            {
                GetComponent<SpriteRenderer>().sprite = playing[Math.Min((int)(playedTime * framesPerSecond), playing.Length - 1)];
                playedTime += Time.deltaTime;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        // the playback time in seconds
        public float time;
        private bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        internal void Step()
        {
            if (isPlaying)
            {
                time += Time.deltaTime;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public FontStyle fontStyle;
        public Color color;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
