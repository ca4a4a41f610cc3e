// Stand-in for Unity's UI package (UnityEngine.UI): Selectable, Button, Toggle, ToggleGroup and Slider with their values.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class Button : Selectable
    {
    }

    public class Toggle : Selectable
    {
        private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            // In this stub the setter only stores the flag; Unity's Toggle also switches off the
            // other toggles of its group and raises onValueChanged.
            set { m_IsOn = value; }
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        private readonly List<Toggle> m_Toggles = new List<Toggle>();

        public void RegisterToggle(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
                m_Toggles.Add(toggle);
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            if (toggle == null || !m_Toggles.Contains(toggle))
                throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
            foreach (var other in m_Toggles.ToArray())
            {
                if (other != toggle)
                    other.isOn = false;
            }
        }
    }

    public class Slider : Selectable
    {
        private float m_Value;

        // The range is the engine's default, 0 to 1.
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
