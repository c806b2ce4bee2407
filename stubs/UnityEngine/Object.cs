// Stand-in for Unity's UnityEngine scene classes (Object, Component, Behaviour, MonoBehaviour,
// GameObject, Transform): only the members the game calls, with the engine's rules its scripts rest on.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        // A destroyed object, or a component made with new and so on no object, compares equal to
        // null and tests false, as in the engine.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed || o is Component c && ReferenceEquals(c.gameObject, null);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// With no delay the object is destroyed at once here, while Unity destroys it only after
        /// the current frame's updates.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
                Engine.Later(t, () => Destroy(obj));
            else if (obj != null)
                obj.Kill();
        }

        internal virtual void Kill() => destroyed = true;

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>Copies the object with its children and components; references inside it point at the copies.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)(Object)original).Copy(copies, null);
            foreach (var component in copies.Values.OfType<MonoBehaviour>())
                foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                    if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var inCopy))
                        field.SetValue(component, inCopy);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.LiveComponents().OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            owner.components.Add(copy);
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public static void print(object message) => Debug.Log(message);

        // How the engine calls Awake, Start, Update, triggers and messages, private or not.
        internal void Call(string method, object value)
        {
            var m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Unity names an object made with no name "New Game Object"; here the name stays empty.
        /// </summary>
        public GameObject(string name = "")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Awake runs at the next Engine.Frame here, whereas Unity calls it inside AddComponent
        /// when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        /// <summary>Calls the method of that name on every script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // When no script has the method, nothing is reported here; Unity's default SendMessage
            // logs an error.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                script.Call(methodName, value);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies, Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.parent = parent;
            foreach (var component in components.Where(c => c != transform))
                copies[component] = component.CopyTo(copy);
            foreach (var child in transform.children.ToList())
                child.gameObject.Copy(copies, copy.transform);
            return copy;
        }

        internal override void Kill()
        {
            base.Kill();
            components.ForEach(c => c.Kill());
            transform.children.ForEach(child => child.gameObject.Kill());
            Engine.objects.Remove(this);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Transform parent
        {
            get => parentTransform;
            // Setting a parent leaves position untouched, and later moves of the parent don't
            // carry the child, whereas Unity keeps the world position and moves children with
            // their parent.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }
}
