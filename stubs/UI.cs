// Stands in for the Unity engine: its UI text and scene loading, as the scripts in src/ call them.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int index) => Engine.next = index;
        public static void LoadScene(string name) => LoadScene(Engine.scenes.FindIndex(s => s.name == name));
    }
}
