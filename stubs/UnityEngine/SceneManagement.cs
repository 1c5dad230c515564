// Plain stand-in for part of the Unity engine: UnityEngine.SceneManagement (SceneManager, Scene).
// Scenes are builders registered with Host.RegisterScene.
// Written for this project from Unity's documented behaviour; it is not Unity's code.

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string nameField;

        public string name
        {
            get { return nameField; }
        }
    }

    public static class SceneManager
    {
        // During a frame the load happens at the end of that frame; outside a frame, at once.
        public static void LoadScene(string sceneName)
        {
            Host.RequestSceneLoad(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { nameField = Host.activeSceneName };
        }
    }
}
