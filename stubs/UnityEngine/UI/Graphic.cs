// Stand-in for Unity UI (uGUI) graphics: Graphic, MaskableGraphic and Image keep their color and sprite; nothing is drawn.
namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
        Layout
    }

    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual void Rebuild(CanvasUpdate update)
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }
}
