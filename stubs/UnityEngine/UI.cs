// Stand-in for Unity's UI (UnityEngine.UI) and scene loading (UnityEngine.SceneManagement): plain objects that
// keep what is set on them, and scene loads that the player loop carries out at the end of the frame.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Font font;
        public Color32 color;
        public TextAnchor alignment;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Unity takes this from targetGraphic. Here it is the object's own Image.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get { return Engine.sceneIndex; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
