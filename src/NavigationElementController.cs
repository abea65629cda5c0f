/*
 * Button that queues an event to open the panel chosen in NavigateTo when it is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class NavigationElementController : MonoBehaviour
{
    [SerializeField] private PanelType NavigateTo;

    private void Start()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(Navigate);
    }

    private void Navigate()
    {
        EventSystem.Default.Queue(Events.UI.OpenPanel(NavigateTo));
    }
}
