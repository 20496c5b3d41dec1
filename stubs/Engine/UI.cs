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
        public Sprite sprite;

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
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable, IDragHandler
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        // Kept between 0 and 1; a change raises onValueChanged.
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        // Dragging moves the handle with the pointer along the slider's width, left to right.
        public void OnDrag(PointerEventData eventData)
        {
            RectTransform r = transform as RectTransform;
            if (IsActive() && r != null && r.rect.width > 0)
                value += eventData.delta.x / r.rect.width;
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool horizontal = true;
    }

    public class Mask : UIBehaviour { }
}
