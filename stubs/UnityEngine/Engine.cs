// Stand-in for Unity's engine (written from the game's calls): the player loop, lifecycle messages, coroutines, Invoke. The host drives frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Raised once a frame after the scripts' Update, before Invoke and coroutines (tweens update in Unity's Update pass),
        // for tweens and other per-frame work of the stand-ins.
        public static event Action OnFrame;

        // Raised when a new session starts, for the stand-ins that keep a session's state.
        public static event Action OnInit;

        public static void RaiseFrame()
        {
            if (OnFrame == null) return;
            foreach (Action a in OnFrame.GetInvocationList())
            {
                try { a(); }
                catch (Exception e) { PrintException(e); }
            }
        }

        public static float FrameStep = 1f / 30f;
        public static int FrameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static bool InternetReachable;
        public static string LocalUserId;
        public static string LocalUserName;
        public static IEnumerable<GameObject> LiveObjects => objects.Where(o => !o.destroyed).ToList();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<InvokeEntry> invokes = new List<InvokeEntry>();
        static List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static int holdDepth;
        static List<GameObject> held = new List<GameObject>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public float due, rate; public bool done; }

        // Starts the engine afresh on a data folder: no objects, no coroutines, Time at zero, PlayerPrefs read from the folder.
        // The host settings (InternetReachable, LocalUserId, LocalUserName, FrameStep) go back to their defaults too.
        public static void Init(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            Application.persistentDataPath = Path.GetFullPath(dataFolder);
            // The last session's objects are gone, and what waits on them (tweens, callbacks of the next frame) with them.
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            OnFrame = null;
            Application.Quitting(false);
            OnInit?.Invoke();
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); asyncOps.Clear(); held.Clear(); holdDepth = 0;
            FrameCount = 0; QuitRequested = false; InternetReachable = false;
            LocalUserId = null; LocalUserName = null; FrameStep = 1f / 30f;
            Time.Reset();
            Debug.unityLogger.logEnabled = true;
            Screen.SetResolution(1080, 1920, true);
            QualitySettings.SetQualityLevel(2);
            QualitySettings.shadows = ShadowQuality.All;
            Input.Reset();
            Resources.Reset();
            SceneManager.Reset();
            PlayerPrefs.Load();
        }

        // The player leaves the game: OnApplicationQuit to the live scripts, then Application.quitting.
        public static void Quit()
        {
            SendAll("OnApplicationQuit");
            Application.Quitting(true);
        }

        // One frame of the player loop.
        public static void Frame()
        {
            FrameCount++;
            Time.Advance(FrameStep);
            Input.BeginFrame();
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.isOn && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            // FixedUpdate as many times as fixed steps fit in the time passed (at most 10 a frame), as Unity does.
            for (int n = 0; Time.fixedDeltaTime > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f; n++)
            {
                if (n == 10) { Time.fixedTime = Time.time; break; }
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                SendAll("FixedUpdate");
                Time.inFixedStep = false;
            }
            SendAll("Update");
            RaiseFrame();
            RunInvokes();
            RunCoroutines(false);
            SendAll("LateUpdate");
            RunCoroutines(true);
            foreach (var d in destroyQueue.Where(d => d.due <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                if (d.obj is GameObject g) DestroyObject(g);
                else DestroyComponent((Component)d.obj);
            }
            foreach (AsyncOperation op in asyncOps.ToList()) op.Step();
            asyncOps.RemoveAll(op => op.isDone);
            Input.EndFrame();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
        }

        static void SendAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.isOn && mb.started && !mb.destroyed) Send(mb, message);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return messageCache[(type, name)] = m;
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m)
        {
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { PrintException(e.InnerException); }
            catch (Exception e) { PrintException(e); }
            return null;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null) return;
            if (Call(mb, m) is IEnumerator e && !mb.destroyed) mb.StartCoroutine(e);
        }

        // Exceptions out of the game's messages and coroutines are printed and the loop goes on, as in Unity.
        internal static void PrintException(Exception e) => Console.WriteLine("Error: " + e);

        // ---- lifecycle ----
        // Scene loading holds Awake/OnEnable until all roots exist and their placeholders are filled.
        internal static void Hold() => holdDepth++;
        internal static void Release()
        {
            if (holdDepth == 0 || --holdDepth > 0) return;
            var list = held.ToList();
            held.Clear();
            foreach (GameObject g in list) Activate(g);
        }

        internal static void Wake(GameObject g)
        {
            if (holdDepth > 0) held.Add(g); else Activate(g);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            GameObject g = mb.go;
            if (g.isAsset || mb.destroyed) return;
            if (holdDepth > 0) { held.Add(g); return; }
            if (!g.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (!mb.destroyed && mb.enabled && !mb.isOn && g.activeInHierarchy)
            {
                mb.isOn = true;
                Send(mb, "OnEnable");
            }
        }

        static void Activate(GameObject g)
        {
            if (g.destroyed || g.isAsset || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToList()) if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform t in g.transform.children.ToList()) if (t.go.activeSelfFlag) Activate(t.go);
        }

        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToList())
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                    if (mb.isOn) { mb.isOn = false; Send(mb, "OnDisable"); }
                }
            foreach (Transform t in g.transform.children.ToList()) if (t.go.activeSelfFlag) Deactivate(t.go);
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (g.isAsset || g.destroyed || was == g.activeInHierarchy) return;
            if (was) Deactivate(g);
            else if (holdDepth > 0) held.Add(g);
            else Activate(g);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go.isAsset || !mb.go.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else if (mb.isOn) { mb.isOn = false; Send(mb, "OnDisable"); }
        }

        internal static void SetAsset(GameObject g, bool asset)
        {
            g.isAsset = asset;
            if (asset) objects.Remove(g); else if (!objects.Contains(g)) objects.Add(g);
            foreach (Transform t in g.transform.children) SetAsset(t.go, asset);
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.time + t));

        internal static void DestroyObject(GameObject g)
        {
            if (g.destroyed) return;
            if (!g.isAsset && g.activeInHierarchy) Deactivate(g);
            g.transform.parentRef?.children.Remove(g.transform);
            g.transform.parentRef = null;
            Finish(g);
        }

        static void Finish(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components.ToList()) Finish(c);
            foreach (Transform t in g.transform.children.ToList()) Finish(t.go);
        }

        static void Finish(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
                invokes.ForEach(i => { if (i.owner == mb) i.done = true; });
                if (mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void DestroyComponent(Component c)
        {
            // Destroying a Transform is silently skipped here, whereas Unity refuses it and logs
            // an error.
            if (c.destroyed || c is Transform) return;
            if (c is MonoBehaviour mb && mb.isOn) { mb.isOn = false; Send(mb, "OnDisable"); }
            Finish(c);
            c.go.components.Remove(c);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method = null)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.lastFrame = FrameCount;
            co.wait = null;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { PrintException(e); more = false; }
            if (!more || co.done) { co.done = true; return; }
            object y = co.routine.Current;
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (y is WaitForSecondsRealtime r) co.resumeAt = Time.unscaledTime + r.seconds;
            else if (y is IEnumerator e && !(y is CustomYieldInstruction))
            {
                co.child = StartCoroutine(co.owner, e);
                if (co.child != null) co.child.nested = true;
                y = co.child;
            }
            co.wait = y;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case WaitForSecondsRealtime _: return Time.unscaledTime >= co.resumeAt;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case WWW www: return www.isDone;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed) { co.done = true; continue; }
                if ((co.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && co.lastFrame == FrameCount) continue;
                if (Ready(co)) Step(co);
            }
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            if (co.child != null && co.child.nested) StopCoroutine(co.child);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which = null)
        {
            foreach (Coroutine co in coroutines.ToList())
                if (co.owner == owner && (which == null || which(co))) StopCoroutine(co);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
            => invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method)
            => invokes.ForEach(i => { if (i.owner == owner && (method == null || i.method == method)) i.done = true; });

        internal static bool IsInvoking(MonoBehaviour owner, string method)
            => invokes.Any(i => !i.done && i.owner == owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToList())
            {
                if (i.done || i.due > Time.time) continue;
                if (i.owner.destroyed) { i.done = true; continue; }
                if (i.rate > 0f) i.due += i.rate; else i.done = true;
                MethodInfo m = FindMethod(i.owner.GetType(), i.method);
                if (m != null) Call(i.owner, m);
                else Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.method} couldn't be called.");
            }
            invokes.RemoveAll(i => i.done);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, isOn, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            return m == null ? null : Engine.StartCoroutine(this, Engine.Call(this, m) as IEnumerator, methodName);
        }
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.routine == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.method == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done, nested;
        internal Coroutine child;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float seconds, until;
        public WaitForSecondsRealtime(float time) { seconds = time; until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < until;
    }

    public static class Time
    {
        static float _deltaTime;
        internal static float fixedTime;
        internal static bool inFixedStep;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : _deltaTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup moves only by FrameStep once a frame, so it stands still within a
        /// frame, unlike Unity, where it follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount => Engine.FrameCount;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            _deltaTime = unscaledDeltaTime = time = unscaledTime = fixedTime = 0f;
            inFixedStep = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance(float step)
        {
            // Each frame advances by the fixed FrameStep rather than the measured time, so
            // deltaTime never varies with real load as it does in Unity; scaled time still follows
            // timeScale.
            unscaledDeltaTime = step;
            _deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
        }
    }
}
