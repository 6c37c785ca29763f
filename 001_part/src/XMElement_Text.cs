using System;
using UnityEngine;

/// <summary>
/// A run of text: plain characters gathered by the parser, or the body of a text tag whose
/// attributes give the run its own style (the same attributes as the text style tag).
/// </summary>
[Serializable]
public class XMElement_Text : XMElement
{
    // 属性名定义
    private const string ATTR_TXT_SIZE = "FontSize";
    private const string ATTR_TXT_STYLE = "FontStyle";
    private const string ATTR_TXT_COLOR = "Color";
    private const string ATTR_TXT_COLOR_F = "ColorF";
    private const string ATTR_TXT_SHADOW = "Shadow";
    private const string ATTR_TXT_SHADOW_F = "ShadowF";
    private const string ATTR_TXT_EDGE = "Edge";
    private const string ATTR_TXT_EDGE_F = "EdgeF";
    private const string ATTR_TXT_UNDERLINE = "Underline";
    private const string ATTR_TXT_UNDERLINE_F = "UnderlineF";

    private string mText;
    private XMTextStyle mXMTextStyle;     // 文本自己的风格, 没有设置属性时为null

    public XMElement_Text()
    {
        SetEleType(EType.Text);

        mText = string.Empty;
        mXMTextStyle = null;
    }

    public virtual string GetText() { return mText; }

    public virtual XMTextStyle GetTextStyle() { return mXMTextStyle; }

    // 添加一个字符
    public virtual void AddCharacter(char c)
    {
        mText += c;
    }

    public override bool ParseAttr(string name, string val)
    {
        if (base.ParseAttr(name, val))
        {
            // 处理基类属性成功
        }
        else if (name == ATTR_TXT_SIZE)             // 字体大小
        {
            MakeSureCreateTextStyle();
            mXMTextStyle.SetFontSize(ConvertHelper.StringToInt(val, 0));
        }
        else if (name == ATTR_TXT_STYLE)            // 字体风格
        {
            MakeSureCreateTextStyle();
            mXMTextStyle.SetFontStyle(EnumHelper.StringToEnum(val, FontStyle.Normal));
        }
        else if (name == ATTR_TXT_COLOR)            // 字体颜色
        {
            MakeSureCreateTextStyle();
            mXMTextStyle.SetColor(ConvertHelper.StringToColorByte(val, Color.black));
        }
        else if (name == ATTR_TXT_COLOR_F)          // 字体颜色
        {
            MakeSureCreateTextStyle();
            mXMTextStyle.SetColor(ConvertHelper.StringToColor(val, Color.black));
        }
        else if (name == ATTR_TXT_SHADOW || name == ATTR_TXT_SHADOW_F)           // 阴影颜色
        {
            MakeSureCreateTextStyle();
            if (val == ATTR_VAL_NO) mXMTextStyle.SetUseShadow(false);
            else
            {
                mXMTextStyle.SetUseShadow(true);
                mXMTextStyle.SetShadow(name == ATTR_TXT_SHADOW ? ConvertHelper.StringToColorByte(val, Color.black) : ConvertHelper.StringToColor(val, Color.black));
            }
        }
        else if (name == ATTR_TXT_EDGE || name == ATTR_TXT_EDGE_F)               // 边缘颜色
        {
            MakeSureCreateTextStyle();
            if (val == ATTR_VAL_NO) mXMTextStyle.SetUseEdge(false);
            else
            {
                mXMTextStyle.SetUseEdge(true);
                mXMTextStyle.SetEdge(name == ATTR_TXT_EDGE ? ConvertHelper.StringToColorByte(val, Color.black) : ConvertHelper.StringToColor(val, Color.black));
            }
        }
        else if (name == ATTR_TXT_UNDERLINE || name == ATTR_TXT_UNDERLINE_F)     // 字体下划线
        {
            MakeSureCreateTextStyle();
            if (val == ATTR_VAL_NO) mXMTextStyle.SetUseUnderline(false);
            else if (val == ATTR_VAL_YES) mXMTextStyle.SetUseUnderline(true);
            else
            {
                mXMTextStyle.SetUseUnderline(true);
                mXMTextStyle.SetUnderline(name == ATTR_TXT_UNDERLINE ? ConvertHelper.StringToColorByte(val, Color.black) : ConvertHelper.StringToColor(val, Color.black));
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The body of a text tag is the text itself.
    /// </summary>
    public override bool ParseValue(string val)
    {
        mText = val;
        return true;
    }

    // 必要时创建文字风格样式
    private void MakeSureCreateTextStyle()
    {
        if (mXMTextStyle == null)
        {
            mXMTextStyle = new XMTextStyle();
        }
    }

    public override void Main()
    {

    }
}
