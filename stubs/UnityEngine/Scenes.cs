// Stand-in for UnityEngine.SceneManagement: scenes registered by the host in build order, each
// built in code; a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static int active = -1, pending = -1;

        static int IndexOf(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0)
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            return index;
        }

        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < scenes.Count)
                pending = sceneBuildIndex;
            else if (sceneBuildIndex >= scenes.Count)
                Debug.Log("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            int index = IndexOf(sceneName);
            if (index < 0)
                return null;
            var operation = new AsyncOperation { scene = index };
            loading.Add(operation);
            return operation;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active < 0 ? "" : scenes[active].name };
        }

        internal static void EndOfFrame()
        {
            foreach (var operation in loading.ToList())
            {
                // Progress rises by a fixed 0.3 at each end of frame whatever the scene, so a load
                // with activation allowed takes effect at the third end of frame; Unity's progress
                // follows the real loading work.
                operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                if (operation.allowSceneActivation && operation.progress >= 0.9f)
                {
                    loading.Remove(operation);
                    operation.progress = 1f;
                    pending = operation.scene;
                }
            }
            if (pending < 0)
                return;
            int index = pending;
            pending = -1;
            foreach (var go in Engine.objects.Where(go => go.transform.parent == null && !go.kept).ToList())
                Engine.DestroyNow(go);
            active = index;
            Engine.Build(scenes[index].build);
        }
    }
}
