// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): texts, images, sliders, toggles, UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added in code are not serialised: a copy made by Instantiate has none.
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> _calls;
        List<UnityAction<T0>> calls { get { return _calls ?? (_calls = new List<UnityAction<T0>>()); } }

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.RemoveAll(c => c.Equals(call)); }
        public void RemoveAllListeners() { calls.Clear(); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Math.Clamp(value, 0f, 1f); } }
    }

    public class Slider : MonoBehaviour
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        SliderEvent m_OnValueChanged = new SliderEvent(); // listeners are not copied by Instantiate

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        // Setting a different value calls the listeners.
        public virtual float value
        {
            get { return m_Value; }
            set
            {
                // Unity's Slider clamps to its minValue to maxValue range, 0 to 1 by default, and
                // may round it; here there is no range and any value is stored as given.
                if (m_Value == value) return;
                m_Value = value;
                m_OnValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        ToggleEvent m_OnValueChanged = new ToggleEvent(); // listeners are not copied by Instantiate

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        // Setting a different value calls the listeners.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        // A click flips it.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled) isOn = !isOn;
        }
    }
}
