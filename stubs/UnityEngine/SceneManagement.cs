// Stand-in for UnityEngine.SceneManagement.SceneManager: a scene is built by the host (Engine.SceneBuilder).
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.LoadScene(sceneName); }
    }
}
