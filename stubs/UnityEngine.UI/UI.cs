// Stand-in for Unity's UI library, only what the game's scripts use: a text label and a slider.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}
