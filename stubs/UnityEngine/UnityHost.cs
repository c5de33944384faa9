// The host interface of the Unity stand-in (not Unity API): example/ and tests/ play the engine's part through it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class UnityHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static bool inStep, atEndOfFrame;
        internal static int loading;   // a scene builder is running: Awake waits until it is done
        internal static string dataPath;

        public static SystemLanguage Language { get; set; } = SystemLanguage.English;

        public static bool Online { get; set; } = true;

        /// <summary>Destroys everything and starts afresh: time 0, no scenes, no input, no log listeners, PlayerPrefs read from
        /// dataPath (a fresh temporary folder when null), which becomes Application.persistentDataPath.</summary>
        public static void Reset(string dataPath = null)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            components.Clear();
            pendingDestroys.Clear();
            inStep = atEndOfFrame = false;
            loading = 0;
            Scheduler.Reset();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            UnityHost.dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "unityhost-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(UnityHost.dataPath);
            PlayerPrefs.Load();
            Application.Reset();
            Debug.Reset();
            Language = SystemLanguage.English;
            Online = true;
            PhysicsWorld.Reset();
            GUIState.Reset();
            AssetLoader.Clear();
            Social.Reset();
            AndroidJavaObject.Reset();
        }

        /// <summary>One frame: time, input, Start, fixed steps and physics, mouse events, Update, coroutines and Invoke,
        /// LateUpdate, OnGUI, end-of-frame coroutines, then destroys and scene loads.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            // Destroys asked for between frames are done first, as they would be at the end of the frame that asked.
            DestroyDue();
            Time.Advance(Math.Max(0f, deltaTime));
            Input.NextFrame();
            inStep = true;
            try
            {
                foreach (Component c in components.ToArray())
                {
                    if (!c.started && c.enabledNotified && c.IsAlive)
                    {
                        c.started = true;
                        Messages.Send(c, "Start", null);
                    }
                }
                while (Time.fixedNow + Time.fixedDeltaTime <= Time.now)
                {
                    Time.fixedNow += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    Broadcast("FixedUpdate");
                    PhysicsWorld.Step(Time.fixedDeltaTime);
                    Time.inFixedStep = false;
                }
                PhysicsWorld.DispatchMouse();
                Broadcast("Update");
                SceneManager.Tick();
                Scheduler.Tick(false);
                Broadcast("LateUpdate");
                Broadcast("OnGUI");
                GUIState.EndFrame();
                atEndOfFrame = true;
                Scheduler.Tick(true);
                DestroyDue();
                SceneManager.EndOfFrame();
                objects.RemoveAll(g => g.destroyed);
                components.RemoveAll(c => !c.IsAlive);
            }
            finally
            {
                inStep = atEndOfFrame = Time.inFixedStep = false;
            }
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-4); i > 0; i--)
            {
                Step(deltaTime);
            }
        }

        static void DestroyDue()
        {
            List<KeyValuePair<Object, float>> due = pendingDestroys.FindAll(p => p.Value <= Time.time);
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due)
            {
                Object.DestroyNow(p.Key);
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in components.ToArray())
            {
                if (c.started && c.enabledNotified && c.IsAlive)
                {
                    Messages.Send(c, message, null);
                }
            }
        }

        /// <summary>The touches of the next frames (the first also drives mouse button 0); Began turns Stationary and Ended ones go
        /// after a frame.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.SetTouches(touches);
        }

        public static void SetMouse(Vector3 position, bool held)
        {
            Input.SetMouse(position, held);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            Input.SetKey(key, held);
        }

        /// <summary>A scene for SceneManager.LoadScene: build index in order of registration; build creates its objects in code.</summary>
        public static void RegisterScene(string name, Action build)
        {
            SceneManager.Register(name, build);
        }

        /// <summary>The app goes to the background (true) or comes back (false).</summary>
        public static void Pause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
            SendToAll("OnApplicationFocus", !paused);
        }

        public static void Quit()
        {
            SendToAll("OnApplicationQuit", null);
        }

        static void SendToAll(string message, object arg)
        {
            foreach (Component c in components.ToArray())
            {
                if (c.awoken && c.IsAlive && c.gameObject.activeInHierarchy)
                {
                    Messages.Send(c, message, arg);
                }
            }
        }
    }
}
