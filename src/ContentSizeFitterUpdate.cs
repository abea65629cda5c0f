/*
 * Each frame, in edit mode and play mode, this component sets its RectTransform's width to the sum
 * of its direct children's widths and leaves the height unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ContentSizeFitterUpdate : MonoBehaviour
{
    private RectTransform tr;
    private float currentWidth;
    private float currentHeight;

    private void OnEnable()
    {
        tr = GetComponent<RectTransform>();

        // Seeds the cached width so that Update only resizes once the children's total width
        // differs from it.
        currentWidth = tr.rect.width;
    }

    // Update is called once per frame
    void Update()
    {
        float width = GetWidth();

        if (width != currentWidth)
        {
            currentWidth = width;
            // sizeDelta equals the size only while both anchors coincide; the current rect height
            // is passed back unchanged.
            tr.sizeDelta = new Vector2(width, tr.rect.height); // update the sie
        }
    }

    private float GetWidth()
    {
        float width = 0f;

        for (int i = 0; i < tr.childCount; i++)
        {
            // childCount includes inactive children, so their widths are counted too.
            width += tr.GetChild(i).rectTransform().rect.width;
        }

        return width;
    }
}
