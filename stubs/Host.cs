// Stand-in for the Unity engine's player loop and build settings: not Unity API, but the host's side,
// through which example/ and tests/ drive the game. It runs the scripts' messages in Unity's order, in
// fixed frames, and builds scenes from the builders registered by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;

public static class Host
{
    public const float FrameLength = 1 / 30f;
    /// <summary>The scene builders by name, as the build settings list the scenes.</summary>
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
    public static bool quit;

    internal class Timed
    {
        public MonoBehaviour owner;
        public string method;
        public IEnumerator routine;
        public double due;
    }

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<GameObject> destroyed = new List<GameObject>();
    internal static readonly List<Timed> timed = new List<Timed>();
    static readonly List<Action> later = new List<Action>();
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
    internal static bool building;
    internal static double clock;
    internal static string pending;

    public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();
    public static IDictionary<string, int> Prefs => PlayerPrefs.values;

    /// <summary>Forgets the saved prefs, the input, the waiting calls and the time scale.</summary>
    public static void Reset()
    {
        PlayerPrefs.values.Clear();
        CnInputManager.axes.Clear();
        later.Clear();
        Time.timeScale = 1;
        pending = null;
        quit = false;
    }

    /// <summary>Replaces the scene: its active scripts are disabled and its objects dropped, then the
    /// builder runs and the new objects are woken and started, ready for the first frame that the
    /// player sees.</summary>
    public static void Load(string name)
    {
        foreach (GameObject o in Roots)
            if (o.activeSelf) Activate(o, false);
        objects.Clear();
        destroyed.Clear();
        timed.Clear();
        Console.WriteLine("scene " + name);
        building = true;
        Scenes[name]();
        building = false;
        foreach (GameObject o in objects.ToList())
            foreach (Component c in o.components.ToList())
                if (o.activeInHierarchy) Wake(c);
        Starts();
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameLength) && !quit; i++) Frame();
    }

    public static void Frame()
    {
        Time.deltaTime = FrameLength * Time.timeScale;
        Starts();
        foreach (Action action in later.ToList())
        {
            later.Remove(action);
            action();
        }
        clock += Time.deltaTime;
        foreach (MonoBehaviour m in Scripts()) if (m.live) Send(m, "Update");
        foreach (Timed t in timed.Where(t => t.due <= clock + 1e-4).OrderBy(t => t.due).ToList())
        {
            if (!timed.Contains(t)) continue;
            if (t.routine != null) Step(t);
            else
            {
                timed.Remove(t);
                Send(t.owner, t.method);
            }
        }
        foreach (MonoBehaviour m in Scripts()) if (m.live) Send(m, "LateUpdate");
        foreach (GameObject o in destroyed.ToList())
        {
            if (o.activeInHierarchy) Activate(o, false);
            o.transform.parent = null;
            foreach (GameObject gone in o.Tree())
            {
                objects.Remove(gone);
                timed.RemoveAll(t => t.owner.gameObject == gone);
            }
        }
        destroyed.Clear();
        Input.down.Clear();
        if (pending != null)
        {
            string name = pending;
            pending = null;
            Load(name);
        }
    }

    /// <summary>A key pressed during the next frame.</summary>
    public static void Key(KeyCode key) => Input.down.Add(key);

    /// <summary>Runs an action at the start of the next frame, whatever scene is loaded then.</summary>
    public static void Later(Action action) => later.Add(action);

    /// <summary>The body runs into other: its scripts get OnCollisionEnter.</summary>
    public static void Collide(GameObject body, GameObject other)
    {
        Collision collision = new Collision { gameObject = other };
        foreach (MonoBehaviour m in body.components.OfType<MonoBehaviour>().ToList())
            if (m.live) Send(m, "OnCollisionEnter", collision);
    }

    /// <summary>Calls a script's method by name, as the engine sends its messages and as a button calls
    /// its handler; string arguments are read as the parameter's type. A method that returns
    /// IEnumerator runs as a coroutine. Says whether the method exists.</summary>
    public static bool Send(Component target, string message, params object[] args)
    {
        (Type, string, int) key = (target.GetType(), message, args.Length);
        if (!methods.TryGetValue(key, out MethodInfo method))
            methods[key] = method = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
        if (method == null) return false;
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = args.Select((a, i) => a is string s && parameters[i].ParameterType != typeof(string)
            ? Convert.ChangeType(s, parameters[i].ParameterType, CultureInfo.InvariantCulture) : a).ToArray();
        Try(target, message, () =>
        {
            if (method.Invoke(target, values) is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
        });
        return true;
    }

    /// <summary>As the engine does, an exception in a script is printed and the game goes on.</summary>
    static void Try(Component target, string message, Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine("error in " + target.GetType().Name + "." + message + ": " + (e.InnerException ?? e).Message);
        }
    }

    /// <summary>Start for the scripts that are new, before their first Update.</summary>
    static void Starts()
    {
        for (List<MonoBehaviour> fresh; (fresh = Scripts().Where(m => !m.started).ToList()).Count > 0;)
            foreach (MonoBehaviour m in fresh)
            {
                m.started = true;
                Send(m, "Start");
            }
    }

    static List<MonoBehaviour> Scripts() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.live).ToList();

    /// <summary>Runs a coroutine to its next yield, and times the step after.</summary>
    internal static void Step(Timed t)
    {
        timed.Remove(t);
        bool more = false;
        Try(t.owner, "coroutine", () => more = t.routine.MoveNext());
        if (!more) return;
        t.due = clock + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        timed.Add(t);
    }

    /// <summary>Awake once, then OnEnable if enabled and active.</summary>
    internal static void Wake(Component c)
    {
        if (!c.awake)
        {
            c.awake = true;
            Send(c, "Awake");
        }
        if (c is Behaviour b && b.enabled && !c.live && c.gameObject.activeInHierarchy)
        {
            c.live = true;
            Send(c, "OnEnable");
        }
    }

    /// <summary>An object and its active children became active or inactive in the hierarchy.</summary>
    internal static void Activate(GameObject o, bool on)
    {
        foreach (Component c in o.components.ToList())
        {
            if (on && !o.activeInHierarchy) return;
            if (on) Wake(c);
            else if (c.live)
            {
                c.live = false;
                timed.RemoveAll(t => t.owner == c && t.routine != null);
                Send(c, "OnDisable");
            }
        }
        foreach (Transform child in o.transform)
            if (child.gameObject.activeSelf) Activate(child.gameObject, on);
    }
}
