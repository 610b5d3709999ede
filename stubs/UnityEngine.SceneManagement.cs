// Stand-in for UnityEngine.SceneManagement, not Unity: no scene is written, so a load keeps its name.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }

public static class SceneManager
{
    public static readonly List<string> loadedScenes = new();

    // Unity unloads the scenes that a single load replaces.
    public static void LoadScene(string sceneName, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Single)
        {
            loadedScenes.Clear();
            PlayerLoop.Clear();
        }
        loadedScenes.Add(sceneName);
    }
}
