// Stand-in for the Unity engine (4.x scripting API): objects, components and loaded assets, only the members the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object p_object)
        {
            return !ReferenceEquals(p_object, null) && !p_object.m_destroyed;
        }

        public static bool operator ==(Object p_a, Object p_b)
        {
            if (!p_a || !p_b)
                return !p_a && !p_b;
            return ReferenceEquals(p_a, p_b);
        }

        public static bool operator !=(Object p_a, Object p_b)
        {
            return !(p_a == p_b);
        }

        public override bool Equals(object p_other)
        {
            return p_other is Object && this == (Object)p_other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Removes a scene object at once and sends OnDestroy to its components; null is ignored.</summary>
        public static void Destroy(Object p_object)
        {
            // Only a GameObject is removed here. A component or asset passed in is ignored,
            // whereas Unity destroys a component by taking it off its object.
            GameObject gameObject = p_object as GameObject;
            if (!gameObject)
                return;
            gameObject.m_destroyed = true;
            Engine.Remove(gameObject);
            foreach (Component component in gameObject.m_components.ToArray())
                Engine.Send(component, "OnDestroy");
        }

        /// <summary>Clones a loaded placeholder prefab into the scene at the given place.</summary>
        public static Object Instantiate(Object p_original, Vector3 p_position, Quaternion p_rotation)
        {
            // The clone is a bare object with only its own Transform. The original's components
            // are not copied and p_rotation is ignored, whereas Unity copies the whole object with
            // its components and sets the rotation.
            GameObject clone = new GameObject(p_original.name + "(Clone)");
            clone.transform.position = p_position;
            return clone;
        }

        /// <summary>There is one scene, so every object already lasts for the whole run.</summary>
        public static void DontDestroyOnLoad(Object p_object)
        {
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();

        public string tag { get; set; }
        public int layer { get; set; }
        public bool active { get; set; }
        public Transform transform { get; private set; }

        public GameObject(string p_name) : this(p_name, true)
        {
        }

        internal GameObject(string p_name, bool p_inScene)
        {
            name = p_name;
            tag = "Untagged";
            active = true;
            transform = AddComponent<Transform>();
            if (p_inScene)
                Engine.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>The new component gets Awake at once and Start before its first Update.</summary>
        public Component AddComponent(Type p_type)
        {
            Component component = (Component)Activator.CreateInstance(p_type);
            component.m_gameObject = this;
            m_components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type p_type)
        {
            return m_components.Find(p_type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in m_components)
                if (component is T)
                    found.Add((T)component);
            return found.ToArray();
        }

        public static GameObject Find(string p_name)
        {
            return Engine.Find(p_name);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
        public Renderer renderer { get { return m_gameObject.renderer; } }
        public Animation animation { get { return m_gameObject.animation; } }

        public Component GetComponent(Type p_type)
        {
            return m_gameObject.GetComponent(p_type);
        }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return m_gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;

        /// <summary>Calls the named method after p_delay seconds of game time, then every p_rate seconds.</summary>
        public void InvokeRepeating(string p_method, float p_delay, float p_rate)
        {
            Engine.AddInvoke(this, p_method, p_delay, p_rate);
        }

        public void CancelInvoke(string p_method)
        {
            Engine.CancelInvoke(this, p_method);
        }

        public static void print(object p_message)
        {
            Debug.Log(p_message);
        }
    }

    /// <summary>Places objects; there is no hierarchy math, so the local position is the position.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public byte[] bytes;

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }
}
