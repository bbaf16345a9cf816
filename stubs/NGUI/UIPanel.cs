// Stand-in for NGUI's UIPanel (3.0-era API): alpha, and the clip region (clipRange: center x, y and size z, w)
// with the scroll offset (clipOffset).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha { get; set; } = 1f;
    public Vector4 clipRange { get; set; } = new Vector4(0f, 0f, 300f, 400f);
    public Vector2 clipOffset { get; set; }
}
