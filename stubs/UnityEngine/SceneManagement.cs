// Stand-in for Unity's UnityEngine.SceneManagement (plain C# replacement, not Unity): scenes are builders registered with UnityHost.RegisterScene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public GameObject[] GetRootGameObjects()
        {
            // Returns the current roots whatever Scene value it is called on, even one kept from
            // an earlier load. Unity returns only the roots of that scene.
            return UnityHost.objects.Where(g => !g.destroyed && !g.dontDestroyOnLoad && g.transform.parent == null).ToArray();
        }
    }

    public class SceneManager
    {
        class Load
        {
            internal int index;
            internal AsyncOperation operation;
            internal bool queued;
        }

        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Load> loads = new List<Load>();
        static Scene active = new Scene("");

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            LoadScene(IndexOf(sceneName));
        }

        // Outside a frame the scene loads at once; during a frame, at its end, as in Unity.
        static void LoadScene(int sceneBuildIndex)
        {
            if (Valid(sceneBuildIndex))
            {
                if (UnityHost.inStep)
                {
                    loads.Add(new Load { index = sceneBuildIndex, queued = true });
                }
                else
                {
                    Build(sceneBuildIndex);
                }
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(IndexOf(sceneName));
        }

        // Progress climbs to 0.9 over three frames; the scene then loads at the end of the first frame that allows activation.
        static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Valid(sceneBuildIndex))
            {
                return null;
            }
            var op = new AsyncOperation();
            loads.Add(new Load { index = sceneBuildIndex, operation = op });
            return op;
        }

        static int IndexOf(string sceneName)
        {
            int index = scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
            return index;
        }

        static bool Valid(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                if (index >= scenes.Count)
                {
                    Debug.LogError("Cannot load scene: Invalid scene with build index " + index);
                }
                return false;
            }
            return true;
        }

        internal static void Register(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static void Tick()
        {
            foreach (Load load in loads.Where(l => !l.queued))
            {
                AsyncOperation op = load.operation;
                // Progress rises by a fixed 0.3 per tick, whatever the scene builds, so it reaches
                // 0.9 on the third tick. In Unity it follows the real load.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                load.queued = op.progress >= 0.9f && op.allowSceneActivation;
            }
        }

        internal static void EndOfFrame()
        {
            foreach (Load load in loads.Where(l => l.queued).ToArray())
            {
                loads.Remove(load);
                Build(load.index);
                load.operation?.Finish();
            }
        }

        // Destroys the scene's roots (not DontDestroyOnLoad ones), runs the builder, then wakes what it made, as a scene load does.
        static void Build(int index)
        {
            foreach (GameObject root in active.GetRootGameObjects())
            {
                Object.DestroyNow(root);
            }
            active = new Scene(scenes[index].Key);
            UnityHost.loading++;
            try
            {
                scenes[index].Value();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                UnityHost.loading--;
            }
            foreach (Component c in UnityHost.components.ToArray())
            {
                c.Activate();
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            loads.Clear();
            active = new Scene("");
        }
    }
}
