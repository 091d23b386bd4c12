// Stand-in for the game engine's scene manager (UnityEngine.SceneManagement): the host gives the
// build list; a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public class AsyncOperation
    {
        public bool isDone => true;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.SceneCount;
        public static Scene GetActiveScene() =>
            new Scene { buildIndex = Engine.ActiveScene, name = Engine.ActiveScene < 0 ? "" : System.Linq.Enumerable.ElementAt(Engine.SceneNames, Engine.ActiveScene) };
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.RequestScene(sceneName); return new AsyncOperation(); }
    }
}
