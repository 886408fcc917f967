// Stand-in for the Unity engine's UI: texts, images, buttons and sliders hold what the screen shows.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public TextAnchor alignment { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    /// <summary>
    /// A bar whose value stays between 0 and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        float current;
        float maximum = 1;

        public float maxValue
        {
            get => maximum;
            set
            {
                maximum = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set => current = System.Math.Clamp(value, 0, maximum);
        }
    }
}
