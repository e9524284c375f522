// Stand-in for Unity's UnityEngine.UI Slider and Scrollbar: values kept in range (Slider: minValue to
// maxValue, rounded with wholeNumbers; Scrollbar: 0 to 1 in numberOfSteps steps), onValueChanged
// fired when the value changes. Dragging by pointer position is not modelled.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_MinValue;
        private float m_MaxValue = 1f;
        private bool m_WholeNumbers;
        private float m_Value;

        public RectTransform fillRect { get; set; }

        public RectTransform handleRect { get; set; }

        // Changing the range or rounding applies it to the current value at once, as Unity does.
        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue != value)
                {
                    m_MinValue = value;
                    Set(m_Value);
                }
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue != value)
                {
                    m_MaxValue = value;
                    Set(m_Value);
                }
            }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                if (m_WholeNumbers != value)
                {
                    m_WholeNumbers = value;
                    Set(m_Value);
                }
            }
        }

        public virtual float value
        {
            get { return wholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = Mathf.Clamp(input, minValue, maxValue);
            if (wholeNumbers)
            {
                newValue = Mathf.Round(newValue);
            }
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            if (sendCallback)
            {
                onValueChanged.Invoke(newValue);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float m_Value;

        public RectTransform handleRect { get; set; }

        public float value
        {
            get
            {
                if (numberOfSteps > 1)
                {
                    return Mathf.Round(m_Value * (numberOfSteps - 1)) / (numberOfSteps - 1);
                }
                return m_Value;
            }
            set { Set(value); }
        }

        public int numberOfSteps { get; set; }

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        // The event reports the stepped value and fires only when that value changes.
        private void Set(float input, bool sendCallback = true)
        {
            float oldValue = value;
            m_Value = Mathf.Clamp01(input);
            if (value != oldValue && sendCallback)
            {
                onValueChanged.Invoke(value);
            }
        }
    }
}
