// Stand-in for Unity's UnityEngine.UI.ScrollRect: the normalized scroll position (0 to 1; vertical 1
// is the top), kept in step with the vertical Scrollbar both ways while enabled, and onValueChanged
// when it moves; the wheel (OnScroll) moves it by scrollSensitivity pixels a step over the part of
// the content's height that the view's does not show, stopping at the ends. Content is not moved.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IScrollHandler
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private Scrollbar m_VerticalScrollbar;
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        public RectTransform content { get; set; }

        public bool horizontal { get; set; } = true;

        public bool vertical { get; set; } = true;

        public float scrollSensitivity { get; set; } = 1f;

        public Scrollbar verticalScrollbar
        {
            get { return m_VerticalScrollbar; }
            set
            {
                if (m_VerticalScrollbar)
                {
                    m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
                }
                m_VerticalScrollbar = value;
                if (m_VerticalScrollbar && isActiveAndEnabled)
                {
                    m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
                }
            }
        }

        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { SetVerticalNormalizedPosition(value); }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_VerticalScrollbar)
            {
                m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
            }
        }

        protected override void OnDisable()
        {
            if (m_VerticalScrollbar)
            {
                m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
            }
            base.OnDisable();
        }

        // The wheel turned up (positive) shows the content above.
        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || !vertical || content == null)
            {
                return;
            }
            float hidden = content.rect.height - ((RectTransform)transform).rect.height;
            if (hidden > 0f)
            {
                SetVerticalNormalizedPosition(verticalNormalizedPosition + data.scrollDelta.y * scrollSensitivity / hidden);
            }
        }

        private void SetVerticalNormalizedPosition(float value)
        {
            value = Mathf.Clamp01(value);
            if (m_NormalizedPosition.y == value)
            {
                return;
            }
            m_NormalizedPosition = new Vector2(m_NormalizedPosition.x, value);
            if (m_VerticalScrollbar)
            {
                m_VerticalScrollbar.value = value;
            }
            onValueChanged.Invoke(m_NormalizedPosition);
        }
    }
}
