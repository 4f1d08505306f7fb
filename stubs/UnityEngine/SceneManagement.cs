// Stand-in for UnityEngine.SceneManagement: loading a scene destroys the objects of the one before
// (but those kept with DontDestroyOnLoad) and names the active scene. No scene file is read.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene active = new Scene { name = string.Empty };

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in new List<GameObject>(UnityHost.objects))
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                    Object.Destroy(go);
            active = new Scene { name = sceneName };
        }
    }
}
