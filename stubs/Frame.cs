// Stand-in for the Unity engine's player loop, for the host: scenes by build index, scene loads,
// Start / Update / mouse messages / coroutines each frame, and destroys and loads at the frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Frame
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static Collider hovered;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static int due = -1;

        // Seconds an asynchronous load takes; 0 finishes it at the end of the frame that asked.
        public static float asyncLoadTime;
        public static IEnumerable<GameObject> Roots => roots;
        public static string SceneName => scenes[Application.loadedLevel].name;

        public static void Add(string name, Action build) { scenes.Add((name, build)); }

        internal static int IndexOf(string name) { return scenes.FindIndex(s => s.name == name); }

        internal static List<GameObject> All() { return roots.SelectMany(Tree).ToList(); }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        static List<MonoBehaviour> Behaviours(GameObject g)
        {
            return (g == null ? All().Where(o => o.activeInHierarchy) : new[] { g }).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static object Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(b, args);
        }

        public static void Load(int index)
        {
            foreach (GameObject g in roots.Where(g => !g.kept).ToList()) Kill(g);
            Application.loadedLevel = index;
            Console.WriteLine("loaded scene " + index + " " + scenes[index].name);
            scenes[index].build();
            foreach (MonoBehaviour b in Behaviours(null)) Send(b, "OnLevelWasLoaded", index);
        }

        static void Kill(GameObject g)
        {
            if (g.transform.parent) g.transform.parent.children.Remove(g.transform); else roots.Remove(g);
            foreach (GameObject o in Tree(g)) o.destroyed = true;
        }

        public static void Run(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            // No Awake or OnEnable is ever sent, unlike Unity, which sends them before Start.
            foreach (MonoBehaviour b in Behaviours(null).Where(b => !b.started))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine && routine.MoveNext()) coroutines.Add((b, routine));
            }
            // Only OnMouseEnter and OnMouseExit come from the pointer here, unlike Unity, which
            // also sends OnMouseDown, OnMouseOver and OnMouseUp.
            Physics.Raycast(new Ray(Input.mousePosition, new Vector3(0, 0, 1)), out RaycastHit hit);
            if (hit.collider != hovered)
            {
                if (hovered) foreach (MonoBehaviour b in Behaviours(hovered.gameObject)) Send(b, "OnMouseExit");
                hovered = hit.collider;
                if (hovered) foreach (MonoBehaviour b in Behaviours(hovered.gameObject)) Send(b, "OnMouseEnter");
            }
            foreach (MonoBehaviour b in Behaviours(null))
                if (b.started && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.owner && c.routine.Current is AsyncOperation op && !op.isDone) continue;
                if (!c.owner || !c.routine.MoveNext()) coroutines.Remove(c);
            }
            foreach (AsyncOperation op in loading.ToList())
            {
                if ((op.timeLeft -= deltaTime) > 1e-4f) continue;
                op.isDone = true;
                loading.Remove(op);
                due = op.level;
            }
            // Only GameObjects are removed here; a Component passed to Destroy stays attached,
            // unlike Unity, which removes that component.
            foreach (Object o in destroying) if (o is GameObject g) Kill(g);
            destroying.Clear();
            Input.mouseDown = false;
            Input.keyDown = KeyCode.None;
            Input.touches = new Touch[0];
            if (due < 0) return;
            int level = due;
            due = -1;
            Load(level);
        }
    }
}
