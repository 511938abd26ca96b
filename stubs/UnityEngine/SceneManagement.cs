// Stand-in for Unity's scene management (not Unity's code): scenes come from Host.Scenes, the
// build list that the start fills; a load takes effect at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Keeps the loaded build indexes and the active one, queues each load as an AsyncOperation,
    /// and builds queued scenes from Host.Scenes when LoadPending runs.
    /// </summary>
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex;
        public string name => Host.Scenes[buildIndex].name;
    }

    public static class SceneUtility
    {
        /// <summary>
        /// Unity returns the path stored in the build settings; this stub always puts the scene's
        /// name under Assets/Scenes with a .unity extension.
        /// </summary>
        public static string GetScenePathByBuildIndex(int buildIndex) => "Assets/Scenes/" + Host.Scenes[buildIndex].name + ".unity";
    }

    public static class SceneManager
    {
        static readonly List<int> loaded = new List<int>();
        static readonly Queue<(int index, LoadSceneMode mode, AsyncOperation op)> pending = new Queue<(int, LoadSceneMode, AsyncOperation)>();
        static int active;

        public static int sceneCountInBuildSettings => Host.Scenes.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene { buildIndex = loaded.Contains(buildIndex) ? buildIndex : -1 };
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Enqueue((sceneBuildIndex, mode, op));
            return op;
        }

        /// <summary>Takes a scene's name or its path.</summary>
        public static AsyncOperation LoadSceneAsync(string scene, LoadSceneMode mode) =>
            LoadSceneAsync(Enumerable.Range(0, Host.Scenes.Count).First(i => Host.Scenes[i].name == scene || SceneUtility.GetScenePathByBuildIndex(i) == scene), mode);

        public static bool SetActiveScene(Scene scene)
        {
            if (!loaded.Contains(scene.buildIndex)) throw new ArgumentException("Scene is invalid");
            Host.building = active = scene.buildIndex;
            return true;
        }

        /// <summary>Single first destroys the loaded scenes' objects. A load asked for while a scene wakes waits for the next frame.</summary>
        internal static void LoadPending()
        {
            for (var count = pending.Count; count > 0; count--)
            {
                var (index, mode, op) = pending.Dequeue();
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var go in Host.all.Where(g => g.transform.parent is null && g.scene >= 0).ToList()) Host.DestroyNow(go);
                    loaded.Clear();
                    active = index;
                }
                loaded.Add(index);
                Host.building = index;
                Host.quiet++;
                Host.Scenes[index].build();
                Host.quiet--;
                foreach (var go in Host.all.Where(g => g.scene == index && g.transform.parent is null).ToList())
                    if (go.activeInHierarchy) Host.Activate(go, true);
                Host.building = active;
                op.isDone = true;
            }
        }
    }
}
