// Stand-in for Unity's player loop (the engine is not rebuilt): the host plays each frame through Host.Frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            // deltaTime is the raw step times timeScale; Unity also caps it at
            // Time.maximumDeltaTime, which this stub does not.
            Time.deltaTime = seconds * Time.timeScale;
            Engine.time += Time.deltaTime;
            Engine.realtime += seconds;
            foreach (MonoBehaviour b in Engine.behaviours.ToArray())
            {
                if (!b.started && Engine.Running(b))
                {
                    b.started = true;
                    Engine.Call(b, "Start");
                }
            }
            // Only Start, Update and LateUpdate are sent each frame; Unity also sends FixedUpdate
            // and other frame messages, which nothing here calls.
            Engine.CallAll("Update");
            Engine.CallAll("LateUpdate");
            Engine.RunInvokes();
            while (Engine.pending.Count > 0)
            {
                Object obj = Engine.pending[0];
                Engine.pending.RemoveAt(0);
                Engine.DestroyNow(obj);
            }
            Input.buttonsDown.Clear();
        }

        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void PressMouseButton(int button) { Input.buttonsDown.Add(button); }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pending = new List<Object>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double time, realtime;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        internal static bool Running(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void CallAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Running(b))
                {
                    Call(b, message);
                }
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed)
            {
                Call(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject g, bool on)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    if (on)
                    {
                        Wake(b);
                    }
                    else if (b.enabled && b.awoken)
                    {
                        Call(b, "OnDisable");
                    }
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, on);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy)
                {
                    Activate(g, false);
                }
                g.transform.parent?.children.Remove(g.transform);
                // No OnDestroy message is sent to the removed behaviours, whereas Unity calls
                // OnDestroy on the ones that had been awoken.
                Remove(g);
            }
            else
            {
                var c = (Component)obj;
                if (c is MonoBehaviour b && b.enabled && b.awoken && c.gameObject.activeInHierarchy)
                {
                    Call(b, "OnDisable");
                }
                c.gameObject.components.Remove(c);
                Remove(c);
            }
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                g.components.ForEach(Remove);
                g.transform.children.ForEach(child => Remove(child.gameObject));
            }
            else if (obj is MonoBehaviour b)
            {
                behaviours.Remove(b);
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { target = target, method = method, due = time + delay, rate = rate });
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.target.destroyed)
                {
                    invokes.Remove(i);
                }
                else if (i.due <= time + 1e-6)
                {
                    if (i.rate < 0)
                    {
                        invokes.Remove(i);
                    }
                    i.due += i.rate;
                    if (!Call(i.target, i.method))
                    {
                        Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                    }
                }
            }
        }

        internal static bool Call(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                messages[key] = m = FindMessage(b.GetType(), message, null, 0);
            }
            if (m != null)
            {
                Run(m, b, null);
            }
            return m != null;
        }

        internal static MethodInfo FindMessage(Type type, string name, object value, int parameters = 1)
        {
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] p = m.GetParameters();
                    if (m.Name == name && p.Length <= parameters && (p.Length == 0 || value == null || p[0].ParameterType.IsInstanceOfType(value)))
                    {
                        found = found == null || p.Length > found.GetParameters().Length ? m : found;
                    }
                }
            }
            return found;
        }

        internal static void Run(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Write(LogType.Exception, e.InnerException.ToString());
            }
        }
    }
}
