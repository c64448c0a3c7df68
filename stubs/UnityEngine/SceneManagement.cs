// A stand-in for the Unity engine's scene loading.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement;

public record struct Scene(string name, int buildIndex);

public static class SceneManager
{
    private static int active;

    public static Scene GetActiveScene() => new Scene(Host.scenes[active].name, active);

    public static void LoadScene(string sceneName) => LoadScene(Array.FindIndex(Host.scenes, s => s.name == sceneName));

    // The old scene goes, but for what DontDestroyOnLoad kept and what hangs under it.
    public static void LoadScene(int sceneBuildIndex)
    {
        Host.objects.RemoveAll(o => !Host.objects.Any(k => k.kept && o.IsUnder(k.transform)));
        active = sceneBuildIndex;
        Host.scenes[sceneBuildIndex].build();
    }
}
