// A stand-in for the Unity engine: the UI, its events and the event system's handler interfaces.
// Nothing is drawn; the host reads what the scripts set and calls the handlers as the event system would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public class CanvasRenderer
    {
        internal float alpha = 1;

        public float GetAlpha() => alpha;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        float targetAlpha = 1, fadeSpeed;

        public Color color = Color.white;
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        // Fades the drawn alpha to alpha over duration seconds.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            targetAlpha = alpha;
            fadeSpeed = duration > 0 ? System.Math.Abs(alpha - canvasRenderer.alpha) / duration : float.PositiveInfinity;
        }

        internal override void Tick(float deltaTime, float unscaledDeltaTime)
        {
            // This stub always steps by unscaled time and ignores ignoreTimeScale, unlike Unity,
            // which follows scaled time when ignoreTimeScale is false.
            float step = fadeSpeed * unscaledDeltaTime;
            float a = canvasRenderer.alpha;
            canvasRenderer.alpha = System.Math.Abs(targetAlpha - a) <= step ? targetAlpha : a + System.Math.Sign(targetAlpha - a) * step;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        /// <summary>
        /// A plain field here: nothing clamps value to maxValue, unlike Unity's Slider, which
        /// clamps it on set.
        /// </summary>
        public float value;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public int pointerId;
        public GameObject pointerDrag;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
