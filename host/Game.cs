// The start: plays the Unity player's part for the game's scripts (see README).
// It loads the loading scene, runs frames, and takes taps from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    public class Options
    {
        public string DataFolder = Path.Combine(Directory.GetCurrentDirectory(), "data");
        public string CloudFolder = Path.Combine(Directory.GetCurrentDirectory(), "cloud");
        public int Frames = 3000;
        public string UserId;
        public string UserName;
        public bool Online;
    }

    public const string FirstScene = "SceneLoading";

    static readonly Assembly GameAssembly = typeof(GameManagerConrol).Assembly;

    public static Options Parse(string[] args)
    {
        Options o = new Options();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string v = args[i + 1];
            switch (args[i])
            {
                case "--data": o.DataFolder = Path.GetFullPath(v); break;
                case "--cloud": o.CloudFolder = Path.GetFullPath(v); break;
                case "--frames": o.Frames = int.Parse(v); break;
                case "--user": o.UserId = v; break;
                case "--user-name": o.UserName = v; break;
                case "--online": o.Online = v == "true"; break;
                default: throw new ArgumentException("unknown option " + args[i]);
            }
        }
        return o;
    }

    // Starts the game as the player does: a fresh engine, the scenes registered, the first scene loaded.
    public static void Start(Options o)
    {
        ResetStatics();
        Engine.Init(o.DataFolder);
        Engine.InternetReachable = o.Online;
        Engine.LocalUserId = o.UserId;
        Engine.LocalUserName = o.UserName ?? o.UserId;
        Firebase.CloudStore.Folder = o.CloudFolder;
        foreach (KeyValuePair<string, string[][]> scene in Scenes.All)
        {
            SceneManager.RegisterScene(scene.Key, scene.Value.Select(root => root.Select(t => FindType(t.Split('/').Last())).ToArray()).ToArray(),
                scene.Value.Select(root => root[0].Contains('/') ? root[0].Split('/')[0] : null).ToArray());
        }
        SceneManager.LoadScene(FirstScene);
    }

    // Runs frames until GameManagerConrol's loading ends, then lets the main menu settle.
    public static bool RunUntilLoaded(int maxFrames)
    {
        string scene = null;
        int percent = 0;
        for (int i = 0; i < maxFrames && !GameManagerConrol.LoadComplete; i++)
        {
            Engine.Frame();
            if (scene != SceneManager.ActiveSceneName) Console.WriteLine("[host] scene " + (scene = SceneManager.ActiveSceneName) + " at frame " + Engine.FrameCount);
            int shown = LoadingControl.Instance ? (int)(LoadingControl.Instance._imgProcess.fillAmount * 10) * 10 : 0;
            if (shown > percent) Console.WriteLine("[host] loading " + (percent = shown) + "%");
        }
        if (!GameManagerConrol.LoadComplete) return false;
        Frames(60);
        return true;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
        }
    }

    public static Type FindType(string name)
    {
        Type t = GameAssembly.GetType(name) ?? typeof(Engine).Assembly.GetType(name) ?? GameAssembly.GetTypes().FirstOrDefault(x => x.Name == name);
        if (t == null) throw new ArgumentException("no component " + name);
        return t;
    }

    // A touch of the screen: fingers (screen points) down for a frame, then lifted the next.
    public static void Touch(params Vector2[] fingers)
    {
        Input.SimulateTouches(fingers.Select((p, i) => new Touch { fingerId = i, position = p, phase = TouchPhase.Began }).ToArray());
        Frames(1);
        Input.SimulateTouches(fingers.Select((p, i) => new Touch { fingerId = i, position = p, phase = TouchPhase.Ended }).ToArray());
        Frames(1);
    }

    // "Type" is the first live object carrying the component, "Type#N" the N-th (from 1), in the order they were made.
    public static Component Find(string component)
    {
        string[] part = component.Split('#');
        if (part.Length == 1) return UnityEngine.Object.FindObjectOfType(FindType(component)) as Component;
        Type type = FindType(part[0]);
        return Engine.LiveObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Component>()).Where(type.IsInstanceOfType)
            .Skip(int.Parse(part[1]) - 1).FirstOrDefault();
    }

    // Calls a method on the live scene object carrying the component, as a button's listener would.
    public static object Tap(string component, string method, params string[] args)
    {
        Component target = Find(component);
        if (target == null) throw new InvalidOperationException("no live " + component);
        // Of the overloads taking as many arguments, the first the arguments convert to (e.g. an enum name, not a component).
        Exception failed = new MissingMethodException(component, method);
        foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(x => x.Name == method && x.GetParameters().Length == args.Length))
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            try
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    values[i] = Convert(args[i], ps[i].ParameterType);
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                failed = e;
                continue;
            }
            return m.Invoke(m.IsStatic ? null : target, values);
        }
        throw failed;
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type.IsEnum) return Enum.Parse(type, arg);
        if (type == typeof(GameObject)) return ((Component)Find(arg)).gameObject;
        // A collision message (no physics engine): the collision with the named component's object, by its collider.
        if (type == typeof(Collision)) return new Collision((Collider)Convert(arg, typeof(Collider)));
        if (typeof(Component).IsAssignableFrom(type))
        {
            Component c = Find(arg);
            return c.GetComponent(type) ?? c.gameObject.AddComponent(type);
        }
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    // Unity reloads the scripts' statics on each play; so does the host, for the singletons: the scenes' objects go,
    // a plain singleton that its class creates is created anew.
    static void ResetStatics()
    {
        foreach (Type t in GameAssembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(null, null);
                }
                else if (f.FieldType == t && f.GetValue(null) != null)
                {
                    f.SetValue(null, Activator.CreateInstance(t, true));
                }
            }
        }
        GameManagerConrol.LoadComplete = false;
    }

    // The commands of standard input: tap <Component> <Method> [args], frames N, touch x,y [x,y ...], quit.
    public static int Run(string[] args, TextReader input)
    {
        Options o = Parse(args);
        Start(o);
        if (!RunUntilLoaded(o.Frames))
        {
            Console.WriteLine("[host] loading did not complete in " + o.Frames + " frames");
            return 1;
        }
        Console.WriteLine("[host] LoadComplete; screen " + HudController.Instance.GetLastScreenStatus());
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                if (w[0] == "quit") break;
                if (w[0] == "frames") Frames(int.Parse(w[1]));
                else if (w[0] == "touch") Touch(w.Skip(1).Select(p => p.Split(',')).Select(p => new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture))).ToArray());
                else if (w[0] == "tap" && w.Length >= 3)
                {
                    object r = Tap(w[1], w[2], w.Skip(3).ToArray());
                    Console.WriteLine("[host] " + line + (r != null ? " -> " + r : ""));
                    Frames(1);
                }
                else Console.WriteLine("[host] unknown command: " + line);
            }
            catch (Exception e)
            {
                Console.WriteLine("[host] " + line + " failed: " + (e.InnerException ?? e));
            }
        }
        Engine.Quit();
        return 0;
    }
}
