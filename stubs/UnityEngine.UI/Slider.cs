// Stand-in for Unity's UnityEngine.UI.Slider: value is kept between 0 and maxValue, and a change raises onValueChanged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();

        private float m_MaxValue = 1f;
        private float m_Value;

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                // As Unity does: the value is clamped again to the new range
                this.value = m_Value;
            }
        }

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = value < 0f ? 0f : value;
                if (v > m_MaxValue)
                    v = m_MaxValue;
                if (v == m_Value)
                    return;
                m_Value = v;
                onValueChanged.Invoke(m_Value);
            }
        }
    }
}
