// Replaces NGUI, not NGUI: the widgets, the panel and the draw call's clipping modes. Nothing is
// drawn; the host lists the widgets as text.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        Center,
        BottomLeft
    }

    public int width = 100;
    public int height = 100;
    public int depth;
    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;

    /// <summary>
    /// No anchors here: widgets keep the size and position that they are given.
    /// </summary>
    public void ResetAndUpdateAnchors()
    {
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public int fontSize = 16;
}

public class UIDrawCall
{
    public enum Clipping
    {
        None,
        SoftClip
    }
}

public class UIPanel : MonoBehaviour
{
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.SoftClip;
    public Vector4 baseClipRegion;
}

public class UIButtonOffset : MonoBehaviour
{
    public Vector3 pressed = new Vector3(2f, -2f);
}

public static class NGUITools
{
    public static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }
}
