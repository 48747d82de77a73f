// A stand-in for the Unity engine, not the engine: objects, components and scripts of the loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        // only active objects of the loaded scene are found
        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.scene.Where(o => o.activeSelf).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }

        // clones the original's object into the scene; public and serialized fields are copied, arrays too
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Unlike Unity, the rotation is ignored, the clone is always active and has no
            // children, and references to the original's own components still point at the
            // original.
            Component source = (Component)(Object)original;
            GameObject clone = new GameObject(source.gameObject.name + "(Clone)");
            foreach (Component component in source.gameObject.components)
            {
                CopyFields(component, component is Transform ? clone.transform : clone.Add(component.GetType()));
            }
            clone.transform.position = position;
            Engine.Awake(clone);
            return (T)(Object)clone.components[source.gameObject.components.IndexOf(source)];
        }

        private static void CopyFields(Component from, Component to)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        object value = field.GetValue(from);
                        field.SetValue(to, value is Array array ? array.Clone() : value);
                    }
                }
            }
        }

        // the object leaves the scene at the end of the frame
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here, since a component fails the cast, where
            // Unity removes just that component; a destroyed object never compares equal to null,
            // as it does in Unity.
            Engine.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.scene.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.Awake(this);
            }
            else
            {
                Engine.StopCoroutines(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Add(typeof(T));
            Engine.Awake(this);
            return component;
        }

        internal Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
