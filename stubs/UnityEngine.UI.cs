// Stand-in for Unity's UI package (UnityEngine.UI): the texts, images, buttons, dropdown and input
// field that the game's scripts and the host use, with only the members they call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        int chosen;

        /// <summary>Setting another value raises onValueChanged, as Unity does.</summary>
        public int value
        {
            get { return chosen; }
            set
            {
                if (value == chosen) return;
                chosen = value;
                onValueChanged.Invoke(value);
            }
        }

        public void AddOptions(List<string> newOptions)
        {
            foreach (string option in newOptions) options.Add(new OptionData { text = option });
        }
    }

    public class InputField : Selectable
    {
        public Text textComponent;
        string typed = "";

        /// <summary>The typed text, shown in textComponent.</summary>
        public string text
        {
            get { return typed; }
            set
            {
                typed = value;
                if (textComponent) textComponent.text = value;
            }
        }
    }
}
