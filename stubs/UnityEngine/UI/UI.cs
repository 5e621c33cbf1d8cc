// Stand-in for Unity's UI components (UnityEngine.UI): they hold their values; texts and images
// render nothing, and the printed screen shows each active text.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color( 1f, 1f, 1f, 1f );
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public HorizontalWrapMode horizontalOverflow;

        /// <summary>A fixed-width estimate: half the font size a character, 1.2 font sizes a line.</summary>
        public float preferredWidth { get { return ( text ?? "" ).Length * fontSize * 0.5f; } }
        public float preferredHeight { get { return ( ( text ?? "" ).Split( '\n' ).Length ) * fontSize * 1.2f; } }

        internal override string screen_line() { return text; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class RectMask2D : MonoBehaviour { }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
