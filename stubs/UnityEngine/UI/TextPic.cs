// Stand-in for Unity UI Extensions' TextPic (rich text with links): a click invokes onHrefClick with the first <a href=...> name in its text.
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class TextPic : MaskableGraphic, IPointerClickHandler
    {
        public class HrefClickEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected string m_Text = string.Empty;

        public HrefClickEvent onHrefClick = new HrefClickEvent();

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Match href = Regex.Match(m_Text ?? string.Empty, "<a href=\"?([^\">]*)\"?>");
            if (href.Success)
            {
                onHrefClick.Invoke(href.Groups[1].Value);
            }
        }
    }
}
