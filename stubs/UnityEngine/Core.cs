// Stand-in for the Unity engine (not the engine itself): its object model, with only the members
// the game's scripts call. Objects live in Engine.objects, the loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject, its components and children into the scene at that place.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // In this stub only a GameObject can be copied: a Component argument throws
            // InvalidCastException, unlike Unity, which clones the component's object.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        /// <summary>The object and its children leave the scene after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // In this stub a Component passed here is ignored, unlike Unity, which removes that
            // component.
            if (obj is GameObject go && !go.destroyed)
                Engine.timers.Add(new Engine.Timer { due = Time.time + t, frame = Time.frameCount - 1, action = go.Remove });
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true, destroyed;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Animation animation => GetComponent<Animation>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// Only sets the flag in this stub, so scripts get no OnEnable or OnDisable, unlike Unity,
        /// which sends them.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // Unity calls Awake and OnEnable on a new script at once; this stub sends neither.
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            return component;
        }

        /// <summary>The components of that type on this object and its active children.</summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            if (!activeInHierarchy)
                return new Component[0];
            return components.Where(type.IsInstanceOfType)
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren(type))).ToArray();
        }

        internal void Remove()
        {
            if (destroyed)
                return;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Remove();
            destroyed = true;
            Engine.objects.Remove(this);
            transform.parent = null;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components.Where(c => !(c is Transform)))
                copy.components.Add(component.CopyTo(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public AudioSource audio => gameObject.GetComponent<AudioSource>();
        public Animation animation => gameObject.animation;
        public Camera camera => gameObject.GetComponent<Camera>();
        public ParticleSystem particleSystem => gameObject.particleSystem;

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>Turning a script on or off sends it OnEnable or OnDisable, as the engine does.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (gameObject.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine, this);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.timers.Add(new Engine.Timer { due = Time.time + time, repeat = repeatRate, frame = Time.frameCount, owner = this, method = methodName });

        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // Keeps localPosition here, so the world position moves, unlike Unity's parent setter,
            // which keeps the world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Sums local positions up the chain without parent rotation or scale, unlike Unity, which
        /// rotates and scales each offset by its parents.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => localPosition = localPosition + localRotation * translation;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }
}
