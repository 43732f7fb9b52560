// A stand-in for the Unity engine, not Unity: its objects, components, messages, coroutines and frames,
// written from the calls that the game's scripts make. Engine is for the host alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int? sceneToLoad;

        /// <summary>The host's builder for each scene index.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static IReadOnlyList<GameObject> Objects => objects;
        /// <summary>Set by Application.Quit: the host's run ends.</summary>
        public static bool Quitting;

        /// <summary>Every loaded object goes and the scene's builder runs.</summary>
        public static void LoadScene(int index)
        {
            objects.Clear();
            coroutines.Clear();
            Scenes[index]();
        }

        /// <summary>One frame: Start, Update, the coroutines, then a scene load that was asked for.</summary>
        public static void PlayFrame(float seconds)
        {
            Time.deltaTime = seconds;
            var waiting = coroutines.ToList();
            foreach (var c in Running().Where(c => !c.started))
            {
                c.started = true;
                Send(c, "Start");
            }
            foreach (var c in Running().Where(c => c.started)) Send(c, "Update");
            // Coroutines go on stepping after their object is deactivated, unlike Unity, which
            // stops them then.
            foreach (var c in waiting) c.Step();
            Input.EndFrame();
            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                LoadScene(scene);
            }
        }

        static List<Component> Running() => objects.Where(o => o.activeSelf).SelectMany(o => o.components)
            .Where(c => !(c is Behaviour b) || b.enabled).ToList();

        /// <summary>Calls a message by name, public or private; an exception is logged and the frame goes on.</summary>
        internal static void Send(Component component, string message)
        {
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            // The transform is not added to the component list, so GetComponent<Transform>() gives
            // null here, unlike Unity, where it returns the transform.
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            // Only activation sends messages; deactivating calls no OnDisable, unlike Unity.
            if (value) components.ToList().ForEach(Enable);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            foreach (var field in typeof(T).GetFields().Where(f => f.FieldType.IsGenericType
                && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(component) == null))
                field.SetValue(component, Activator.CreateInstance(field.FieldType));
            components.Add(component);
            if (activeSelf) Enable(component);
            return component;
        }

        static void Enable(Component component)
        {
            if (!component.awake)
            {
                component.awake = true;
                Engine.Send(component, "Awake");
            }
            Engine.Send(component, "OnEnable");
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the message on each component of an active object.</summary>
        public void SendMessage(string message)
        {
            if (activeSelf) components.ToList().ForEach(c => Engine.Send(c, message));
        }
    }

    public class Component : Object
    {
        internal bool awake, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => Below(transform).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

        static IEnumerable<Transform> Below(Transform t) =>
            t.gameObject.activeSelf ? t.children.SelectMany(Below).Prepend(t) : Enumerable.Empty<Transform>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain property, so switching it calls neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            coroutine.Step();
            if (!coroutine.done) Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutine.done = true;
            Engine.coroutines.Remove(coroutine);
        }
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        internal bool done;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        internal void Step()
        {
            if (done) return;
            try
            {
                // The yielded value is never read, so every yield resumes on the next frame,
                // unlike Unity, which waits out a yielded WaitForSeconds.
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
            }
            if (done) Engine.coroutines.Remove(this);
        }
    }
}
