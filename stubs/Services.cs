// Stand-in for Unity's services and built-in components (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.AI): only the members the game's scripts call, with
// what a player would see or hear printed.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's services and built-in components with plain in-memory state, printing what
    /// a player would see or hear; deltaTime is always the fixed step times timeScale, where
    /// Unity's follows each frame's real length.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => Engine.Step * timeScale;
    }

    /// <summary>
    /// Kept in memory for the run; survives scene loads.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return prefs.TryGetValue(key, out object value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Random
    {
        internal static System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is exclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A sprite named after the file when Resources/path.png lies beside the program, else null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            bool found = File.Exists(Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png"));
            // Always builds a Sprite, whatever T is, unlike Unity, which loads an asset of the
            // asked type.
            return found ? (T)(Object)new Sprite { name = Path.GetFileName(path) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print("log: " + message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Only prints the address, where Unity opens it in the browser.
            Engine.Print("open url: " + url);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            Engine.Print("sound: " + clip.name + " (volume " + volume + ")");
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            Engine.Print("animation " + gameObject.path + ": " + name + " " + value);
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }
    }

    /// <summary>
    /// Holds the start size; main is a view of the system, so writing through a copy changes it.
    /// </summary>
    public class ParticleSystem : Component
    {
        float size = 1f;

        public MainModule main => new MainModule { system = this };

        public struct MainModule
        {
            internal ParticleSystem system;

            public MinMaxCurve startSize
            {
                get => system.size;
                set => system.size = value.constant;
            }
        }

        public struct MinMaxCurve
        {
            public float constant;

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve { constant = constant };
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class BoxCollider : Component
    {
    }

    public class Camera : Component
    {
        /// <summary>
        /// The camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A load happens at the start of the next frame, replacing the current scene.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return Engine.pendingLoad = new AsyncOperation();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        Sprite shown;
        float fill = 1f;

        public Sprite sprite
        {
            get => shown;
            set
            {
                shown = value;
                Engine.Print("sprite " + gameObject.path + ": " + value?.name);
            }
        }

        public float fillAmount
        {
            get => fill;
            set
            {
                // Not clamped here, unlike Unity, which keeps fillAmount between 0 and 1.
                fill = value;
                Engine.Print("fill " + gameObject.path + ": " + value);
            }
        }
    }

    public class Button : Component
    {
        /// <summary>
        /// False by default here, unlike Unity, where a new Button starts interactable.
        /// </summary>
        public bool interactable;
    }

    public class Text : Component
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Engine.Print("text " + gameObject.path + ": " + value);
            }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its object straight toward the destination at its speed, each frame.
    /// </summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always true in this stub; Unity gives false when the request fails, as for an agent
            // off the NavMesh.
            return true;
        }

        void Update()
        {
            if (destination.HasValue)
            {
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
            }
        }
    }
}
