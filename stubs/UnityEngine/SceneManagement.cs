/*
 * Engine stand-in: UnityEngine.SceneManagement. Not the engine: a scene is the layout that the
 * player registered for its index (Engine.AddScene); a load takes effect at the end of the frame.
 */
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.DueScene(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.ActiveScene }; }
    }
}
