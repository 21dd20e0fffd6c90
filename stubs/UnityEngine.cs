// Stand-in for the Unity engine's objects (UnityEngine): Object, GameObject, Component, Transform
// and MonoBehaviour with Unity's lifecycle, only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene; tests false and equals null once destroyed, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return o is not null && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Copies the original's name and tag to a new object at that place.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only the name and tag are copied, with no components or children, unlike Unity,
            // which clones the whole object with its components and children.
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0f)
            {
                Engine.AddTimer(obj, null, t, -1f);
            }
            else
            {
                // With no delay the object goes at once, unlike Unity, which always waits until
                // the current Update loop has ended before destroying it.
                Engine.DestroyNow(obj);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The path from the scene's root, as printed.
        /// </summary>
        public string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            Engine.Print((value ? "shown: " : "hidden: ") + path);
            if (wasActive != activeInHierarchy)
            {
                Changed(value);
            }
        }

        /// <summary>
        /// Sends OnEnable (Awake first, once) or OnDisable down the active part of the hierarchy.
        /// </summary>
        internal void Changed(bool active)
        {
            if (Engine.building)
            {
                return;
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                b.SetOn(active);
            }
            foreach (Transform child in transform.children.Where(c => c.gameObject.activeSelf).ToList())
            {
                child.gameObject.Changed(active);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy)
            {
                (component as MonoBehaviour)?.SetOn(true);
            }
            return component;
        }

        public Component GetComponent(System.Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the named method on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A script without the method is skipped without a word, unlike Unity's default
            // RequireReceiver, which logs an error when no receiver has it.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// World position and rotation; children are found by index, inactive ones too.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        /// <summary>
        /// Position is a plain world value here: moving a parent leaves its children where they
        /// are, unlike Unity, where they move with it.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Moves in the object's own space, Unity's default.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, isOn;

        /// <summary>
        /// Awake once, then OnEnable; or OnDisable, which also stops this script's coroutines.
        /// </summary>
        internal void SetOn(bool on)
        {
            if (on == isOn || destroyed)
            {
                return;
            }
            isOn = on;
            if (on && !awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            Engine.Send(this, on ? "OnEnable" : "OnDisable");
            if (!on)
            {
                Engine.StopRoutines(this);
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Send(this, methodName));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddTimer(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddTimer(this, methodName, time, repeatRate);
        }
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    /// <summary>
    /// Waits this many seconds of scaled time.
    /// </summary>
    public class WaitForSeconds : YieldInstruction
    {
        readonly double until;

        public WaitForSeconds(float seconds)
        {
            until = Engine.now + seconds;
        }

        internal override bool keepWaiting => Engine.now + 1e-4 < until;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        internal override bool keepWaiting => !isDone;
    }
}
