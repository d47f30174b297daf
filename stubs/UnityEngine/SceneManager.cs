// Stand-in for the Unity engine: scene loading by name or build index, carried out by Engine at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(Engine.SceneIndex(sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex, "#" + sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
