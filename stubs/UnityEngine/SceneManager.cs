// Stand-in for Unity's scene management: scenes are the names in the build's list that the host
// gave; loading one switches at the end of the frame (see Host).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.scene }; }
        public static void LoadScene(int sceneBuildIndex) { Host.Load(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.LoadAsync(sceneBuildIndex); }
    }
}
