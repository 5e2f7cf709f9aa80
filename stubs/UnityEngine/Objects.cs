// Stand-in for the game engine (UnityEngine), not the engine itself: scene objects and
// components with only the members that src/ calls. The host's loop is in Engine.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>The first T on an active GameObject of the current scene.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
                if (go.Live && go.GetComponent<T>() is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly int scene = Engine.scene;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>Active itself and under active parents, in the current scene.</summary>
        internal bool Live => scene == Engine.scene && activeSelf
            && (transform.parent == null || transform.parent.gameObject.Live);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.routines.RemoveAll(r => !r.owner.gameObject.Live);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        /// <summary>Calls the named method on each MonoBehaviour of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method the behaviour lacks is passed over silently here, whereas Unity's
            // SendMessage, with its default RequireReceiver option, logs an error when no receiver
            // is found.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour behaviour && Live)
                    Engine.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine(this, routine));
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        /// <summary>A direct child by name.</summary>
        public Transform Find(string name)
        {
            // Only a plain child name works here, whereas Unity's Transform.Find also accepts a
            // path such as "a/b".
            foreach (GameObject go in Engine.objects)
                if (go.transform.parent == this && go.name == name) return go.transform;
            return null;
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class Rigidbody : Component { }

    public class Collider : Component
    {
        /// <summary>The Rigidbody on this object or on a parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
    }

    public struct LayerMask
    {
        public int value;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// This stub only writes the clip's name to the console, whereas Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => System.Console.WriteLine($"[audio] {gameObject.name} plays clip '{clip.name}'");
    }
}
