// Stand-in for the Unity engine: scene loading. A scene is the builder the host registered for it.
using System.Linq;
using UnityEngine;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active;
        private static Scene? pending;
        private static AsyncOperation pendingAsync;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The load happens at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => pending = ByIndex(sceneBuildIndex);

        public static void LoadScene(string sceneName)
        {
            int index = Host.scenes.FindIndex(s => s.name == sceneName);
            pending = new Scene { name = sceneName, buildIndex = index };
        }

        /// <summary>
        /// Progress grows over the next frames; at 0.9 the scene loads and the operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pendingAsync = new AsyncOperation();
            pending = ByIndex(sceneBuildIndex);
            return pendingAsync;
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            pendingAsync = null;
        }

        private static Scene ByIndex(int index) =>
            new Scene { name = index < Host.scenes.Count ? Host.scenes[index].name : index.ToString(), buildIndex = index };

        /// <summary>
        /// A load drops every object but the kept ones, then runs the scene's builder.
        /// </summary>
        internal static void Advance()
        {
            if (pending == null) return;
            if (pendingAsync != null && pendingAsync.progress < 0.9f)
            {
                pendingAsync.progress += 0.3f;
                return;
            }
            Scene scene = pending.Value;
            AsyncOperation operation = pendingAsync;
            pending = null;
            pendingAsync = null;
            foreach (GameObject go in Host.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Host.DestroyNow(go);
            active = scene;
            if (scene.buildIndex >= 0 && scene.buildIndex < Host.scenes.Count && Host.scenes[scene.buildIndex].build != null) Host.Build(Host.scenes[scene.buildIndex].build);
            if (operation != null)
            {
                operation.progress = 1;
                operation.isDone = true;
            }
        }
    }
}
