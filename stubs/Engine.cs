// Stand-in for the host engine's frame loop (Unity is not rebuilt): scenes are built in code by the
// start program, then each frame runs Start, Update, Invoke timers, animators and sounds, and at
// its end the destroyed objects and the scene load. Time is simulated, 1/60 s a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Engine
{
    public const float FrameTime = 1f / 60f;
    public static TextWriter Output = Console.Out;
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

    static List<GameObject> objects = new List<GameObject>();
    static List<Object> toDestroy = new List<Object>();
    static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
    static string pendingScene;
    static bool building;

    /// <summary>True while a scene is being built: its inspector values are not traced.</summary>
    public static bool Building => building;
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    /// <summary>Forgets every object, timer and stored preference read, for a fresh run.</summary>
    public static void Reset()
    {
        foreach (GameObject go in objects) MarkDestroyed(go);
        objects = new List<GameObject>();
        toDestroy.Clear();
        invokes.Clear();
        pendingScene = null;
        Time.time = 0;
        UnityEngine.Random.Reset();
        PlayerPrefs.Reset();
        Input.Clear();
        Steamworks.SteamUserStats.Reset();
    }

    public static void Quit()
    {
        PlayerPrefs.Write();
    }

    public static void Trace(string line)
    {
        Output.WriteLine(line);
    }

    /// <summary>Builds the named scene now, as the first scene of a run.</summary>
    public static void Boot(string scene)
    {
        pendingScene = scene;
        SwitchScene();
    }

    public static void RequestScene(string scene)
    {
        Trace("[scene] load " + scene);
        pendingScene = scene;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Frame();
    }

    public static void Frame()
    {
        foreach (MonoBehaviour b in Running())
        {
            if (!b.started && IsRunning(b))
            {
                b.started = true;
                b.Send("Start");
            }
        }
        foreach (MonoBehaviour b in Running())
        {
            if (b.started && IsRunning(b)) b.Send("Update");
        }
        foreach (var call in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
        {
            invokes.Remove(call);
            if (call.target != null) call.target.Send(call.method);
        }
        foreach (GameObject go in objects.ToList())
        {
            if (go.destroyed || !go.activeInHierarchy) continue;
            foreach (Component c in go.components.ToList())
            {
                if (c is Animator a && a.enabled && !a.destroyed) a.Update(FrameTime);
                if (c is AudioSource s && !s.destroyed) s.Advance(FrameTime);
            }
        }
        Input.Clear();
        foreach (Object o in toDestroy.ToList()) DestroyNow(o);
        toDestroy.Clear();
        if (pendingScene != null) SwitchScene();
        Time.time += FrameTime;
    }

    /// <summary>
    /// True while a script waits for its Start, a clip still has events to reach, a timer is set
    /// or a scene waits.
    /// </summary>
    public static bool Busy()
    {
        if (pendingScene != null || invokes.Count > 0) return true;
        if (Running().Any(b => !b.started && IsRunning(b))) return true;
        return objects.Any(go => !go.destroyed && go.activeInHierarchy
            && go.components.OfType<Animator>().Any(a => a.enabled && a.HasEventsAhead()));
    }

    public static GameObject Find(string name)
    {
        return objects.FirstOrDefault(go => !go.destroyed && !go.asset && go.name == name);
    }

    /// <summary>Marks a built object as a prefab: kept out of the scene, used by Instantiate.</summary>
    public static GameObject Prefab(GameObject go)
    {
        go.asset = true;
        return go;
    }

    static void SwitchScene()
    {
        string scene = pendingScene;
        pendingScene = null;
        foreach (GameObject go in objects) MarkDestroyed(go);
        objects = new List<GameObject>();
        invokes.Clear();
        // An unknown name here has already destroyed every object of the old scene and leaves an
        // empty world, whereas Unity's LoadScene logs an error and keeps the current scene.
        if (!Scenes.TryGetValue(scene, out Action build))
        {
            Trace("[scene] " + scene + " is missing");
            return;
        }
        building = true;
        build();
        building = false;
        Trace("[scene] " + scene + " built");
        List<GameObject> roots = objects.Where(go => go.transform.parent == null).ToList();
        // Every Awake of the scene runs before any OnEnable, whereas Unity calls each script's
        // OnEnable right after that script's own Awake.
        foreach (GameObject go in roots) Awaken(go);
        foreach (GameObject go in roots) EnableTree(go);
    }

    static IEnumerable<MonoBehaviour> Running()
    {
        return objects.Where(go => !go.destroyed && go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
    }

    static bool IsRunning(MonoBehaviour b)
    {
        return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
    }

    internal static void Register(GameObject go)
    {
        objects.Add(go);
    }

    internal static void Added(Component c)
    {
        if (building || !c.gameObject.activeInHierarchy) return;
        if (c is MonoBehaviour b)
        {
            b.awoken = true;
            b.Send("Awake");
        }
        if (c is Behaviour be && be.enabled) Enable(be);
    }

    /// <summary>An object became active: Awake the first time, then OnEnable, as Unity does.</summary>
    internal static void Activate(GameObject go)
    {
        if (building) return;
        Awaken(go);
        EnableTree(go);
    }

    static void Awaken(GameObject go)
    {
        if (!go.activeInHierarchy) return;
        foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
        {
            if (!b.awoken && !b.destroyed)
            {
                b.awoken = true;
                b.Send("Awake");
            }
        }
        foreach (Transform child in go.transform.children.ToList()) Awaken(child.gameObject);
    }

    static void EnableTree(GameObject go)
    {
        if (!go.activeInHierarchy) return;
        foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
        {
            if (b.enabled && !b.destroyed) Enable(b);
        }
        foreach (Transform child in go.transform.children.ToList()) EnableTree(child.gameObject);
    }

    internal static void Enable(Behaviour b)
    {
        if (building) return;
        b.OnEngineEnable();
        if (b is MonoBehaviour m) m.Send("OnEnable");
    }

    internal static void QueueInvoke(MonoBehaviour target, string method, float time)
    {
        invokes.Add((target, method, Time.time + time));
    }

    internal static void QueueDestroy(Object o)
    {
        if (o != null) toDestroy.Add(o);
    }

    static void DestroyNow(Object o)
    {
        // Destroying sends no OnDisable or OnDestroy message to the scripts, though Unity sends
        // both before it removes an active, enabled script.
        if (o is GameObject go)
        {
            go.transform.SetParent(null);
            MarkDestroyed(go);
        }
        else if (o is Component c)
        {
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }
        else
        {
            o.destroyed = true;
        }
    }

    static void MarkDestroyed(GameObject go)
    {
        go.destroyed = true;
        foreach (Component c in go.components) c.destroyed = true;
        foreach (Transform child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
        invokes.RemoveAll(i => ReferenceEquals(i.target.gameObject, go));
    }

    internal static MethodInfo FindMethod(Type type, string name)
    {
        if (!methods.TryGetValue((type, name), out MethodInfo m))
        {
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            methods[(type, name)] = m;
        }
        return m;
    }
}
