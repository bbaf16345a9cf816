// Stand-in for NGUI's NGUIMath and NGUITools helpers.
using UnityEngine;

public static class NGUIMath
{
    // The box around the active widgets under t (t's own included), in t's local space.
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
        {
            Vector3 pos = Vector3.zero, scale = Vector3.one;
            for (Transform x = w.transform; x != t; x = x.parent)
            {
                pos = Vector3.Scale(x.localScale, pos) + x.localPosition;
                scale = Vector3.Scale(x.localScale, scale);
            }
            Vector3 half = new Vector3(w.width * 0.5f * scale.x, w.height * 0.5f * scale.y, 0f);
            if (!any)
            {
                b = new Bounds(pos, half * 2f);
                any = true;
            }
            else
            {
                b.Encapsulate(pos - half);
                b.Encapsulate(pos + half);
            }
        }
        return b;
    }
}

public static class NGUITools
{
    // The component on the object itself or on the nearest parent that has one.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
            return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.gameObject.GetComponent<T>();
            if (c != null)
                return c;
        }
        return null;
    }
}
