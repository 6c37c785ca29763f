/*
 * Turns markup tag names into XMElement objects. The static constructor fills TAG_TYPE_NAME and
 * TAG_TYPE_VALUE as parallel arrays, so the name at index i maps to the type at the same index.
 * CreateXMElement(string) resolves the name through GetTypeFromName and passes the type to
 * CreateXMElement(EType), whose switch picks the subclass to build. A lazily built shared instance
 * is kept as well, though both creation methods are static and work without it.
 */
using System;

[Serializable]
public class XMElementFactory
{
    private static XMElementFactory mInstance_;

    protected const int TAG_TOTAL_COUNT = 7;

    protected const string TAG_TEXT = "TXT";            // 文本
    protected const string TAG_TEXTSTYLE = "TXTS";      // 文本风格
    protected const string TAG_IMAGE = "IMG";           // 图片
    protected const string TAG_BR = "BR";               // 换行
    protected const string TAG_TEXTBTN = "TXTBTN";      // 文字按钮
    protected const string TAG_IMAGEBTN = "IMGBTN";     // 图片按钮
    protected const string TAG_ITEM = "ITEM";           // 物品信息
    protected static string[] TAG_TYPE_NAME;
    protected static XMElement.EType[] TAG_TYPE_VALUE;

    /// <summary>
    /// The two arrays must stay index-aligned, and TAG_TOTAL_COUNT must equal the number of
    /// entries. An eighth tag added with the count left at 7 would throw IndexOutOfRangeException
    /// when this type is first used.
    /// </summary>
    static XMElementFactory()
    {
        TAG_TYPE_NAME = new string[TAG_TOTAL_COUNT];
        TAG_TYPE_VALUE = new XMElement.EType[TAG_TOTAL_COUNT];

        int index = 0;
        TAG_TYPE_NAME[index] = TAG_TEXT; TAG_TYPE_VALUE[index] = XMElement.EType.Text; ++index;
        TAG_TYPE_NAME[index] = TAG_TEXTSTYLE; TAG_TYPE_VALUE[index] = XMElement.EType.TextStyle; ++index;
        TAG_TYPE_NAME[index] = TAG_IMAGE; TAG_TYPE_VALUE[index] = XMElement.EType.Image; ++index;
        TAG_TYPE_NAME[index] = TAG_BR; TAG_TYPE_VALUE[index] = XMElement.EType.BR; ++index;
        TAG_TYPE_NAME[index] = TAG_TEXTBTN; TAG_TYPE_VALUE[index] = XMElement.EType.TextBtn; ++index;
        TAG_TYPE_NAME[index] = TAG_IMAGEBTN; TAG_TYPE_VALUE[index] = XMElement.EType.ImageBtn; ++index;
        TAG_TYPE_NAME[index] = TAG_ITEM; TAG_TYPE_VALUE[index] = XMElement.EType.Item; ++index;
    }

    public XMElementFactory()
    {
    }

    public static XMElementFactory Instance()
    {
        // The instance is built on the first call. After DeleteInstance drops the reference, the
        // next call builds a fresh one.
        if (mInstance_ == null)
            mInstance_ = new XMElementFactory();
        return mInstance_;
    }

    public static void DeleteInstance()
    {
        if (mInstance_ != null)
            mInstance_ = null;
    }

    public static bool IsLoadInstance() { return mInstance_ != null; }

    public static XMElement CreateXMElement(XMElement.EType type)
    {
        // Only Text, TextStyle, Image, BR and TextBtn are built here. ImageBtn, Item and Unknow
        // reach default, which logs the type and yields null, so callers must check the result.
        switch (type)
        {
            case XMElement.EType.Text:
                return new XMElement_Text();
            case XMElement.EType.TextStyle:
                return new XMElement_TextStyle();
            case XMElement.EType.Image:
                return new XMElement_Image();
            case XMElement.EType.BR:
                return new XMElement_BR();
            case XMElement.EType.TextBtn:
                return new XMElement_TextBtn();
            default:
                DebugLog.Error("Can not create XMElement:" + type);
                break;
        }
        return null;
    }

    public static XMElement CreateXMElement(string name)
    {
        XMElement.EType type = GetTypeFromName(name);
        return CreateXMElement(type);
    }

    private static XMElement.EType GetTypeFromName(string name)
    {
        // This is a linear, case-sensitive match against each tag. "IMG" hits index 2 and gives
        // Image, while "img", null or an unlisted name falls through to Unknow, which
        // CreateXMElement then turns into null.
        for (int i = 0; i < TAG_TYPE_NAME.Length; ++i)
        {
            if (string.Compare(TAG_TYPE_NAME[i], name) == 0)
                return TAG_TYPE_VALUE[i];
        }
        return XMElement.EType.Unknow;
    }

    public virtual void Main()
    {
    	
    }
}
