// Stand-in for Unity's UI, scene and Ads modules: what the scripts and a host call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene last asked for, for the host to build.
        public static string requested;

        public static void LoadScene(string sceneName)
        {
            // Unity loads the scene; this only clears objects and records its name.
            GameObject.scene.Clear();
            requested = sceneName;
            System.Console.WriteLine("LoadScene " + sceneName);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
