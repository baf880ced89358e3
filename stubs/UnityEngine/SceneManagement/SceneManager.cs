// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in the engine, the scene is loaded at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestScene(sceneBuildIndex);

        public static Scene GetActiveScene() => new Scene(EngineHost.ActiveScene);
    }
}
