// Stand-in for NGUI's widgets UIWidget, UILabel, UISprite, UITexture (no drawing: they keep what is shown).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    // The widget's size in pixels around its position (NGUI's default 100x100).
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    string m_text = "";

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}
