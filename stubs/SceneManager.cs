// Stand-in for Unity's UnityEngine.SceneManagement: loading itself is Engine.Load.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

/// <summary>
/// Only records the name; Unity's LoadScene loads the scene itself.
/// </summary>
public static class SceneManager
{
    internal static string pending;
    internal static Scene active;
    public static void LoadScene(string sceneName) => pending = sceneName;
    public static Scene GetActiveScene() => active;
}
