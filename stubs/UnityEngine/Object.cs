// Stand-in for the Unity engine: objects, game objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The base of everything a scene holds.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies a game object with its children and components to the given place; the copy wakes
        /// at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Host.Copy(original as GameObject);
            copy.name = copy.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Wake(copy);
            return copy as T;
        }

        /// <summary>
        /// Removes a game object and its children from the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.Destroy(obj as GameObject);
        }

        /// <summary>
        /// Every component of the type on an active object of the scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<T>()).ToArray();
        }
    }

    /// <summary>
    /// An object of the scene: a name, a tag, a transform and components.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool Active = true;
        internal bool InScene = true;
        internal bool Destroyed;

        public string tag { get; set; } = "Untagged";

        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            Host.Objects.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public bool activeSelf => Active;

        public bool activeInHierarchy => Active && !Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            Active = value;
            Host.Wake(this);
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            Host.Wake(this);
            return component;
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the named method on every script of this object that has it, disabled ones too.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
            {
                foreach (Component component in Components.ToArray())
                {
                    Host.Call(component, methodName, value);
                }
            }
        }

        /// <summary>
        /// The active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.Children.ToArray().SelectMany(c => c.gameObject.Tree()));
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// The base of the game's scripts: the host calls their messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool Awoken;
        [NonSerialized]
        internal bool Started;

        /// <summary>
        /// Calls the named method after the given seconds of game time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Host.Invoke(this, methodName, time);
        }

        /// <summary>
        /// Drops this script's pending calls of the named method.
        /// </summary>
        public void CancelInvoke(string methodName)
        {
            Host.CancelInvoke(this, methodName);
        }

        /// <summary>
        /// Runs the routine up to its first yield now, and on from each WaitForSeconds when it is due.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Waits the given seconds of game time in a coroutine.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
