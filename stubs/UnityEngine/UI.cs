// Stand-in for Unity's UI (UnityEngine.UI, Canvas, CanvasGroup, fonts): state only; a Text prints "<object name>: <text>" when its text changes while shown, and when it becomes shown.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine {
    // The scripts copy these from one Text to another and name no value.
    public enum FontStyle { }
    public enum TextAnchor { }

    public class Font : Object { }

    public class Canvas : Behaviour {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI {
    public class Graphic : MonoBehaviour {
        public Color color = Color.white;
        public Material material;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic {
        string _text = "";
        public Font font;
        public int fontSize = 14, resizeTextMinSize = 10, resizeTextMaxSize = 40;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool resizeTextForBestFit, supportRichText = true;

        public string text {
            get => _text;
            set => _text = Engine.Show(this, _text, value);
        }
    }

    public class Image : MaskableGraphic {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : MonoBehaviour {
        public bool interactable = true;
    }

    // A click (pointer click or the host's "click NAME") invokes onClick.
    public class Button : Selectable, IPointerClickHandler {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData p_eventData) {
            if(interactable && isActiveAndEnabled) {
                onClick.Invoke();
            }
        }
    }

    // Dragging moves the content with the pointer (no inertia, no elasticity); a moved content invokes onValueChanged in LateUpdate.
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content;
        public bool vertical = true;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        Vector3 _prev;

        // Width the content can scroll: content width minus view width.
        float Range => content.rect.width - ((RectTransform)transform).rect.width;

        // 0 puts the content's left edge on the view's, 1 its right edge.
        public float horizontalNormalizedPosition {
            get {
                float range = Range;
                return range == 0 ? 0 : 0.5f - content.localPosition.x / range;
            }
            set {
                Vector3 p = content.localPosition;
                p.x = (0.5f - value) * Range;
                content.localPosition = p;
            }
        }

        public void OnBeginDrag(PointerEventData p_eventData) {
            velocity = Vector2.zero;
        }

        public void OnDrag(PointerEventData p_eventData) {
            Vector3 p = content.localPosition;
            p.x += p_eventData.delta.x;
            if(vertical) {
                p.y += p_eventData.delta.y;
            }
            content.localPosition = p;
        }

        public void OnEndDrag(PointerEventData p_eventData) { }

        void LateUpdate() {
            if(content != null && content.localPosition != _prev) {
                _prev = content.localPosition;
                onValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, 0));
            }
        }
    }
}

namespace UnityEngine.EventSystems {
    public class EventSystem : MonoBehaviour { }

    public class BaseEventData {
        public BaseEventData(EventSystem p_eventSystem) { }
    }

    public class PointerEventData : BaseEventData {
        public Vector2 delta;

        public PointerEventData(EventSystem p_eventSystem) : base(p_eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler {
        void OnPointerDown(PointerEventData p_eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler {
        void OnPointerUp(PointerEventData p_eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler {
        void OnPointerClick(PointerEventData p_eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler {
        void OnBeginDrag(PointerEventData p_eventData);
    }

    public interface IDragHandler : IEventSystemHandler {
        void OnDrag(PointerEventData p_eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler {
        void OnEndDrag(PointerEventData p_eventData);
    }
}
