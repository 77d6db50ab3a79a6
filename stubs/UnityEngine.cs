// Stand-in for the Unity engine: the plain objects, components and statics that the menu scripts
// call, and what the example needs to build a scene and run its frames. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // A new root object with fresh components of the original's types, so a clone's Button
        // has its own listeners.
        public static Object Instantiate(Object original)
        {
            // Unlike Unity, this copies no children and no field values, runs no Awake on the
            // clone, and accepts GameObjects only.
            GameObject source = (GameObject)original;
            GameObject clone = new GameObject(source.name + "(Clone)");
            foreach (Component component in source.GetComponents<Component>())
            {
                if (!(component is Transform))
                {
                    clone.AddComponent(component.GetType());
                }
            }
            return clone;
        }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the frame and also accepts a component, this
        /// detaches the GameObject at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).transform.Detach();
        }

        // There is one scene only, and it is never unloaded.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        // The root objects of the scene, in the order they were made; the example walks them.
        public static readonly List<GameObject> sceneRoots = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            sceneRoots.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unity calls OnEnable or OnDisable on the object's scripts here, but this stub only sets
        /// the flag.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T)
                {
                    found.Add((T)component);
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject root in sceneRoots)
            {
                GameObject found = Find(root.transform, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject Find(Transform transform, string name)
        {
            if (!transform.gameObject.activeSelf)
            {
                return null;
            }
            if (transform.gameObject.name == name)
            {
                return transform.gameObject;
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject found = Find(transform.GetChild(i), name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector2 localScale { get; set; } = new Vector2(1, 1);
        public Vector2 localPosition { get; set; }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            Detach();
            this.parent = parent;
            if (parent == null)
            {
                GameObject.sceneRoots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
        }

        // Takes the object out of its parent, or out of the scene's roots.
        internal void Detach()
        {
            if (parent == null)
            {
                GameObject.sceneRoots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
            parent = null;
        }
    }

    // Missing art is a blank placeholder: a sprite is its name only.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float alpha)
        {
            this.alpha = alpha;
        }

        public float GetAlpha()
        {
            return alpha;
        }
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }
    }

    public static class Time
    {
        // Set by the example before each frame.
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // max is excluded, as in the engine's integer Range.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

// Named in the scripts' using lines only.
namespace UnityEngine.EventSystems { }
namespace UnityEngine.SceneManagement { }
