// Stand-in for the Unity engine: objects, game objects and their components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None, DontSave }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static void Destroy(Object obj) => Scene.Destroy(obj);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original, null);
            var transform = copy is Component component ? component.transform : ((GameObject)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent);

        static Object Copy(Object original, Transform parent)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var clone = Clone(source, parent);
            clone.name = source.name + "(Clone)";
            return original is Component ? clone.components[source.components.IndexOf((Component)original)] : clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var clone = (GameObject)source.MemberwiseClone();
            clone.components = new List<Component>();
            foreach (var component in source.components)
            {
                // Components are shallow copies, so a list or array field is shared with the
                // original, unlike Unity's Instantiate, which gives the copy its own serialized
                // values.
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                    behaviour.started = false;
                clone.components.Add(copy);
            }
            clone.transform.parent = parent;
            clone.transform.children = new List<Transform>();
            parent?.children.Add(clone.transform);
            Scene.Add(clone);
            foreach (var child in source.transform.children)
                Clone(child.gameObject, clone.transform);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        internal bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value)
        {
            // A message with no receiver passes silently here, unlike Unity's default, which logs
            // an error.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Scene.Send(behaviour, methodName, value);
        }

        public static GameObject Find(string name) => Scene.objects.FirstOrDefault(o => o.active && o.name == name);

        public static GameObject FindWithTag(string tag) => Scene.objects.FirstOrDefault(o => o.active && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public sealed class ExecuteInEditModeAttribute : System.Attribute { }
}
