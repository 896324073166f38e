// Stand-in for UnityEngine.SceneManagement: a load takes effect at the start of the next frame (see Engine).
// Engine scenes are not written: a loaded scene holds what a new Unity scene holds, one camera tagged MainCamera.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>
        /// Always -1 here; Unity gives the scene's index in the build settings.
        /// </summary>
        public int buildIndex { get { return -1; } }
        public bool isLoaded { get { return name != null; } }
        public bool IsValid() { return name != null; }
        public GameObject[] GetRootGameObjects() { return Engine.Roots().Where(g => !g.keptOnLoad).ToArray(); }
    }

    public static class SceneManager
    {
        static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName, null); }
        /// <summary>
        /// The mode is ignored, so an Additive load replaces the scene; Unity keeps the open
        /// scenes.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.LoadScene(sceneName, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.LoadScene(sceneName, operation);
            return operation;
        }

        internal static void SetActive(string name) { active = new Scene { name = name }; }
        internal static void RaiseLoaded(Scene old)
        {
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            activeSceneChanged?.Invoke(old, active);
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation { get; set; } = true;
        public event System.Action<AsyncOperation> completed;
        internal void Finish()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
