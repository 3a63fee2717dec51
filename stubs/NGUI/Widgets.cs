// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIPanel, UIRoot): plain data holders with no drawing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set
        {
            Color c = color;
            c.a = value;
            color = c;
        }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
    private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = System.Math.Clamp(value, 0f, 1f); }
    }
}

public class UITexture : UIWidget
{
}

/// <summary>Fixed-size UI root: the virtual screen is manualHeight pixels tall.</summary>
public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public float pixelSizeAdjustment
    {
        get { return Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; }
    }
}

public class UIPanel : MonoBehaviour
{
    public int depth;
}
