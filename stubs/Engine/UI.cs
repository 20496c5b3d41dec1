// Stand-in for Unity's UI package (UnityEngine.UI): Graphic, MaskableGraphic, Image, Text, Selectable,
// Button (onClick), Slider (clamped value, onValueChanged), ScrollRect and Mask. They keep their state
// (text, colour, sprite, value) for the player and the tests; nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        public Sprite sprite;
        public Type type;
        float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }

        // The rect takes the sprite's size in pixels.
        public void SetNativeSize()
        {
            if (sprite == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A click reaches onClick only while the button is active, enabled and interactable.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable, IDragHandler
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        float min;
        float max = 1f;
        float current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }

        // Kept between minValue and maxValue; a change raises onValueChanged.
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, Mathf.Min(min, max), Mathf.Max(min, max));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        // Dragging moves the handle with the pointer along the slider's width, left to right.
        public void OnDrag(PointerEventData eventData)
        {
            RectTransform r = transform as RectTransform;
            if (IsActive() && interactable && r != null && r.rect.width > 0)
                value += eventData.delta.x / r.rect.width * (max - min);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 normalizedPosition;
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }
}
