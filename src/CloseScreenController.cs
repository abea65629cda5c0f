/*
 * Button that queues a ClosePanel UI event on the shared event system when it is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CloseScreenController : MonoBehaviour
{
    private void Start()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(Close);
    }

    private void Close()
    {
        EventSystem.Default.Queue(Events.UI.ClosePanel);
    }
}
