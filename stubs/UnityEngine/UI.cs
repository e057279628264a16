// Stand-in for the Unity engine: UI components, pointer events, events and TextMeshPro text.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity, this stub's Slider does not clamp the value to minValue..maxValue (0 to 1 by
    /// default); like Unity, it skips setting a value equal to the current one.
    /// </summary>
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        private float current;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// A change calls onValueChanged, as a slider moved by hand does.
        /// </summary>
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
        }

        private int current;

        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        /// <summary>
        /// Clamped to the options; a change calls onValueChanged.
        /// </summary>
        public int value
        {
            get => current;
            set
            {
                int clamped = System.Math.Max(0, System.Math.Min(value, options.Count - 1));
                if (current == clamped) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        public void ClearOptions() => options.Clear();

        public void AddOptions(List<string> texts) => texts.ForEach(t => options.Add(new OptionData { text = t }));

        /// <summary>
        /// This is empty in the stub, while Unity's Dropdown redraws its caption here from the
        /// selected option.
        /// </summary>
        public void RefreshShownValue()
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerEnter;
        public GameObject pointerClick;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private System.Action listeners;

        public void AddListener(System.Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private System.Action<T0> listeners;

        public void AddListener(System.Action<T0> call) => listeners += call;
        public void Invoke(T0 arg) => listeners?.Invoke(arg);
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
