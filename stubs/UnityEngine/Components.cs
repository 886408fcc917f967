// Stand-in for the Unity engine: the built-in components that the scripts use. There is no
// renderer, physics or sound: these hold the values that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera of the active object tagged "MainCamera".
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    /// <summary>
    /// Marks an object that clicks and triggers reach; the host says when colliders meet.
    /// </summary>
    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }
    }

    /// <summary>
    /// Music plays while the source is enabled.
    /// </summary>
    public class AudioSource : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float range { get; set; } = 1;

        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        [NonSerialized]
        Material instance;

        /// <summary>
        /// This renderer's own material.
        /// </summary>
        public Material material => instance ??= new Material();
    }

    public class Material : Object
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// A picture; the art is blank, so a sprite is only its name.
    /// </summary>
    public class Sprite : Object
    {
    }
}
