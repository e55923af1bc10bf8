// A plain stand-in for the Unity engine: the scene and the frame loop that runs it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const double Epsilon = 1e-4;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static readonly List<(IEnumerator routine, double due)> coroutines = new List<(IEnumerator, double)>();
        internal static double clock;

        internal static void Clear()
        {
            scene.Clear();
            destroys.Clear();
            coroutines.Clear();
        }

        /// <summary>Runs one frame of dt seconds: Start, physics, Update, coroutines, then due Destroy calls.</summary>
        public static void RunFrame(float dt)
        {
            clock += dt;
            Time.deltaTime = dt;
            Time.time = (float)clock;
            foreach (var script in Scripts().Where(s => s.enabled && !s.started).ToList())
            {
                script.started = true;
                Send(script, "Start");
            }
            Physics.Step();
            foreach (var script in Scripts().Where(s => s.enabled).ToList()) Send(script, "Update");
            foreach (var due in coroutines.Where(c => c.due <= clock + Epsilon).ToList())
            {
                coroutines.Remove(due);
                Resume(due.routine);
            }
            foreach (var due in destroys.Where(d => d.due <= clock + Epsilon).ToList())
            {
                destroys.Remove(due);
                Remove(due.obj);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts() => scene.SelectMany(o => o.components.OfType<MonoBehaviour>());

        /// <summary>Calls the script's method of that name, private ones too, as Unity does.</summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, clock + (routine.Current is WaitForSeconds wait ? wait.seconds : 2 * Epsilon)));
        }

        static void Remove(GameObject obj)
        {
            // A removed object only leaves the scene list; references to it stay non-null, unlike
            // Unity, where a destroyed object compares equal to null.
            scene.Remove(obj);
            obj.transform.parent = null;
            foreach (var child in obj.transform.children.ToList()) Remove(child.gameObject);
        }

        internal static GameObject Copy(GameObject original, Transform parent, string name)
        {
            var copy = new GameObject(name);
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone keeps every field as it stands, including the started flag, so a
                // copy of a script that has started never gets Start, unlike Unity, which calls
                // Start on each new copy.
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, child.gameObject.name);
            return copy;
        }
    }
}
