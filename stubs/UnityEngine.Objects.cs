// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform and the built-in components that the scripts use. It draws and plays
// nothing; Engine (UnityEngine.Loop.cs) runs the scripts on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>Copies a prefab's components, with their public field values, to a new scene object.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(original.activeSelf);
            foreach (var component in original.components) {
                var added = component is Transform ? copy.transform : (Component)Activator.CreateInstance(component.GetType());
                // Only public instance fields are copied, unlike Unity, which also copies private
                // serialized fields. The original's child objects are not copied either, as they
                // are in Unity.
                foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                    field.SetValue(added, field.GetValue(component));
                }
                if (added != copy.transform) copy.Add(added, false);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var behaviour in copy.components.OfType<MonoBehaviour>().ToList()) behaviour.Call("Awake");
            return copy;
        }

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj) {
            // Destroying a component does nothing in this stub, unlike Unity, which removes that
            // component.
            if (obj is GameObject gameObject) Engine.destroyed.Add(gameObject);
        }

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() =>
            GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        readonly bool inScene;

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene) {
            this.name = name;
            this.inScene = inScene;
            AddComponent<Transform>();
            if (inScene) scene.Add(this);
        }

        /// <summary>A prefab: kept outside the scene, it never runs and is only copied by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>The active scene object with this name, or null.</summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T(), true);

        internal Component Add(Component component, bool awake) {
            component.gameObject = this;
            if (component is Transform added) {
                if (transform != null) components.Remove(transform);
                transform = added;
            }
            components.Add(component);
            if (awake && inScene && component is MonoBehaviour behaviour) behaviour.Call("Awake");
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>Runs the coroutine to its first yield; Engine resumes it when its wait is over.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public static void print(object message) => Debug.Log(message);

        internal void Call(string method) {
            var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            // A Start declared as IEnumerator only returns its enumerator when invoked here, so
            // its body never runs. Unity runs such a Start as a coroutine.
            if (found != null) Engine.Guard(() => found.Invoke(this, null));
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
    }

    public class RectTransform : Transform {
        public Vector2 anchoredPosition;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
    }

    public class Animator : Behaviour { }

    public class Camera : Behaviour { }

    public class AudioClip : Object {
        public float length;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public void Play() => Console.WriteLine("[sound] " + clip.name);
    }
}
