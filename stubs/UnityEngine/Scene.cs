// Stand-in for the Unity engine, host side: the scene's live objects and the frame loop.
// A frame: Start for new behaviours, FixedUpdate, the physics step, Update, the particle systems' time, then what
// was destroyed goes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Scene
    {
        static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static IReadOnlyList<GameObject> objects => live;

        // A GameObject outside the scene, such as a prefab: only its copies join the scene.
        public static GameObject Template(string name)
        {
            var template = new GameObject(name);
            live.Remove(template);
            return template;
        }

        public static void Clear()
        {
            live.Clear();
            doomed.Clear();
            touching.Clear();
            Input.Reset();
        }

        public static void Step()
        {
            // No Awake or OnEnable is ever sent; Unity calls both before Start.
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate runs exactly once per Step, unlike Unity, which runs it zero or more
            // times per frame to keep a fixed physics rate.
            foreach (var behaviour in Behaviours().Where(b => b.started))
                Send(behaviour, "FixedUpdate");
            foreach (var body in Active().OfType<Rigidbody>().ToList())
                body.Step();
            Collide();
            foreach (var behaviour in Behaviours().Where(b => b.started))
                Send(behaviour, "Update");
            foreach (var system in Active().OfType<ParticleSystem>().ToList())
                system.Step();
            while (doomed.Count > 0)
            {
                var obj = doomed[0];
                doomed.RemoveAt(0);
                Remove(obj);
            }
        }

        internal static void Add(GameObject obj) => live.Add(obj);

        internal static void Destroy(Object obj) => doomed.Add(obj);

        internal static void Send(MonoBehaviour behaviour, string name, object value = null)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        static IEnumerable<Component> Active() => live.Where(o => o.active).SelectMany(o => o.components);

        static List<MonoBehaviour> Behaviours() => Active().OfType<MonoBehaviour>().ToList();

        // Two colliders that come within the sum of their radii, and did not touch the frame before, meet.
        static void Collide()
        {
            var colliders = Active().OfType<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a)))
                        continue;
                    // No Rigidbody is required here, unlike Unity, which sends collision and
                    // trigger messages only when at least one of the pair has one.
                    bool trigger = a.isTrigger || b.isTrigger;
                    a.gameObject.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { collider = b });
                    b.gameObject.SendMessage(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { collider = a });
                }
            touching = now;
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (!(obj is GameObject gameObject))
                return;
            foreach (var child in gameObject.transform.children.ToList())
                Remove(child.gameObject);
            foreach (var component in gameObject.components)
            {
                component.destroyed = true;
                if (component is MonoBehaviour behaviour)
                    Send(behaviour, "OnDestroy");
            }
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            live.Remove(gameObject);
        }
    }
}
