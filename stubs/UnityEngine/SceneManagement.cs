// A plain stand-in for Unity's engine (UnityEngine.SceneManagement), not the engine: scenes without scene files.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // Scene names in the order they were first loaded; the first scene is "Main".
        internal static readonly List<string> names = new List<string> { "Main" };
        internal static int active;
        internal static string pending;

        public static Scene GetActiveScene() => new Scene { name = names[active], buildIndex = active };
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(string sceneName, LoadSceneMode mode) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex < names.Count ? names[sceneBuildIndex] : "Scene " + sceneBuildIndex;

        // At the end of the frame: every scene object not kept with DontDestroyOnLoad goes; the new scene is empty.
        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (var g in Object.objects.ToArray())
                if (!g.destroyed && !g.prefab && !g.keep && g.transform.parent is null) Object.Kill(g);
            if (!names.Contains(name)) names.Add(name);
            active = names.IndexOf(name);
        }
    }
}
