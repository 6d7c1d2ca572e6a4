// Stand-in for Unity's engine (written from the game's calls): scenes are lists of root objects (or objects under one), each a list of component types, registered by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static readonly Dictionary<string, Type[][]> scenes = new Dictionary<string, Type[][]>();
        static readonly Dictionary<string, string[]> parents = new Dictionary<string, string[]>();
        public static string ActiveSceneName { get; private set; }

        public static void RegisterScene(string name, params Type[][] roots) => RegisterScene(name, roots, new string[roots.Length]);
        // parents[i] names the root (by its first component) the i-th object is placed under, null for a root of its own.
        public static void RegisterScene(string name, Type[][] roots, string[] parents)
        {
            scenes[name] = roots;
            SceneManager.parents[name] = parents;
        }

        internal static void Reset() => ActiveSceneName = null;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Load(Roots(sceneName), sceneName, mode);

        // Progress reaches 0.9 at the end of a frame; the scene is made once allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Type[][] roots = Roots(sceneName);
            var op = new AsyncOperation();
            op.onActivate = () => Load(roots, sceneName, mode);
            return op;
        }

        static Type[][] Roots(string name)
            => scenes.TryGetValue(name, out Type[][] roots) ? roots : throw new ArgumentException($"Scene '{name}' is not registered.");

        // Old scene objects go (not the DontDestroyOnLoad ones); all roots and their components are made first,
        // then their placeholders are filled, then Awake/OnEnable run in order.
        static void Load(Type[][] roots, string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (GameObject g in Engine.LiveObjects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList())
                    Engine.DestroyObject(g);
            ActiveSceneName = name;
            Engine.Hold();
            try
            {
                var made = new List<GameObject>();
                for (int i = 0; i < roots.Length; i++)
                {
                    Type[] types = roots[i];
                    var g = new GameObject(types.Length > 0 ? types[0].Name : "GameObject") { isSceneRoot = true };
                    if (parents[name][i] != null) g.transform.SetParent(made.First(m => m.name == parents[name][i]).transform, false);
                    foreach (Type t in types) g.AddComponent(t);
                    made.Add(g);
                }
                Placeholder.FillAll(made, false);
            }
            finally { Engine.Release(); }
        }
    }
}
