/*
 * Forwards text-to-texture work from C# to a Java singleton through Unity's Android JNI bridge.
 * Each static method calls the Java method of the matching name on one lazily fetched instance.
 * Most calls take a texture ID as the key for a texture held on the Java side. Sizes come back as
 * ints, and the text measurement comes back as a float array.
 */
using UnityEngine;

public class UnityTexFontBridge
{
    public static AndroidJavaObject sUnityTexFontInstance = null;
    public static AndroidJavaObject UnityTexFontInstance
    {
        get
        {
            // The instance is fetched once through the Java class's static getInstance and cached
            // in the public field. If that call returns null, the next access tries again.
            if(sUnityTexFontInstance == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.fendavex.unity.unitytexfont.UnityTexFont");
                sUnityTexFontInstance = jc.CallStatic<AndroidJavaObject>("getInstance");
            }
            return sUnityTexFontInstance;
        }
    }

    public static void _UnityTexFont_AddTexture(
        int textureID,
        string text,
        string fontName,
        int fontSize,
        bool isBold,
        bool isItalic,
        UnityTexFont.Align alignment,
        int maxWidthPixels,
        int maxHeightPixels,
        bool isSingleline)
    {
        // The alignment enum is cast to int because the Java side takes a plain integer. The
        // argument order has to match the Java method's parameter list.
        UnityTexFontInstance.Call(
            "addTexture",
            textureID,
            text,
            fontName,
            fontSize,
            isBold,
            isItalic,
            (int)alignment,
            maxWidthPixels,
            maxHeightPixels,
            isSingleline);
    }

    public static void _UnityTexFont_RefreshTexture(int textureID)
    {
        UnityTexFontInstance.Call("refreshTexture", textureID);
    }

    public static void _UnityTexFont_RemoveTexture(int textureID)
    {
        UnityTexFontInstance.Call("removeTexture", textureID);
    }

    public static int _UnityTexFont_GetTextureWidth(int textureID)
    {
        return UnityTexFontInstance.Call<int>("getTextureWidth", textureID);
    }

    public static int _UnityTexFont_GetTextureHeight(int textureID)
    {
        return UnityTexFontInstance.Call<int>("getTextureHeight", textureID);
    }

    public static int _UnityTexFont_GetTextWidth(int textureID)
    {
        return UnityTexFontInstance.Call<int>("getTextWidth", textureID);
    }

    public static int _UnityTexFont_GetTextHeight(int textureID)
    {
        return UnityTexFontInstance.Call<int>("getTextHeight", textureID);
    }

    public static void _UnityTexFont_SetTextEdge(int textureID, float width)
    {
        UnityTexFontInstance.Call("setTextEdge", textureID, width);
    }

    public static void _UnityTexFont_ProcessRender()
    {
        UnityTexFontInstance.Call("processRender");
    }

    public static Vector2 _UnityTexFont_CalcTextSize(
        string text,
        string fontName,
        int fontSize,
        bool isBold,
        bool isItalic)
    {
        Vector2 textsize = Vector2.zero;
        // A local JNI frame holds the local references the call creates, such as the returned
        // array, and PopLocalFrame frees them all before the method returns.
        AndroidJNI.PushLocalFrame(0);
        float[] fs = UnityTexFontInstance.Call<float[]>("calcTextSize", text, fontName, fontSize, isBold, isItalic);

        // A null result or one with fewer than two elements leaves the size at zero. Otherwise
        // element 0 becomes x and element 1 becomes y.
        if(fs != null && fs.Length >= 2)
        {
            textsize.x = fs[0];
            textsize.y = fs[1];
        }

        AndroidJNI.PopLocalFrame(System.IntPtr.Zero);
        return textsize;
    }
}
