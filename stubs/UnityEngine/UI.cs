// Stand-in for Unity's UI components (UnityEngine.UI): the values the scripts set and read.
// Nothing is drawn and nothing is tapped here; a test calls the handler a button would.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color32 color = new Color32(255, 255, 255, 255);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Dropdown : Behaviour
    {
        public int value;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
