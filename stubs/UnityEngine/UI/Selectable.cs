// Stand-in for Unity UI (uGUI) controls: Button holds its onClick event, Toggle its isOn state and onValueChanged event, a ToggleGroup keeps one of its toggles on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField] private bool m_IsOn;

        [SerializeField] private ToggleGroup m_Group;

        public ToggleGroup group
        {
            get { return m_Group; }
            set { m_Group = value; }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                // Unity's ToggleGroup has an allowSwitchOff setting; this group always acts as if
                // it were false, so switching off the only toggle that is on turns it back on.
                if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled && (m_IsOn || !m_Group.AnyTogglesOn()))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        private IEnumerable<Toggle> Toggles => Host.LiveObjects().SelectMany(o => o.GetComponents<Toggle>()).Where(t => t.group == this && t.isActiveAndEnabled);

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var other in Toggles.Where(t => t != toggle))
            {
                other.isOn = false;
            }
        }

        public bool AnyTogglesOn() => Toggles.Any(t => t.isOn);
    }
}
