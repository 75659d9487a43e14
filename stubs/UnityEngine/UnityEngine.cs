// Stands in for the Unity engine, which can't run here: only the members that src/ and example/ call,
// doing the engine's part in plain .NET (a scene of live GameObjects; nothing is rendered).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject into the scene as "name(Clone)", active, with a copy of each component
        /// pointing at the clone.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject clone = new GameObject(source.name + "(Clone)");
            clone.transform.position = position;
            foreach (Component component in source.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            return clone;
        }

        /// <summary>
        /// Takes a GameObject out of the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject.scene.Remove((GameObject)obj);
        }
    }

    public struct Vector3
    {
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }

    public class Sprite : Object
    {
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The loaded scene's objects in creation order; a new GameObject joins it.
        /// </summary>
        public static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        /// <summary>
        /// The first active object of that name in the scene, else null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Calls the method of that name, public or not, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Files an asset under a path, as the project's Resources folder holds it; a GameObject filed
        /// here is a prefab and leaves the scene.
        /// </summary>
        public static void Add(string path, Object asset)
        {
            GameObject.scene.Remove(asset as GameObject);
            assets[path] = asset;
        }

        /// <summary>
        /// The asset filed under that path, else null.
        /// </summary>
        public static Object Load(string path)
        {
            assets.TryGetValue(path, out Object asset);
            return asset;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// min &lt;= r &lt; max, and min itself when max &lt;= min.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
