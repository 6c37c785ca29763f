using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the text textures (UnityFontTexture) by ID and measures text for them. On this player
/// text is measured and drawn with the engine's GUI fonts (GUIStyle).
/// </summary>
public class UnityTexFont : Singleton<UnityTexFont>
{
    /// <summary>
    /// Sent to the device font renderer by its int value.
    /// </summary>
    public enum Align
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    int mNextTextureID = 1;
    Dictionary<int, UnityFontTexture> mTextures = new Dictionary<int, UnityFontTexture>();

    public UnityTexFont()
    {
    }

    // 登记一个文字贴图, 返回它的ID
    public virtual int AddTexture(UnityFontTexture texture)
    {
        int textureID = mNextTextureID++;
        mTextures.Add(textureID, texture);
        return textureID;
    }

    public virtual void RemoveTexture(int textureID)
    {
        mTextures.Remove(textureID);
    }

    /// <summary>
    /// Size of the text on one line. The engine's GUI has one font, so the name does not change the
    /// size; size, bold and italic do.
    /// </summary>
    public virtual Vector2 CalcTextSize(string text, string fontName, int fontSize, bool isBold, bool isItalic)
    {
        GUIStyle style = CreateGUIStyle(fontSize, isBold, isItalic);
        return style.CalcSize(new GUIContent(text));
    }

    /// <summary>
    /// Destroys every text texture still alive.
    /// </summary>
    public virtual void ApplicationQuit()
    {
        List<UnityFontTexture> textures = new List<UnityFontTexture>(mTextures.Values);
        for (int i = 0; i < textures.Count; i++)
        {
            textures[i].Destroy();
        }
        mTextures.Clear();
    }

    private GUIStyle CreateGUIStyle(int fontSize, bool isBold, bool isItalic)
    {
        GUIStyle style = new GUIStyle();
        style.fontSize = fontSize;
        if (isBold && isItalic) style.fontStyle = FontStyle.BoldAndItalic;
        else if (isBold) style.fontStyle = FontStyle.Bold;
        else if (isItalic) style.fontStyle = FontStyle.Italic;
        else style.fontStyle = FontStyle.Normal;
        return style;
    }
}
