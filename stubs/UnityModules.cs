// Stand-in for the Unity engine's UI, scene and Unity Ads modules: only the members the scripts call.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene last asked for, for the host to build.
        public static int loadedScene = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            loadedScene = sceneBuildIndex;
            Engine.End();
        }
    }
}

namespace UnityEngine.Advertisements
{
    // Unity Ads, an ad service: only started.
    public static class Advertisement
    {
        public static bool isInitialized;
        public static void Initialize(string gameId) => isInitialized = true;
    }
}
