// Stand-in for Unity's UnityEngine.UI layout and canvas helpers (LayoutGroup, Horizontal- and
// VerticalLayoutGroup, GridLayoutGroup, ContentSizeFitter, Mask, CanvasScaler, GraphicRaycaster,
// Dropdown): their settings are stored; no layout, masking, scaling or raycasting is computed, but for
// the height a ContentSizeFitter gives a vertical group (below).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    // With verticalFit PreferredSize over a VerticalLayoutGroup, the height is set after Update to the
    // group's preferred height: its active children's heights (their own, as with childControlHeight
    // off) and the spacing between them.
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize
        }

        public FitMode verticalFit { get; set; }

        protected virtual void LateUpdate()
        {
            VerticalLayoutGroup group = GetComponent<VerticalLayoutGroup>();
            if (verticalFit != FitMode.PreferredSize || group == null || !group.enabled)
                return;
            float height = 0f;
            int count = 0;
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    height += ((RectTransform)child).rect.height;
                    count++;
                }
            }
            RectTransform rt = (RectTransform)transform;
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, height + group.spacing * Mathf.Max(0, count - 1));
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible,
            FixedColumnCount,
            FixedRowCount
        }

        private int m_ConstraintCount = 2;

        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);

        public Vector2 spacing { get; set; }

        public Constraint constraint { get; set; }

        // Unity keeps the count at one or more.
        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Mathf.Max(1, value); }
        }
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight,
            Expand,
            Shrink
        }

        public ScaleMode uiScaleMode { get; set; }

        public float referencePixelsPerUnit { get; set; } = 100f;

        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);

        public ScreenMatchMode screenMatchMode { get; set; }

        public float matchWidthOrHeight { get; set; }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
    }

    public class Dropdown : Selectable
    {
    }
}
