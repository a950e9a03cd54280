/*
 * Stand-in for the Unity engine's UI components: Image, Text, Button and Outline. Nothing is drawn.
 */
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f);

        /// <summary> Nothing is drawn, so the alpha is set at once. </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var c = color;
            c.a = alpha;
            color = c;
        }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Outline : Behaviour
    {
    }
}
