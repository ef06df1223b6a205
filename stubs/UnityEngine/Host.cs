// Stand-in for the Unity player that hosts the scripts: the build's scene list, the frame loop
// (Awake, OnEnable, Start, triggers, Update, coroutines, LateUpdate, OnGUI, end of frame), delayed
// destroys and scene switches. Host.Start, Host.Frame and Host.PressKey are the host's side, for
// the example and the tests; nothing in the game calls them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object waitFor;
        internal int yieldFrame;
        internal double resumeAt;
    }

    /// <summary>A scene load in the background: progress stops at 0.9 until the switch.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public float progress { get; internal set; }
        internal bool isDone;
    }

    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<double, Action>> invokes = new List<KeyValuePair<double, Action>>();
        static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static string[] scenes = new string[0];
        internal static int scene;
        static int pendingScene = -1;
        static int frame;
        /// <summary>True while a scene is being built, until its first frame wakes its objects.</summary>
        static bool loading = true;

        /// <summary>A new run of the player: no objects, time at 0, scale 1, the given scene open.</summary>
        public static void Start(string[] buildScenes, int firstScene = 0)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            loads.Clear();
            pressed.Clear();
            down.Clear();
            Physics.touching.Clear();
            scenes = buildScenes;
            pendingScene = -1;
            frame = 0;
            Time.now = Time.levelStart = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            Application.openedURL = null;
            Application.quitRequested = false;
            AndroidJavaObject.statics.Clear();
            ADManager.showInterstitial = false;
            Advertisements.Advertisement.readyVideo = null;
            Heyzap.HZIncentivizedAd.available = Heyzap.HZIncentivizedAd.watched = false;
            Heyzap.HZIncentivizedAd.listener = null;
            Open(firstScene);
        }

        /// <summary>Presses a key: Input.GetKeyDown sees it during the next frame only.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        /// <summary>Plays one frame that lasts the given real seconds.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            // No cap is applied to deltaTime here; Unity limits it to Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            down.UnionWith(pressed);
            pressed.Clear();

            loading = false;
            foreach (MonoBehaviour m in Scripts())
                if (!m.awoken && m.gameObject.activeInHierarchy) Enable(m);
            foreach (MonoBehaviour m in Scripts())
                if (m.awoken && !m.started && Runs(m))
                {
                    m.started = true;
                    m.Send("Start");
                }
            Physics.Step();
            Send("Update");
            foreach (var call in invokes.ToArray())
                if (Time.now >= call.Key - 1e-6)
                {
                    invokes.Remove(call);
                    call.Value();
                }
            Resume(false);
            Send("LateUpdate");
            // OnGUI is sent once per frame here; Unity calls it once for each GUI event, usually
            // several times a frame.
            Send("OnGUI");
            Resume(true);
            EndFrame();
            down.Clear();
        }

        static List<MonoBehaviour> Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour m) list.Add(m);
            return list;
        }

        static bool Runs(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

        static void Send(string message)
        {
            foreach (MonoBehaviour m in Scripts())
                if (m.started && Runs(m)) m.Send(message);
        }

        internal static void Enable(MonoBehaviour m)
        {
            // While a scene is being built, Awake and OnEnable wait for its first frame, so fields
            // set right after AddComponent are already in place when they run; in Unity,
            // AddComponent on an active object calls Awake at once.
            if (loading || m.destroyed) return;
            if (!m.awoken)
            {
                m.awoken = true;
                m.Send("Awake");
            }
            if (Runs(m)) m.Send("OnEnable");
        }

        internal static void Disable(MonoBehaviour m)
        {
            StopRoutines(m);
            if (m.awoken && m.enabled) m.Send("OnDisable");
        }

        internal static void StopRoutines(MonoBehaviour m)
        {
            foreach (Coroutine c in routines)
                if (c.owner == m) c.done = true;
        }

        /// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogError(e);
                return;
            }
            c.waitFor = c.routine.Current;
            c.yieldFrame = frame;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
        }

        static void Resume(bool endOfFrame)
        {
            routines.RemoveAll(c => c.done);
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || (c.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                bool due = c.waitFor is WaitForEndOfFrame
                    || (c.waitFor is AsyncOperation load ? load.isDone
                    : frame > c.yieldFrame && (!(c.waitFor is WaitForSeconds) || Time.now >= c.resumeAt - 1e-6));
                if (due) Step(c);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<double, Object>(Time.now + delay, obj));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.SelfAndDescendants())
                {
                    foreach (Component c in g.components)
                    {
                        if (c is MonoBehaviour m && g.activeInHierarchy) Disable(m);
                        // No OnDestroy message is sent here; Unity calls OnDestroy, after
                        // OnDisable, on each destroyed script that was awoken.
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.Reparent(null);
            }
            else
            {
                var c = (Component)obj;
                if (c is MonoBehaviour m && c.gameObject.activeInHierarchy) Disable(m);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void EndFrame()
        {
            foreach (var d in destroys.ToArray())
                if (Time.now >= d.Key - 1e-6)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Value);
                }
            foreach (AsyncOperation load in loads.ToArray())
            {
                if (load.progress < 0.9f)
                {
                    // A load here always takes two frame ends, whatever the scene, and nothing can
                    // hold back the switch; in Unity the time depends on the scene, and
                    // allowSceneActivation can keep a load waiting at 0.9.
                    load.progress = 0.9f;
                    continue;
                }
                loads.Remove(load);
                load.progress = 1f;
                load.isDone = true;
                pendingScene = load.scene;
            }
            if (pendingScene < 0) return;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            Open(pendingScene);
        }

        static void Open(int index)
        {
            scene = index;
            pendingScene = -1;
            loading = true;
            Time.levelStart = Time.now;
            RenderSettings.skybox = new Material();
        }

        internal static int SceneIndex(string name)
        {
            int index = Array.IndexOf(scenes, name);
            if (index < 0) Debug.LogError("Scene '" + name + "' is not in the build's scene list");
            return index;
        }

        /// <summary>The switch happens at the end of the frame.</summary>
        internal static void Load(int index)
        {
            if (index >= 0 && index < scenes.Length) pendingScene = index;
            else Debug.LogError("Scene " + index + " is not in the build's scene list");
        }

        internal static AsyncOperation LoadAsync(int index)
        {
            if (index < 0 || index >= scenes.Length) return null;
            var load = new AsyncOperation { scene = index };
            loads.Add(load);
            return load;
        }
    }
}
