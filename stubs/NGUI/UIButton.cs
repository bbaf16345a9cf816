// Stand-in for NGUI's UIButton and UIToggle.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled { get; set; } = true;
}

public class UIToggle : MonoBehaviour
{
    public bool value { get; set; }

    // A touch flips the toggle (NGUI's UIToggle.OnClick), before other handlers on the object read it.
    void OnClick()
    {
        if (enabled)
            value = !value;
    }
}
