// Stand-in for NGUI's UIScrollView: scrolls its content (its children's widgets) inside the UIPanel on the same
// object by moving the panel's clip offset and its own position against each other.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;

    UIPanel panel { get { return GetComponent<UIPanel>(); } }

    Vector2 ViewSize
    {
        get
        {
            UIPanel p = panel;
            return p == null ? Vector2.zero : new Vector2(p.clipRange.z, p.clipRange.w);
        }
    }

    // The content is taller than the view, so there is something to scroll.
    public bool shouldMoveVertically
    {
        get { return Mathf.FloorToInt(NGUIMath.CalculateRelativeWidgetBounds(transform).size.y - ViewSize.y + 0.5f) > 0; }
    }

    // 0..1 from the content's top-left to its bottom-right edge.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel p = panel;
        if (p == null)
            return;
        Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(transform).size;
        Vector2 view = ViewSize;
        Vector2 offset = new Vector2(x * Mathf.Max(0f, size.x - view.x), -y * Mathf.Max(0f, size.y - view.y));
        Vector2 old = p.clipOffset;
        transform.localPosition = transform.localPosition + new Vector3(old.x - offset.x, old.y - offset.y, 0f);
        p.clipOffset = offset;
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }
}
