// Stand-in for the Unity engine's scene loading. The scenes are not files here: at each load the
// sceneLoaded event lets the host build the named scene in code.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene current;
        static string pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static Scene GetSceneAt(int index) { return current; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            current = new Scene { name = pending };
            pending = null;
            foreach (var go in Engine.objects.Where(g => !g.keptOnLoad).ToArray()) Engine.DestroyNow(go);
            RenderSettings.skybox = null;
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            Engine.BeginLoad();
            try { sceneLoaded?.Invoke(current, LoadSceneMode.Single); }
            finally { Engine.EndLoad(); }
        }
    }
}
