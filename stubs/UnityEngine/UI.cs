// Stand-in for Unity's UnityEngine.UI (Graphic, Image, RawImage, Text, Selectable, Button, Slider, ScrollRect)
// and UnityEngine.CanvasGroup: plain components that hold their values, no layout or rendering.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Plain components that keep their values; no layout or drawing.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// There is no interactable flag here, unlike Unity, so a Button reacts to a click whenever it
    /// is enabled and active in the hierarchy.
    /// </summary>
    public class Selectable : Behaviour
    {
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] internal float minValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] float m_Value;
        // Wired by the scene builder (the inspector's On Value Changed); raised when value changes.
        [SerializeField] internal UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float maxValue
        {
            get => m_MaxValue;
            set { m_MaxValue = value; this.value = m_Value; }
        }

        public float value
        {
            get => m_Value;
            set
            {
                float v = value < minValue ? minValue : value > m_MaxValue ? m_MaxValue : value;
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition = 1f;
    }
}
