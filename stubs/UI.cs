// Stand-in for the Unity engine's UI (UnityEngine.UI): what a widget shows, with nothing drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value, maxValue = 1;
    }

    public class Image : Component { }

    public class Button : Component { }
}
