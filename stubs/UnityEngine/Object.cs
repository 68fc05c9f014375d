// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A live copy of a game object, or of a component's game object, returning the copy's
        /// component of that type.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copy = new GameObject(original as GameObject ?? ((Component)(Object)original).gameObject);
            return original is GameObject ? copy as T : copy.components.Find(c => c.GetType() == original.GetType()) as T;
        }

        /// <summary>
        /// The object is gone at the end of the frame and gets no more messages.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.live.Add(this);
        }

        internal GameObject(GameObject original)
        {
            name = original.name + "(Clone)";
            tag = original.tag;
            activeSelf = original.activeSelf;
            foreach (var c in original.components) Attach(c.Copy());
            Engine.live.Add(this);
        }

        public static GameObject Find(string name) => Engine.live.Find(o => o.name == name && o.activeSelf);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the method of that name on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList()) Engine.Call(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Transform parent;

        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
    }

    public class MonoBehaviour : Component
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
