// Stand-in for the Unity engine, which is not on this machine: the frame loop and scene loading that
// the start drives, in place of the engine's own player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames: a pending scene load, Start, Update, coroutines and invokes, LateUpdate, then
    /// the destroys of the frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        internal static readonly List<GameObject> toDestroy = new List<GameObject>();

        internal static readonly List<Routine> routines = new List<Routine>();

        internal static bool building;

        static int frameCount;

        public static void RunFrame(float deltaTime)
        {
            SceneManager.LoadPending();
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (Behaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (Behaviour behaviour in Live().Where(b => b.started))
            {
                behaviour.Call("Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routines.Contains(routine) && !routine.Step())
                {
                    routines.Remove(routine);
                }
            }
            foreach (Behaviour behaviour in Live().Where(b => b.started))
            {
                behaviour.Call("LateUpdate");
            }
            toDestroy.ToList().ForEach(DestroyNow);
            toDestroy.Clear();
            Input.heldLastFrame = Input.mouseHeld;
        }

        /// <summary>Enabled, awoken behaviours of active objects in the order they were made,
        /// checked as the loop reaches each one.</summary>
        static IEnumerable<Behaviour> Live() =>
            objects.ToList().SelectMany(g => g.components.OfType<Behaviour>().ToList())
                .Where(b => !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy);

        internal static void Activate(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToList())
            {
                behaviour.Wake();
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Activate(child.gameObject);
            }
        }

        internal static void DestroyNow(GameObject gameObject)
        {
            gameObject.transform.children.ToList().ForEach(c => DestroyNow(c.gameObject));
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }

        internal static void Build(Action build)
        {
            objects.ToList().ForEach(DestroyNow);
            routines.Clear();
            building = true;
            build();
            building = false;
            objects.Where(g => !g.transform.parent).ToList().ForEach(Activate);
        }

        /// <summary>
        /// A coroutine, or an Invoke written as one; it sleeps until a later frame and its wait is over.
        /// </summary>
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool coroutine;
            int frame = -1;
            float wakeTime;

            /// <summary>False once the routine has ended or its owner is gone.</summary>
            public bool Step()
            {
                if (!owner)
                {
                    return false;
                }
                if (frame == frameCount || Time.time < wakeTime || !owner.gameObject.activeInHierarchy)
                {
                    return true;
                }
                frame = frameCount;
                if (!body.MoveNext())
                {
                    return false;
                }
                wakeTime = body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                return true;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes by name, each built in code by the start.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Filled by the start: the code that builds each scene.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        static string pending;

        /// <summary>The current scene is destroyed and the new one built at the next frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending != null)
            {
                Action build = scenes[pending];
                pending = null;
                Engine.Build(build);
            }
        }
    }
}
