// Stand-in for Unity's UI package (UnityEngine.UI): the graphics that src/ sets, holding their state.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public float fillAmount { get; set; } = 1;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}
