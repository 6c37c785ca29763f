using UnityEngine;

/// <summary>
/// Draws text textures and textures through the engine's GUI, in the current GUI group.
/// </summary>
public class UIDraw
{
    static Texture2D mLineTexture = null;      // 画下划线用的白色贴图

    /// <summary>
    /// Size that the text takes on one line in the style's font, size and bold/italic.
    /// </summary>
    public static Vector2 CalcTexFontSize(string text, UIDrawTexFontStyle style)
    {
        return Singleton<UnityTexFont>.Instance().CalcTextSize(text, style.GetFontName(), style.GetFontSize(),
            UIDrawTexFontStyle.IsBold(style.GetFontStyle()), UIDrawTexFontStyle.IsItalic(style.GetFontStyle()));
    }

    /// <summary>
    /// Draws the texture's text at the top left of rect: the shadow one pixel down and right, the
    /// edge one pixel around, the text, then the underline along the bottom of the text.
    /// </summary>
    public static void DrawTexFont(Rect rect, UnityFontTexture texture, UIDrawTexFontStyle style)
    {
        GUIStyle guiStyle = new GUIStyle();
        guiStyle.font = style.GetFont();
        guiStyle.fontSize = style.GetFontSize();
        guiStyle.fontStyle = style.GetFontStyle();
        guiStyle.alignment = TextAnchor.UpperLeft;

        string text = texture.Text;

        if (style.IsUseShadow())
        {
            guiStyle.normal.textColor = style.GetShadowColor();
            GUI.Label(new Rect(rect.x + 1, rect.y + 1, rect.width, rect.height), text, guiStyle);
        }

        if (style.IsUseEdge())
        {
            guiStyle.normal.textColor = style.GetEdgeColor();
            GUI.Label(new Rect(rect.x - 1, rect.y, rect.width, rect.height), text, guiStyle);
            GUI.Label(new Rect(rect.x + 1, rect.y, rect.width, rect.height), text, guiStyle);
            GUI.Label(new Rect(rect.x, rect.y - 1, rect.width, rect.height), text, guiStyle);
            GUI.Label(new Rect(rect.x, rect.y + 1, rect.width, rect.height), text, guiStyle);
        }

        guiStyle.normal.textColor = style.GetColor();
        GUI.Label(rect, text, guiStyle);

        if (style.IsUseUnderline())
        {
            float width = Mathf.Min(texture.Width, rect.width);
            float height = Mathf.Min(texture.Height, rect.height);

            Color oldColor = GUI.color;
            Color lineColor = style.GetUnderlineColor();
            lineColor.a *= oldColor.a;
            GUI.color = lineColor;
            GUI.DrawTexture(new Rect(rect.x, rect.y + height - 1, width, 1), GetLineTexture());
            GUI.color = oldColor;
        }
    }

    /// <summary>
    /// Draws the texture in rect as the style says: stretched over it, at its own size, or scaled
    /// to fit (whole, or to the rect's height), placed by the style's alignment. Without a style
    /// it is stretched; with auto alpha blending it is blended.
    /// </summary>
    public static void DrawTexture(Rect rect, Texture texture, UIDrawTextureStyle style)
    {
        if (style == null)
        {
            GUI.DrawTexture(rect, texture, ScaleMode.StretchToFill, true);
            return;
        }

        Rect drawRect = rect;
        float texWidth = texture.width;
        float texHeight = texture.height;

        // A texture with no size cannot be scaled, so it fills the rect.
        if (style.GetDrawType() != EUITexDrawType.Stretch && texWidth > 0 && texHeight > 0)
        {
            if (style.GetDrawType() == EUITexDrawType.ScaleToFit)
            {
                float scale = Mathf.Min(rect.width / texWidth, rect.height / texHeight);
                drawRect.width = texWidth * scale;
                drawRect.height = texHeight * scale;
            }
            else if (style.GetDrawType() == EUITexDrawType.ScaleToFitHeight)
            {
                drawRect.width = texWidth * rect.height / texHeight;
                drawRect.height = rect.height;
            }
            else
            {
                drawRect.width = texWidth;
                drawRect.height = texHeight;
            }

            if (style.GetAlignHorizontal() == EUITexAlign_H.Center) drawRect.x = rect.x + (rect.width - drawRect.width) * 0.5f;
            else if (style.GetAlignHorizontal() == EUITexAlign_H.Right) drawRect.x = rect.xMax - drawRect.width;

            if (style.GetAlignVertical() == EUITexAlign_V.Center) drawRect.y = rect.y + (rect.height - drawRect.height) * 0.5f;
            else if (style.GetAlignVertical() == EUITexAlign_V.Bottom) drawRect.y = rect.yMax - drawRect.height;
        }

        bool alphaBlend = style.IsAutoAlphaBlend() ? true : style.IsAlphaBlend();
        GUI.DrawTexture(drawRect, texture, ScaleMode.StretchToFill, alphaBlend);
    }

    private static Texture2D GetLineTexture()
    {
        if (mLineTexture == null)
        {
            mLineTexture = new Texture2D(1, 1);
            mLineTexture.name = "UIDraw_Line";
            mLineTexture.SetPixel(0, 0, Color.white);
            mLineTexture.Apply();
        }
        return mLineTexture;
    }
}
