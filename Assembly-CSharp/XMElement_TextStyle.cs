/*
 * Reads a standalone text style from markup attributes into a single XMTextStyle. ParseAttr offers
 * each name/value pair to the base class first. It handles the rest with the same keys and value
 * rules as the normal-state keys of the text button element. The style is created on the first
 * recognised attribute, so GetTextStyle returns null for an element that set none.
 */
using System;
using UnityEngine;

[Serializable]
public class XMElement_TextStyle : XMElement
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

    /// <summary>
    /// Null until MakeSureCreateTextStyle runs. All attributes write into this one object, so a
    /// later key overwrites an earlier one of the same kind.
    /// </summary>
    private XMTextStyle mXMTextStyle;

    public XMElement_TextStyle()
    {
        SetEleType(EType.TextStyle);

        mXMTextStyle = null;
    }

    public virtual XMTextStyle GetTextStyle() { return mXMTextStyle; }

    /// <summary>
    /// Returns true for names handled here or by the base class, and false for any other name,
    /// without logging.
    /// </summary>
    public override bool ParseAttr(string name, string val)
    {
        if (base.ParseAttr(name, val))
        {
            // 处理基类属性成功
        }
        else if (name == ATTR_TXT_SIZE)             // 字体大小
        {
            // Size, style and color are parsed with 0, FontStyle.Normal and black as converter
            // defaults. Color and ColorF both set the same color, and the one parsed last wins.
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null) mXMTextStyle.SetFontSize(ConvertHelper.StringToInt(val, 0));
        }
        else if (name == ATTR_TXT_STYLE)            // 字体风格
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null) mXMTextStyle.SetFontStyle(EnumHelper.StringToEnum(val, FontStyle.Normal));
        }
        else if (name == ATTR_TXT_COLOR)            // 字体颜色
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null) mXMTextStyle.SetColor(ConvertHelper.StringToColorByte(val, Color.black));
        }
        else if (name == ATTR_TXT_COLOR_F)          // 字体颜色
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null) mXMTextStyle.SetColor(ConvertHelper.StringToColor(val, Color.black));
        }
        else if (name == ATTR_TXT_SHADOW)           // 阴影颜色
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                // ATTR_VAL_NO only clears the shadow flag; any other value sets the flag and is
                // parsed as the color. No ATTR_VAL_YES case exists for shadow or edge, so that
                // value is passed to the color converter.
                if (val == ATTR_VAL_NO) mXMTextStyle.SetUseShadow(false);
                else
                {
                    mXMTextStyle.SetUseShadow(true);
                    mXMTextStyle.SetShadow(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXT_SHADOW_F)         // 阴影颜色
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                if (val == ATTR_VAL_NO) mXMTextStyle.SetUseShadow(false);
                else
                {
                    mXMTextStyle.SetUseShadow(true);
                    mXMTextStyle.SetShadow(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXT_EDGE)             // 边缘颜色
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                // Uses the same NO/other rule as shadow.
                if (val == ATTR_VAL_NO) mXMTextStyle.SetUseEdge(false);
                else
                {
                    mXMTextStyle.SetUseEdge(true);
                    mXMTextStyle.SetEdge(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXT_EDGE_F)           // 边缘颜色
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                if (val == ATTR_VAL_NO) mXMTextStyle.SetUseEdge(false);
                else
                {
                    mXMTextStyle.SetUseEdge(true);
                    mXMTextStyle.SetEdge(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXT_UNDERLINE)        // 字体下划线
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                // Three cases: ATTR_VAL_NO turns underline off, ATTR_VAL_YES turns it on with no
                // color change, and anything else turns it on and sets the parsed color.
                if (val == ATTR_VAL_NO) mXMTextStyle.SetUseUnderline(false);
                else if (val == ATTR_VAL_YES) mXMTextStyle.SetUseUnderline(true);
                else
                {
                    mXMTextStyle.SetUseUnderline(true);
                    mXMTextStyle.SetUnderline(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXT_UNDERLINE_F)          // 字体下划线
        {
            MakeSureCreateTextStyle();
            if (mXMTextStyle != null)
            {
                if (val == ATTR_VAL_NO) mXMTextStyle.SetUseUnderline(false);
                else if (val == ATTR_VAL_YES) mXMTextStyle.SetUseUnderline(true);
                else
                {
                    mXMTextStyle.SetUseUnderline(true);
                    mXMTextStyle.SetUnderline(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    // 必要时创建文字风格样式
    private void MakeSureCreateTextStyle()
    {
        // Creating only when null keeps every attribute on one instance; recreating here would
        // drop the settings already parsed.
        if (mXMTextStyle == null)
        {
            mXMTextStyle = new XMTextStyle();
        }
    }

    public override void Main()
    {

    }
}
