/*
 * Reads an image tag's attributes one name/value pair at a time through ParseAttr, keeping path
 * and size as plain fields and putting the drawing attributes into an XMTextureStyle that is made
 * only when the first of them appears. The base class sees each pair first, so a name it handles
 * is never taken here. ParseAttr returns false for a name that neither knows, which leaves that
 * pair to the caller.
 */
using System;

/// <summary>
/// An image tag: the texture's resource path, the size it takes in the line and an optional
/// texture style. An image with no width or height is left out of the layout.
/// </summary>
[Serializable]
public class XMElement_Image : XMElement
{
    // 属性名定义
    private const string ATTR_IMG_PATH = "Path";
    private const string ATTR_IMG_WIDTH = "Width";
    private const string ATTR_IMG_HEIGHT = "Height";
    private const string ATTR_IMG_DRAW_TYPE = "DrawType";
    private const string ATTR_IMG_ALIGN_H = "AlignH";
    private const string ATTR_IMG_ALIGN_V = "AlignV";
    private const string ATTR_IMG_ALPHA_BLEND = "AlphaBlend";

    private string mTexturePath;
    private int mTextureWidth;
    private int mTextureHeight;
    private XMTextureStyle mXMTextureStyle;   // 图片自己的绘制风格, 没有设置属性时为null

    public XMElement_Image()
    {
        SetEleType(EType.Image);

        mTexturePath = string.Empty;
        mTextureWidth = 0;
        mTextureHeight = 0;
        mXMTextureStyle = null;
    }

    public virtual string GetTexturePath() { return mTexturePath; }
    public virtual int GetTextureWidth() { return mTextureWidth; }
    public virtual int GetTextureHeight() { return mTextureHeight; }
    public virtual XMTextureStyle GetTextureStyle() { return mXMTextureStyle; }

    public override bool ParseAttr(string name, string val)
    {
        if (base.ParseAttr(name, val))
        {
            // 处理基类属性成功
        }
        else if (name == ATTR_IMG_PATH)             // 图片资源路径
        {
            mTexturePath = val;
        }
        else if (name == ATTR_IMG_WIDTH)            // 图片宽度
        {
            // A later Width attribute overwrites an earlier one; Path and Height work the same
            // way.
            mTextureWidth = ConvertHelper.StringToInt(val, 0);
        }
        else if (name == ATTR_IMG_HEIGHT)           // 图片高度
        {
            mTextureHeight = ConvertHelper.StringToInt(val, 0);
        }
        else if (name == ATTR_IMG_DRAW_TYPE)        // 绘制形式
        {
            // Must come before the setter, since the style field stays null until one of these
            // attributes is seen and calling the setter on null would throw; DrawType, AlignH and
            // AlignV on one tag all land in the same style object.
            MakeSureCreateTextureStyle();
            mXMTextureStyle.SetDrawType(EnumHelper.StringToEnum(val, EUITexDrawType.Normal));
        }
        else if (name == ATTR_IMG_ALIGN_H)          // 水平对齐
        {
            MakeSureCreateTextureStyle();
            mXMTextureStyle.SetAlignHorizontal(EnumHelper.StringToEnum(val, EUITexAlign_H.Left));
        }
        else if (name == ATTR_IMG_ALIGN_V)          // 垂直对齐
        {
            MakeSureCreateTextureStyle();
            mXMTextureStyle.SetAlignVertical(EnumHelper.StringToEnum(val, EUITexAlign_V.Top));
        }
        else if (name == ATTR_IMG_ALPHA_BLEND)      // 强制Alpha混合与否
        {
            MakeSureCreateTextureStyle();
            // Automatic blending is switched off before the flag is set; any value other than
            // ATTR_VAL_YES sets blending off.
            mXMTextureStyle.SetAutoAlphaBlend(false);
            mXMTextureStyle.SetAlphaBlend(val == ATTR_VAL_YES);
        }
        else
        {
            // Only a name that matches no branch returns false; every matched branch falls through
            // to the true below.
            return false;
        }

        return true;
    }

    // 必要时创建图片绘制风格
    private void MakeSureCreateTextureStyle()
    {
        if (mXMTextureStyle == null)
        {
            mXMTextureStyle = new XMTextureStyle();
        }
    }

    public override void Main()
    {

    }
}
