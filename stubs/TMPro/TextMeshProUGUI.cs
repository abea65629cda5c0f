// Stand-in for TextMesh Pro (a text renderer): TextMeshProUGUI keeps the text it is given.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }
}
