/*
 * On start, hooks the Button on this object so that each click queues an EventButtonPress carrying
 * ButtonType. With no Button present, it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComponentSoundButton : MonoBehaviour
{
    public ButtonType ButtonType;

    private void Start()
    {
        var button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(() =>
            {
                EventSystem.Default.Queue(EventButtonPress.New(ButtonType));
            });
        }
    }
}
