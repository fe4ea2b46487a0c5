// Stand-in for the Unity engine (not Unity itself): the object model and the frame, written from
// what src/ and the start call. Engine is the host's side, not Unity API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject with its children and components as a root object at position; fields
        /// that point inside the original's hierarchy point at the clone's matching objects.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone((GameObject)(Object)original, map);
            copy.name = original.name + "(Clone)";
            // The rotation argument is ignored here; Unity also gives the clone that rotation.
            copy.transform.position = position;
            foreach (var pair in map)
            {
                if (pair.Key is MonoBehaviour)
                {
                    foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                    }
                }
            }
            Engine.Roots.Add(copy);
            return (T)(Object)copy;
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.position = source.transform.position;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    map[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, map).transform.Attach(copy.transform);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy[i] = (Object)Remap(copy[i], map);
                }
                return copy;
            }
            return value is Object target && map.TryGetValue(target, out Object mapped) ? mapped : value;
        }

        /// <summary>
        /// Takes a GameObject and its children out of the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity's Destroy takes any Object, components included, and removes it only after the
            // current frame's updates; here anything but a GameObject fails the cast, and removal
            // is immediate.
            Transform transform = ((GameObject)obj).transform;
            if (transform.parent == null)
            {
                Engine.Roots.Remove(transform.gameObject);
            }
            else
            {
                transform.parent.children.Remove(transform);
            }
            transform.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            transform = (Transform)Add(new Transform());
            if (root)
            {
                Engine.Roots.Add(this);
            }
        }

        public bool activeInHierarchy => activeSelf && !transform.destroyed
            && (transform.parent == null ? Engine.Roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity also sends OnEnable or OnDisable to the object's
            // scripts.
            activeSelf = value;
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T item)
                {
                    found.Add(item);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Its own components of type T and those of its active descendants.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found, this);
            return found.ToArray();
        }

        static void Collect<T>(List<T> found, GameObject gameObject)
        {
            found.AddRange(gameObject.GetComponents<T>());
            foreach (Transform child in gameObject.transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    Collect(found, child.gameObject);
                }
            }
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject gameObject in Engine.All())
            {
                // A tag that is not defined gives null in this stub, unlike Unity, which throws.
                if (gameObject.tag == tag && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal bool destroyed;
        Transform parentTransform;
        Vector3 worldPosition;

        /// <summary>
        /// The world position; moving an object moves its children with it.
        /// </summary>
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 shift = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position = child.position + shift;
                }
            }
        }

        /// <summary>
        /// Setting the parent keeps the world position, as the engine does.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform == null)
                {
                    Engine.Roots.Remove(gameObject);
                }
                else
                {
                    parentTransform.children.Remove(this);
                }
                // A null parent throws here, while Unity accepts null and makes the object a root.
                Attach(value);
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform = newParent;
            newParent.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    /// <summary>
    /// The host's side of the stand-in: the scene's root objects and the frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();

        public static IEnumerable<GameObject> All()
        {
            var stack = new Stack<GameObject>();
            for (int i = Roots.Count - 1; i >= 0; i--)
            {
                stack.Push(Roots[i]);
            }
            while (stack.Count > 0)
            {
                GameObject gameObject = stack.Pop();
                yield return gameObject;
                for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                {
                    stack.Push(gameObject.transform.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// One frame: Start on each behaviour of an active object that has not started, then
        /// Update on each started one, then the click of this frame is over.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            // Only Start and Update are sent; Unity also sends Awake, OnEnable, LateUpdate and
            // other messages.
            Time.deltaTime = deltaTime;
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in All())
            {
                if (gameObject.activeInHierarchy)
                {
                    behaviours.AddRange(gameObject.GetComponents<MonoBehaviour>());
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            Input.mouseDown = false;
        }

        /// <summary>
        /// Calls a script's message by name; an exception is logged and the frame goes on, as in
        /// the engine.
        /// </summary>
        public static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
            try
            {
                info?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        /// <summary>
        /// A left click at a screen point, seen by Input during the next frame.
        /// </summary>
        public static void Click(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.mouseDown = true;
        }
    }
}
