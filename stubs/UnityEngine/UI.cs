// Stand-in for Unity's UI components (part of the engine, not rebuilt): they keep what the scripts
// set; a click reaches a toggle as OnPointerClick, sent by the host as Unity's event system would.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public bool raycastTarget = true;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class ToggleGroup : Behaviour
    {
    }

    /// <summary>
    /// A change of isOn calls onValueChanged, as the scene wires it; turning one toggle of a group
    /// on turns the others off, and a click does not turn a group's toggle off.
    /// </summary>
    public class Toggle : MonoBehaviour
    {
        bool on;
        public ToggleGroup group;
        public Action<bool> onValueChanged;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                if (on && group)
                {
                    foreach (Toggle other in FindObjectsOfType<Toggle>().Where(t => t != this && t.group == group))
                        other.isOn = false;
                }
                onValueChanged?.Invoke(on);
            }
        }

        void OnPointerClick()
        {
            if (!(on && group))
                isOn = !on;
        }
    }
}
