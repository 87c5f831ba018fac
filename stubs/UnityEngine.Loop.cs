// Stand-in for Unity's player loop, Time, Input, coroutines and SceneManager. One Engine.RunFrame
// call is one frame: a pending scene load, Start, Update, coroutines, then the frame's destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>Runs one frame of deltaTime seconds; a tap is Space, mouse button 0 and one touch, for this frame only.</summary>
        public static void RunFrame(float deltaTime, bool tap) {
            if (SceneManager.pending is int index) {
                SceneManager.pending = null;
                foreach (var gameObject in GameObject.scene) gameObject.destroyed = true;
                GameObject.scene.Clear();
                waiting.Clear();
                SceneManager.builds[index]();
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.tap = tap;
            foreach (var behaviour in Running().Where(b => !b.started)) {
                if (!Runs(behaviour)) continue;
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in Running().Where(b => b.started)) {
                if (Runs(behaviour)) behaviour.Call("Update");
            }
            foreach (var wait in waiting.Where(w => w.at <= Time.time).ToList()) {
                waiting.Remove(wait);
                if (!wait.owner.gameObject.destroyed) Resume(wait.owner, wait.routine);
            }
            foreach (var gameObject in destroyed) {
                gameObject.destroyed = true;
                GameObject.scene.Remove(gameObject);
            }
            destroyed.Clear();
            Input.tap = false;
        }

        static List<MonoBehaviour> Running() => GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(Runs).ToList();

        static bool Runs(MonoBehaviour behaviour) => behaviour.enabled && !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;

        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            bool more = false;
            Guard(() => more = routine.MoveNext());
            if (more) waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Guard(Action call) {
            try {
                call();
            } catch (Exception e) {
                if (e is TargetInvocationException) e = e.InnerException;
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static class Time {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { Space }

    public static class Input {
        internal static bool tap;
        public static bool GetKeyDown(KeyCode key) => tap;
        public static bool GetMouseButtonDown(int button) => tap && button == 0;
        public static int touchCount => tap ? 1 : 0;
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        internal static readonly Dictionary<int, Action> builds = new Dictionary<int, Action>();
        internal static int? pending;

        /// <summary>What the host builds for a build index, as a scene file would.</summary>
        public static void Register(int buildIndex, Action build) => builds[buildIndex] = build;

        /// <summary>Drops the scene's objects and builds the scene again at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}
