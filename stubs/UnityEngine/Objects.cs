// Stand-in for the game engine's objects and components: only what the game's scripts and their
// host call. Nothing is rendered or animated; components keep what the scripts set.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(GameObject obj) => Engine.Destroy(obj);

        // Clones a prefab's components into a new object of the active scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                // A shallow copy: reference fields keep pointing at the same objects as the
                // prefab's. Unity's Instantiate instead points references within the prefab at the
                // clone's own objects.
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        // A prefab is kept out of the scene: it is only cloned.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeSelf);

        /// <summary>
        /// Only sets the flag, so no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal void Send(string message, object argument)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                script.Call(message, argument);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void Simulate(float deltaTime) { }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        // Objects have no parent here, so local and world rotation are one.
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        // The angles that Quaternion.Euler takes, read back from the rotated axes, each in [0, 360).
        public Vector3 localEulerAngles
        {
            get
            {
                Vector3 right = rotation * new Vector3(1, 0, 0), up = rotation * new Vector3(0, 1, 0);
                return new Vector3(Degrees(System.Math.Asin(-forward.y)), Degrees(System.Math.Atan2(forward.x, forward.z)), Degrees(System.Math.Atan2(right.y, up.y)));
            }
        }

        static float Degrees(double radians) => (float)((radians * Mathf.Rad2Deg + 360) % 360);

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Transform target)
        {
            var direction = target.position - position;
            float flat = (float)System.Math.Sqrt(direction.x * direction.x + direction.z * direction.z);
            rotation = Quaternion.Euler(-Mathf.Rad2Deg * (float)System.Math.Atan2(direction.y, flat), Mathf.Rad2Deg * (float)System.Math.Atan2(direction.x, direction.z), 0);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    // Script methods are private, so they are found by name, as the engine does.
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);

        internal void Call(string method, params object[] arguments)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    // Every collider is a sphere.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider { }

    public class Camera : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        // A force acts for one physics step of 0.02 s.
        public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);
        /// <summary>
        /// No gravity or drag acts here, unlike Unity, where a rigidbody falls under gravity by
        /// default.
        /// </summary>
        internal override void Simulate(float deltaTime) => transform.position += velocity * deltaTime;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var value) ? (float)value : 0;
        public Color GetColor(string name) => values.TryGetValue(name, out var value) ? (Color)value : default;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true from then on, while in Unity it turns false once the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    // Keeps its bools and triggers. No clip plays here, so no named state is ever current.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public struct AnimatorStateInfo
    {
        public bool IsName(string name) => false;
    }
}
