// A plain stand-in of the Unity engine, written from its callers here: objects, components,
// transforms and the messages that Unity sends to scripts by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Clones a GameObject into the scene as "NAME(Clone)" and calls Awake on it.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var part in original.components.Where(c => c is not Transform))
                clone.components.Add(part.CopyTo(clone));
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.SetParent(parent);
            clone.SendMessage("Awake");
            return clone;
        }

        /// <summary>Takes the object and its children out of the scene.</summary>
        public static void Destroy(GameObject obj)
        {
            SceneManager.objects.Remove(obj);
            foreach (var child in obj.transform.children.ToArray()) Destroy(child.gameObject);
        }

        public static void DontDestroyOnLoad(GameObject target) => SceneManager.kept.Add(target);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>As in Unity, a new GameObject belongs to the active scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var part = (Component)Activator.CreateInstance(type);
            part.gameObject = this;
            components.Add(part);
            return part;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            SceneManager.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        /// <summary>Calls the named method, private or not, on each script of an active object of the scene.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!SceneManager.objects.Contains(this) || !activeInHierarchy) return;
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>As in Unity, this object's components of that type, then those of its active children.</summary>
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponents<T>()
            .Concat(transform.children.Where(c => c.gameObject.activeInHierarchy).SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    /// <summary>As in Unity, enumerating a transform gives its children.</summary>
    public class Transform : Component, IEnumerable
    {
        private Vector3 worldPosition;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Moving a transform moves its children with it.</summary>
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                foreach (var child in children) child.position += value - worldPosition;
                worldPosition = value;
            }
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string childName) => children.Find(c => c.name == childName);
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
