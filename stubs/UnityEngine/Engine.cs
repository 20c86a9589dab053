// Stand-in for the Unity engine's player loop: the scene, and the frames that the example and the tests run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Every object made is in the scene; Frame runs one frame of it as the engine does.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        private static readonly List<(float due, GameObject target, Action action)> events = new List<(float, GameObject, Action)>();
        private static float time;
        private static float physicsTime;

        /// <summary>Awake and Start for new scripts, FixedUpdate and physics for each step, Update, due animation events, then the destroyed leave.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            List<MonoBehaviour> fresh = Scripts().Where(b => !b.started).ToList();
            // Awake runs at the start of the next Frame here, unlike Unity, which calls it during
            // AddComponent on an active object.
            foreach (MonoBehaviour b in fresh.Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in fresh.Where(b => b.enabled))
            {
                b.started = true;
                Call(b, "Start");
            }
            for (physicsTime += dt; physicsTime >= Time.fixedDeltaTime - 0.0001f; physicsTime -= Time.fixedDeltaTime)
            {
                Run("FixedUpdate");
                foreach (Rigidbody2D body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
                {
                    body.Step();
                }
            }
            Run("Update");
            time += dt;
            foreach (var e in events.Where(e => e.due <= time + 0.0001f).ToList())
            {
                events.Remove(e);
                if (objects.Contains(e.target))
                {
                    e.action();
                }
            }
            foreach (Object o in destroyed)
            {
                Remove(o);
            }
            destroyed.Clear();
        }

        /// <summary>Empties the scene.</summary>
        public static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            events.Clear();
            time = 0;
            physicsTime = 0;
        }

        internal static void Schedule(float delay, GameObject target, Action action)
        {
            events.Add((time + delay, target, action));
        }

        internal static void Call(MonoBehaviour b, string method)
        {
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Run(string method)
        {
            foreach (MonoBehaviour b in Scripts().Where(b => b.started && b.enabled))
            {
                Call(b, method);
            }
        }

        private static void Remove(Object o)
        {
            if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            else if (o is GameObject g)
            {
                objects.RemoveAll(g.Tree().ToList().Contains);
                g.transform.parent = null;
            }
        }
    }
}
