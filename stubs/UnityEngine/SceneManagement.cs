// Stands in for Unity's SceneManager: scenes are builders the host registers; a load destroys the scene's objects
// (not those kept by DontDestroyOnLoad) and runs the builder at the start of the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string sceneName;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;
        static AsyncOperation pendingAsync;
        static Scene active = new Scene("");

        internal static void Register(string name, Action build)
        {
            builders[name] = build;
        }

        internal static void ClearPending()
        {
            pending = null;
            pendingAsync = null;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            if (Known(sceneName))
            {
                pending = sceneName;
                pendingAsync = null;
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName))
            {
                return null;
            }
            pending = null;
            pendingAsync = new AsyncOperation { sceneName = sceneName };
            return pendingAsync;
        }

        static bool Known(string sceneName)
        {
            if (builders.ContainsKey(sceneName))
            {
                return true;
            }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static void ProcessPending()
        {
            if (pending != null)
            {
                string name = pending;
                pending = null;
                Load(name);
            }
            if (pendingAsync != null)
            {
                AsyncOperation op = pendingAsync;
                if (!op.allowSceneActivation)
                {
                    op.progress = 0.9f;
                    return;
                }
                pendingAsync = null;
                Load(op.sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static void Load(string name)
        {
            Runtime.DestroyScene();
            active = new Scene(name);
            builders[name]();
        }
    }
}
