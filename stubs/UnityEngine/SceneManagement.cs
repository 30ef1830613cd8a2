// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built by code the host registers
// by name (the stand-in's build settings), loaded at the end of a frame, async ones a frame or so later.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal SceneManagement.LoadSceneMode mode;
        internal int frames;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal sealed class Data
        {
            internal readonly string name;
            internal Data(string name) { this.name = name; }
        }

        internal readonly Data data;
        internal Scene(Data data) { this.data = data; }

        public string name { get { return data?.name; } }
        public bool isLoaded { get { return data != null && SceneManager.loaded.Contains(data); } }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> registered = new Dictionary<string, Action>();
        internal static readonly List<Scene.Data> loaded = new List<Scene.Data>();
        internal static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        internal static Scene.Data dontDestroy = new Scene.Data("DontDestroyOnLoad");
        internal static Scene.Data active = new Scene.Data("Untitled");

        public static int sceneCount { get { return loaded.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene(loaded[index]); }
        public static Scene GetActiveScene() { return new Scene(active); }
        public static Scene GetSceneByName(string name) { return new Scene(loaded.FirstOrDefault(s => s.name == name)); }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            active = scene.data;
            return true;
        }

        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = Queue(sceneName, mode);
            if (op != null) op.frames = 0;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Queue(sceneName, mode);
        }

        static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            if (sceneName == null || !registered.ContainsKey(sceneName))
            {
                Debug.LogError(string.Format("Scene '{0}' couldn't be loaded because it has not been added to the build settings", sceneName));
                return null;
            }
            AsyncOperation op = new AsyncOperation { sceneName = sceneName, mode = mode, frames = 2 };
            pending.Add(op);
            return op;
        }

        /// <summary>Called at the end of each frame: advances the loads in progress.</summary>
        internal static void Process()
        {
            foreach (AsyncOperation op in pending.ToList())
            {
                if (op.frames > 0)
                {
                    op.frames--;
                    // Progress follows a fixed count of frames, not the work done as in Unity.
                    // Starting from 2 frames, the first end of frame gives 0.9 / 2 = 0.45 and the
                    // second gives 0.9. The third loads the scene and sets 1. LoadScene's count of
                    // 0 loads at the first end of frame.
                    op.progress = 0.9f / (op.frames + 1);
                    continue;
                }
                pending.Remove(op);
                Load(op.sceneName, op.mode);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        /// <summary>Destroys what is not kept (single mode), builds the scene with no messages, then wakes its
        /// objects in the order made.</summary>
        internal static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in Engine.all.ToList())
                    if (go && go.sceneData != dontDestroy && go.transform.parent == null) Engine.DestroyNow(go);
                foreach (GameObject go in Engine.all.ToList())
                    if (go && go.sceneData != dontDestroy) Engine.DestroyNow(go);
                loaded.Clear();
            }
            Scene.Data scene = new Scene.Data(sceneName);
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single) active = scene;
            Engine.building = scene;
            try { registered[sceneName](); }
            catch (Exception e) { Debug.LogException(e); }
            finally { Engine.building = null; }
            foreach (GameObject go in Engine.all.ToList())
                if (go && go.sceneData == scene && go.activeInHierarchy) Engine.ActivateComponents(go);
        }

        internal static void Reset()
        {
            registered.Clear();
            loaded.Clear();
            pending.Clear();
            dontDestroy = new Scene.Data("DontDestroyOnLoad");
            active = new Scene.Data("Untitled");
        }
    }
}
