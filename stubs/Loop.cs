/*
 * Stand-in for the Unity engine: the frame loop that a start calls with each frame's length. It
 * runs Start (as a coroutine where it returns IEnumerator), the plain physics and its messages,
 * Update, the coroutines, and then the destroys. An exception thrown by a script is printed with
 * its stack and the frame goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Step(float frameSeconds)
        {
            Time.deltaTime = frameSeconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.started || !behaviour.isActiveAndEnabled) continue;
                behaviour.started = true;
                if (Send(behaviour, "Start") is IEnumerator routine) Run(routine);
            }

            Physics2D.Step(Time.deltaTime);

            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled) Send(behaviour, "Update");
            }

            foreach (var coroutine in coroutines.ToList())
            {
                if (Time.time + 1e-4f < coroutine.resumeAt) continue;
                coroutines.Remove(coroutine);
                Run(coroutine.routine);
            }

            EndOfFrame();
        }

        /// <summary>Carries out the destroys asked for during the frame.</summary>
        static void EndOfFrame()
        {
            foreach (Object obj in destroyQueue.ToList())
            {
                obj.destroyed = true;
                if (obj is GameObject g)
                {
                    foreach (GameObject child in GameObject.Descendants(g, true)) child.destroyed = true;
                    if (g.transform.parent == null) GameObject.roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
                }
                else if (obj is Component c && c.gameObject != null)
                {
                    c.gameObject.components.Remove(c);
                }
            }
            destroyQueue.Clear();
        }

        /// <summary>Drops every object, as a new scene would.</summary>
        public static void Clear()
        {
            foreach (GameObject g in GameObject.roots.SelectMany(root => GameObject.Descendants(root, true)).ToList()) g.destroyed = true;
            GameObject.roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            Physics2D.Clear();
            Time.time = 0;
        }

        static void Run(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            coroutines.Add((routine, Time.time + wait));
        }

        /// <summary>The objects at the top of the tree.</summary>
        public static List<GameObject> Roots() => GameObject.roots.ToList();

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return GameObject.roots.ToList().SelectMany(root => GameObject.Descendants(root, false)).ToList();
        }

        static List<MonoBehaviour> ActiveBehaviours()
        {
            return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Calls the named message on one script, if it has it; returns what it returned.</summary>
        public static object Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[(type, message)] = method;
            }
            if (method == null || target.IsDead) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Sends the message to every script on the object.</summary>
        public static void SendToAll(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, args);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime = 1 / 30f;
        public static float timeScale = 1;
        public static float time;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>The folder named by PERSISTENT_DATA_PATH, else one in the user's home.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bot_trainer");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Input
    {
        /// <summary>The mouse in screen pixels; the start sets it from the player's actions.</summary>
        public static Vector3 mousePosition;
        /// <summary>The wheel's turn in this frame.</summary>
        public static Vector2 mouseScrollDelta;
    }
}
