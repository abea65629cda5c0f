/*
 * Sends link clicks in a TextPic on this object to the consent canvas, which opens its own href;
 * the clicked link's name is ignored.
 */
using NORBENIA.GDPR;
using UnityEngine;
using UnityEngine.UI.Extensions;

public class OpenUrlInHref : MonoBehaviour
{
    private TextPic textPic;

    private void Awake()
    {
        textPic = GetComponent<TextPic>();
    }

    private void OnEnable()
    {
        // Listening follows the enabled state, so a disabled object ignores clicks.
        textPic.onHrefClick.AddListener(OnHrefClick);
    }

    private void OnDisable()
    {
        textPic.onHrefClick.RemoveListener(OnHrefClick);
    }

    private void OnHrefClick(string hrefName)
    {
        // Reading instance creates a hidden canvas from Resources if none exists.
        GDPRCanvas.instance.OpenHref();
    }
}
