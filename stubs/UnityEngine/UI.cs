// Stand-in for the Unity engine: written from the calls in src/, not the maker's code.
// UI sliders and texts, and scene loading.
using System;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue = 0, maxValue = 1;
        float current;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        // Takes effect at the end of the frame: the host's builder for that name makes it anew.
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
