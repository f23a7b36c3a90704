// Stand-in for Unity's UnityEngine.UI.InputField: text, its placeholder Text child and onEndEdit.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public SubmitEvent onEndEdit = new SubmitEvent();
        public string text = "";

        private Graphic m_Placeholder;

        // The scene's InputField has a "Placeholder" child with a Text; it is made on first use
        public Graphic placeholder
        {
            get
            {
                if (m_Placeholder == null)
                {
                    GameObject go = new GameObject("Placeholder");
                    go.transform.SetParent(transform, false);
                    m_Placeholder = go.AddComponent<Text>();
                }
                return m_Placeholder;
            }
        }
    }
}
