// Stand-in for Unity's SceneManagement. What a scene holds is built by the host's code, registered with
// Host.RegisterScene under the scene's name; loads finish at the start of the next frame. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
        internal Action run;
    }

    internal static class Scenes
    {
        internal const int DontDestroyOnLoadHandle = -1;
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static readonly Dictionary<int, string> Loaded = new Dictionary<int, string>();
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        static int nextHandle, building;
        internal static int Active;

        internal static int CreationHandle => building != 0 ? building : Active;

        internal static void Reset()
        {
            Builders.Clear(); Loaded.Clear(); pending.Clear(); building = 0;
            Loaded[DontDestroyOnLoadHandle] = "DontDestroyOnLoad";
            Active = ++nextHandle;
            Loaded[Active] = "Untitled";
        }

        internal static AsyncOperation Queue(Action run)
        {
            var op = new AsyncOperation { run = run };
            pending.Add(op);
            return op;
        }

        /// <summary>
        /// allowSceneActivation is never read, so each queued load runs and sets isDone at the
        /// start of the next frame even when it is false. Unity holds such a load before
        /// activation, with isDone false, until it is set to true.
        /// </summary>
        internal static void Step()
        {
            foreach (AsyncOperation op in pending.ToList())
            {
                pending.Remove(op);
                op.run();
                op.isDone = true;
            }
        }

        internal static void Load(string name, SceneManagement.LoadSceneMode mode)
        {
            if (!Builders.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered with the host");
            if (mode == SceneManagement.LoadSceneMode.Single)
                foreach (int h in Loaded.Keys.Where(h => h != DontDestroyOnLoadHandle).ToList()) Unload(h, true);
            int handle = ++nextHandle;
            Loaded[handle] = name;
            if (mode == SceneManagement.LoadSceneMode.Single) Active = handle;
            Runtime.buildDepth++;
            building = handle;
            // what the scene's objects make as they wake is in the scene too
            try { build(); }
            finally { Runtime.EndBuild(); building = 0; }
            SceneManagement.SceneManager.RaiseLoaded(new SceneManagement.Scene(handle), mode);
        }

        internal static void Unload(int handle, bool raise)
        {
            if (!Loaded.ContainsKey(handle)) return;
            foreach (GameObject go in Runtime.Objects.Where(g => g.transform.parent == null && g.sceneHandle == handle).ToList())
                Runtime.DestroyNow(go);
            string name = Loaded[handle];
            Loaded.Remove(handle);
            if (raise) SceneManagement.SceneManager.RaiseUnloaded(new SceneManagement.Scene(handle, name));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly int handle;
        readonly string unloadedName;
        internal Scene(int handle, string name = null) { this.handle = handle; unloadedName = name; }
        public string name => Scenes.Loaded.TryGetValue(handle, out string n) ? n : unloadedName;
        public bool isLoaded => handle != 0 && Scenes.Loaded.ContainsKey(handle);
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object obj) => obj is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        internal static void RaiseLoaded(Scene s, LoadSceneMode mode) => sceneLoaded?.Invoke(s, mode);
        internal static void RaiseUnloaded(Scene s) => sceneUnloaded?.Invoke(s);
        internal static void ClearEvents() { sceneLoaded = null; sceneUnloaded = null; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
            => Scenes.Queue(() => Scenes.Load(sceneName, mode));
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            int handle = scene.GetHashCode();
            return Scenes.Queue(() => Scenes.Unload(handle, true));
        }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Scenes.Active = scene.GetHashCode();
            return true;
        }
        public static Scene GetActiveScene() => new Scene(Scenes.Active);
        public static Scene GetSceneByName(string name)
            => new Scene(Scenes.Loaded.Where(p => p.Value == name && p.Key != Scenes.DontDestroyOnLoadHandle).Select(p => p.Key).FirstOrDefault());
    }
}
