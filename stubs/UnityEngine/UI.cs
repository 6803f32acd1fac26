// Stand-in for Unity's UnityEngine.UI: Text, Image, Button, Slider, Dropdown, InputField,
// LayoutElement and GridLayoutGroup, with the values the scripts set and read.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color;
        public int fontSize;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick { get; } = new UnityEvent();
        /// <summary>
        /// Found with GetComponent here, unlike Unity, where image is the button's target graphic.
        /// </summary>
        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour
    {
        [SerializeField] private float sliderValue;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get => sliderValue;
            set
            {
                // Clamps to a fixed 0 to 1 range in this stub, unlike Unity, which clamps to the
                // slider's minValue and maxValue.
                value = System.Math.Clamp(value, 0f, 1f);
                if (value == sliderValue)
                    return;
                sliderValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Behaviour
    {
        public List<string> options = new List<string>();
        [SerializeField] private int dropdownValue;
        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

        public int value
        {
            get => dropdownValue;
            set
            {
                value = System.Math.Max(0, System.Math.Min(value, options.Count - 1));
                if (value == dropdownValue)
                    return;
                dropdownValue = value;
                onValueChanged.Invoke(value);
            }
        }

        public void AddOptions(List<string> options) => this.options.AddRange(options);
    }

    public class InputField : Behaviour
    {
        [SerializeField] private string fieldText = string.Empty;
        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();

        public string text
        {
            get => fieldText;
            set
            {
                if (value == fieldText)
                    return;
                fieldText = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class LayoutElement : Behaviour
    {
        public float preferredHeight;
        public float preferredWidth;
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize;
    }
}
