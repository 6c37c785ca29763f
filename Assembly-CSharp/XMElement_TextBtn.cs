/*
 * Holds a text button read from markup: the button text, an optional tips text, a normal-state
 * XMTextStyle, and two XMTextBtnModStyle modifiers for hover and press. The constructor sets the
 * element type, ParseValue takes the body text, and ParseAttr takes one name/value pair per call.
 * The base class handles the names it knows first, and the rest fill this class's fields. Each
 * style object is created lazily by its MakeSureCreate helper when the first attribute of its
 * group arrives. Results are read through the getters, which return null for any group no
 * attribute touched.
 */
using System;
using UnityEngine;

[Serializable]
public class XMElement_TextBtn : XMElement
{
    // 属性名定义
    private const string ATTR_TXTBTN_SIZE = "FontSize";
    /// <summary>
    /// These are the normal-state keys. Each color kind comes as a pair: the plain name is parsed
    /// by ConvertHelper.StringToColorByte and the F-suffixed name by ConvertHelper.StringToColor,
    /// both falling back to black.
    /// </summary>
    private const string ATTR_TXTBTN_STYLE = "FontStyle";
    private const string ATTR_TXTBTN_COLOR = "Color";
    private const string ATTR_TXTBTN_COLOR_F = "ColorF";
    private const string ATTR_TXTBTN_SHADOW = "Shadow";
    private const string ATTR_TXTBTN_SHADOW_F = "ShadowF";
    private const string ATTR_TXTBTN_EDGE = "Edge";
    private const string ATTR_TXTBTN_EDGE_F = "EdgeF";
    private const string ATTR_TXTBTN_UNDERLINE = "Underline";
    private const string ATTR_TXTBTN_UNDERLINE_F = "UnderlineF";
    /// <summary>
    /// H_ keys fill the hover modifier and P_ keys fill the press one. They use the same plain/F
    /// pairing as the normal keys, plus a Trfm key that takes a three-part value.
    /// </summary>
    private const string ATTR_TXTBTN_HOVER_TRANSFORM = "H_Trfm";
    private const string ATTR_TXTBTN_HOVER_COLOR = "H_Color";
    private const string ATTR_TXTBTN_HOVER_COLOR_F = "H_ColorF";
    private const string ATTR_TXTBTN_HOVER_SHADOW = "H_Shadow";
    private const string ATTR_TXTBTN_HOVER_SHADOW_F = "H_ShadowF";
    private const string ATTR_TXTBTN_HOVER_EDGE = "H_Edge";
    private const string ATTR_TXTBTN_HOVER_EDGE_F = "H_EdgeF";
    private const string ATTR_TXTBTN_HOVER_UNDERLINE = "H_Underline";
    private const string ATTR_TXTBTN_HOVER_UNDERLINE_F = "H_UnderlineF";
    private const string ATTR_TXTBTN_PRESS_TRANSFORM = "P_Trfm";
    private const string ATTR_TXTBTN_PRESS_COLOR = "P_Color";
    private const string ATTR_TXTBTN_PRESS_COLOR_F = "P_ColorF";
    private const string ATTR_TXTBTN_PRESS_SHADOW = "P_Shadow";
    private const string ATTR_TXTBTN_PRESS_SHADOW_F = "P_ShadowF";
    private const string ATTR_TXTBTN_PRESS_EDGE = "P_Edge";
    private const string ATTR_TXTBTN_PRESS_EDGE_F = "P_EdgeF";
    private const string ATTR_TXTBTN_PRESS_UNDERLINE = "P_Underline";
    private const string ATTR_TXTBTN_PRESS_UNDERLINE_F = "P_UnderlineF";
    /// <summary>
    /// Tips is stored verbatim and is the only attribute that creates no style object.
    /// </summary>
    private const string ATTR_TXTBTN_TIPS = "Tips";

    private string mText;
    /// <summary>
    /// Stays empty until a Tips attribute arrives. HasTips is false for both empty and null, so a
    /// Tips attribute with an empty value reads as no tips.
    /// </summary>
    private string mTipsText;
    private XMTextStyle mXMTextStyle_Normal;          // 文字按钮普通状态下的风格样式
    private XMTextBtnModStyle mXMTextBtnModStyle_Hover;   // 文字按钮鼠标经过时的调整风格
    private XMTextBtnModStyle mXMTextBtnModStyle_Press;   // 文字按钮鼠标按下时的调整风格

    public XMElement_TextBtn()
    {
        SetEleType(EType.TextBtn);

        mText = string.Empty;
        mTipsText = string.Empty;
        // The style objects stay null until ParseAttr meets an attribute of their group.
        // GetTextStyle_Normal and the hover/press getters then return null, and GetTextStyle_Hover
        // and GetTextStyle_Press also return null rather than calling ToXMTextStyle.
        mXMTextStyle_Normal = null;
        mXMTextBtnModStyle_Hover = null;
        mXMTextBtnModStyle_Press = null;
    }

    // 获取需要显示的文本
    public virtual string GetText() { return mText; }
    // 是否具有提示文本
    public virtual bool HasTips() { return !string.IsNullOrEmpty(mTipsText); }
    // 获取提示文本
    public virtual string GetTipsText() { return mTipsText; }
    // 获取文字按钮处于普通状态下的风格
    public virtual XMTextStyle GetTextStyle_Normal() { return mXMTextStyle_Normal; }
    // 获取文字按钮处于鼠标经过状态时的修正风格
    public virtual XMTextBtnModStyle GetTextBtnModStyle_Hover() { return mXMTextBtnModStyle_Hover; }
    // 获取文字按钮处于鼠标经过状态时实际的风格样式
    public virtual XMTextStyle GetTextStyle_Hover() { return mXMTextBtnModStyle_Hover == null ? null : mXMTextBtnModStyle_Hover.ToXMTextStyle(); }
    // 获取文字按钮处于鼠标点击按下状态时的修正风格
    public virtual XMTextBtnModStyle GetTextBtnModStyle_Press() { return mXMTextBtnModStyle_Press; }
    // 获取文字按钮处于鼠标点击按下状态时实际的风格样式
    public virtual XMTextStyle GetTextStyle_Press() { return mXMTextBtnModStyle_Press == null ? null : mXMTextBtnModStyle_Press.ToXMTextStyle(); }

    /// <summary>
    /// Returns true when the name was consumed here or by the base class, and false otherwise.
    /// Repeated or paired keys overwrite one another: Color followed by ColorF leaves the ColorF
    /// value, because both call SetColor on the same style, so the last one parsed wins.
    /// </summary>
    public override bool ParseAttr(string name, string val)
    {
        // The base class gets first refusal, so a name it accepts never reaches the branches
        // below, even if it matches one of these keys.
        if (base.ParseAttr(name, val))
        {
            // 处理基类属性成功
        }
        else if (name == ATTR_TXTBTN_SIZE)                  // 文字按钮普通状态下的字体大小
        {
            // Each normal-state branch first ensures the shared normal style exists, then parses
            // val. The converter defaults are 0 for FontSize, FontStyle.Normal for FontStyle and
            // black for colors.
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null) mXMTextStyle_Normal.SetFontSize(ConvertHelper.StringToInt(val, 0));
        }
        else if (name == ATTR_TXTBTN_STYLE)                 // 文字按钮普通状态下的字体风格
        {
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null) mXMTextStyle_Normal.SetFontStyle(EnumHelper.StringToEnum(val, FontStyle.Normal));
        }
        else if (name == ATTR_TXTBTN_COLOR)                 // 文字按钮普通状态下的字体颜色
        {
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null) mXMTextStyle_Normal.SetColor(ConvertHelper.StringToColorByte(val, Color.black));
        }
        else if (name == ATTR_TXTBTN_COLOR_F)               // 文字按钮普通状态下的字体颜色
        {
            MakeSureCreateTextStyle_Normal();
            // Sets the same target as Color but parses with StringToColor; whichever of the two is
            // parsed last sets the color.
            if (mXMTextStyle_Normal != null) mXMTextStyle_Normal.SetColor(ConvertHelper.StringToColor(val, Color.black));
        }
        else if (name == ATTR_TXTBTN_SHADOW)                // 文字按钮普通状态下的阴影颜色
        {
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null)
            {
                // ATTR_VAL_NO only calls SetUseShadow(false). Any other value switches the shadow
                // on and is parsed as the shadow color. There is no ATTR_VAL_YES case for shadow
                // or edge, so that value goes to the color converter like any other string.
                if (val == ATTR_VAL_NO) mXMTextStyle_Normal.SetUseShadow(false);
                else
                {
                    mXMTextStyle_Normal.SetUseShadow(true);
                    mXMTextStyle_Normal.SetShadow(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_SHADOW_F)              // 文字按钮普通状态下的阴影颜色
        {
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null)
            {
                if (val == ATTR_VAL_NO) mXMTextStyle_Normal.SetUseShadow(false);
                else
                {
                    mXMTextStyle_Normal.SetUseShadow(true);
                    mXMTextStyle_Normal.SetShadow(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_EDGE)                  // 文字按钮普通状态下的边缘颜色
        {
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null)
            {
                // Uses the same NO/other rule as shadow, applied to the edge flag and edge color.
                if (val == ATTR_VAL_NO) mXMTextStyle_Normal.SetUseEdge(false);
                else
                {
                    mXMTextStyle_Normal.SetUseEdge(true);
                    mXMTextStyle_Normal.SetEdge(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_EDGE_F)                // 文字按钮普通状态下的边缘颜色
        {
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null)
            {
                if (val == ATTR_VAL_NO) mXMTextStyle_Normal.SetUseEdge(false);
                else
                {
                    mXMTextStyle_Normal.SetUseEdge(true);
                    mXMTextStyle_Normal.SetEdge(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_UNDERLINE)             // 文字按钮普通状态下的下划线颜色
        {
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null)
            {
                // Underline has three cases. ATTR_VAL_NO turns it off, ATTR_VAL_YES turns it on
                // without setting a color, and anything else turns it on and sets the parsed
                // color.
                if (val == ATTR_VAL_NO) mXMTextStyle_Normal.SetUseUnderline(false);
                else if (val == ATTR_VAL_YES) mXMTextStyle_Normal.SetUseUnderline(true);
                else
                {
                    mXMTextStyle_Normal.SetUseUnderline(true);
                    mXMTextStyle_Normal.SetUnderline(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_UNDERLINE_F)           // 文字按钮普通状态下的下划线颜色
        {
            MakeSureCreateTextStyle_Normal();
            if (mXMTextStyle_Normal != null)
            {
                if (val == ATTR_VAL_NO) mXMTextStyle_Normal.SetUseUnderline(false);
                else if (val == ATTR_VAL_YES) mXMTextStyle_Normal.SetUseUnderline(true);
                else
                {
                    mXMTextStyle_Normal.SetUseUnderline(true);
                    mXMTextStyle_Normal.SetUnderline(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_HOVER_TRANSFORM)       // 文字按钮鼠标经过状态下的位置等信息变化
        {
            MakeSureCreateTextBtnModStyle_Hover();
            if (mXMTextBtnModStyle_Hover != null)
            {
                // val must not be null here, because Split is called on it directly.
                string[] vals = val.Split(ATTR_VAL_SPLIT);
                // Only exactly three parts are applied: a kind, then two integers. For example,
                // parts "Move", "2", "3" give SetBeTransform(Move, 2, 3), with an unparsable kind
                // falling back to Move and unparsable numbers to 0. Two or four parts are dropped
                // without a message, though the hover modifier has already been created above.
                if (vals != null && vals.Length == 3)
                    mXMTextBtnModStyle_Hover.SetBeTransform(EnumHelper.StringToEnum(vals[0], XMSBeTransform.EType.Move), ConvertHelper.StringToInt(vals[1], 0), ConvertHelper.StringToInt(vals[2], 0));

            }
        }
        else if (name == ATTR_TXTBTN_HOVER_COLOR)           // 文字按钮鼠标经过状态下的字体颜色
        {
            MakeSureCreateTextBtnModStyle_Hover();
            // Hover keys set fields of the hover modifier, not of mXMTextStyle_Normal.
            // GetTextStyle_Hover turns that modifier into an XMTextStyle through ToXMTextStyle.
            if (mXMTextBtnModStyle_Hover != null) mXMTextBtnModStyle_Hover.SetBeColor(ConvertHelper.StringToColorByte(val, Color.black));
        }
        else if (name == ATTR_TXTBTN_HOVER_COLOR_F)         // 文字按钮鼠标经过状态下的字体颜色
        {
            MakeSureCreateTextBtnModStyle_Hover();
            if (mXMTextBtnModStyle_Hover != null) mXMTextBtnModStyle_Hover.SetBeColor(ConvertHelper.StringToColor(val, Color.black));
        }
        else if (name == ATTR_TXTBTN_HOVER_SHADOW)          // 文字按钮鼠标经过状态下的阴影颜色
        {
            MakeSureCreateTextBtnModStyle_Hover();
            if (mXMTextBtnModStyle_Hover != null)
            {
                // Uses the same NO/other rule as the normal shadow, applied to the hover
                // modifier's flag and color.
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Hover.SetBeUseShadow(false);
                else
                {
                    mXMTextBtnModStyle_Hover.SetBeUseShadow(true);
                    mXMTextBtnModStyle_Hover.SetBeShadow(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_HOVER_SHADOW_F)        // 文字按钮鼠标经过状态下的阴影颜色
        {
            MakeSureCreateTextBtnModStyle_Hover();
            if (mXMTextBtnModStyle_Hover != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Hover.SetBeUseShadow(false);
                else
                {
                    mXMTextBtnModStyle_Hover.SetBeUseShadow(true);
                    mXMTextBtnModStyle_Hover.SetBeShadow(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_HOVER_EDGE)            // 文字按钮鼠标经过状态下的边缘颜色
        {
            MakeSureCreateTextBtnModStyle_Hover();
            if (mXMTextBtnModStyle_Hover != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Hover.SetBeUseEdge(false);
                else
                {
                    mXMTextBtnModStyle_Hover.SetBeUseEdge(true);
                    mXMTextBtnModStyle_Hover.SetBeEdge(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_HOVER_EDGE_F)          // 文字按钮鼠标经过状态下的边缘颜色
        {
            MakeSureCreateTextBtnModStyle_Hover();
            if (mXMTextBtnModStyle_Hover != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Hover.SetBeUseEdge(false);
                else
                {
                    mXMTextBtnModStyle_Hover.SetBeUseEdge(true);
                    mXMTextBtnModStyle_Hover.SetBeEdge(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_HOVER_UNDERLINE)       // 文字按钮鼠标经过状态下的下划线颜色
        {
            MakeSureCreateTextBtnModStyle_Hover();
            if (mXMTextBtnModStyle_Hover != null)
            {
                // Uses the same three-way NO/YES/color rule as the normal underline.
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Hover.SetBeUseUnderline(false);
                else if (val == ATTR_VAL_YES) mXMTextBtnModStyle_Hover.SetBeUseUnderline(true);
                else
                {
                    mXMTextBtnModStyle_Hover.SetBeUseUnderline(true);
                    mXMTextBtnModStyle_Hover.SetBeUnderline(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_HOVER_UNDERLINE_F)     // 文字按钮鼠标经过状态下的下划线颜色
        {
            MakeSureCreateTextBtnModStyle_Hover();
            if (mXMTextBtnModStyle_Hover != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Hover.SetBeUseUnderline(false);
                else if (val == ATTR_VAL_YES) mXMTextBtnModStyle_Hover.SetBeUseUnderline(true);
                else
                {
                    mXMTextBtnModStyle_Hover.SetBeUseUnderline(true);
                    mXMTextBtnModStyle_Hover.SetBeUnderline(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_PRESS_TRANSFORM)       // 文字按钮鼠标点击状态下的位置等信息变化
        {
            // Applies the same three-part rule as H_Trfm to the press modifier.
            MakeSureCreateTextBtnModStyle_Press();
            if (mXMTextBtnModStyle_Press != null)
            {
                string[] vals = val.Split(ATTR_VAL_SPLIT);
                if (vals != null && vals.Length == 3)
                    mXMTextBtnModStyle_Press.SetBeTransform(EnumHelper.StringToEnum(vals[0], XMSBeTransform.EType.Move), ConvertHelper.StringToInt(vals[1], 0), ConvertHelper.StringToInt(vals[2], 0));
            }
        }
        else if (name == ATTR_TXTBTN_PRESS_COLOR)           // 文字按钮鼠标点击状态下的字体颜色
        {
            MakeSureCreateTextBtnModStyle_Press();
            // The press keys mirror the hover keys one for one and fill only
            // mXMTextBtnModStyle_Press.
            if (mXMTextBtnModStyle_Press != null) mXMTextBtnModStyle_Press.SetBeColor(ConvertHelper.StringToColorByte(val, Color.black));
        }
        else if (name == ATTR_TXTBTN_PRESS_COLOR_F)         // 文字按钮鼠标点击状态下的字体颜色
        {
            MakeSureCreateTextBtnModStyle_Press();
            if (mXMTextBtnModStyle_Press != null) mXMTextBtnModStyle_Press.SetBeColor(ConvertHelper.StringToColor(val, Color.black));
        }
        else if (name == ATTR_TXTBTN_PRESS_SHADOW)          // 文字按钮鼠标点击状态下的阴影颜色
        {
            MakeSureCreateTextBtnModStyle_Press();
            if (mXMTextBtnModStyle_Press != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Press.SetBeUseShadow(false);
                else
                {
                    mXMTextBtnModStyle_Press.SetBeUseShadow(true);
                    mXMTextBtnModStyle_Press.SetBeShadow(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_PRESS_SHADOW_F)        // 文字按钮鼠标点击状态下的阴影颜色
        {
            MakeSureCreateTextBtnModStyle_Press();
            if (mXMTextBtnModStyle_Press != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Press.SetBeUseShadow(false);
                else
                {
                    mXMTextBtnModStyle_Press.SetBeUseShadow(true);
                    mXMTextBtnModStyle_Press.SetBeShadow(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_PRESS_EDGE)            // 文字按钮鼠标点击状态下的边缘颜色
        {
            MakeSureCreateTextBtnModStyle_Press();
            if (mXMTextBtnModStyle_Press != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Press.SetBeUseEdge(false);
                else
                {
                    mXMTextBtnModStyle_Press.SetBeUseEdge(true);
                    mXMTextBtnModStyle_Press.SetBeEdge(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_PRESS_EDGE_F)          // 文字按钮鼠标点击状态下的边缘颜色
        {
            MakeSureCreateTextBtnModStyle_Press();
            if (mXMTextBtnModStyle_Press != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Press.SetBeUseEdge(false);
                else
                {
                    mXMTextBtnModStyle_Press.SetBeUseEdge(true);
                    mXMTextBtnModStyle_Press.SetBeEdge(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_PRESS_UNDERLINE)       // 文字按钮鼠标点击状态下的下划线颜色
        {
            MakeSureCreateTextBtnModStyle_Press();
            if (mXMTextBtnModStyle_Press != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Press.SetBeUseUnderline(false);
                else if (val == ATTR_VAL_YES) mXMTextBtnModStyle_Press.SetBeUseUnderline(true);
                else
                {
                    mXMTextBtnModStyle_Press.SetBeUseUnderline(true);
                    mXMTextBtnModStyle_Press.SetBeUnderline(ConvertHelper.StringToColorByte(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_PRESS_UNDERLINE_F)     // 文字按钮鼠标点击状态下的下划线颜色
        {
            MakeSureCreateTextBtnModStyle_Press();
            if (mXMTextBtnModStyle_Press != null)
            {
                if (val == ATTR_VAL_NO) mXMTextBtnModStyle_Press.SetBeUseUnderline(false);
                else if (val == ATTR_VAL_YES) mXMTextBtnModStyle_Press.SetBeUseUnderline(true);
                else
                {
                    mXMTextBtnModStyle_Press.SetBeUseUnderline(true);
                    mXMTextBtnModStyle_Press.SetBeUnderline(ConvertHelper.StringToColor(val, Color.black));
                }
            }
        }
        else if (name == ATTR_TXTBTN_TIPS)                  // 文字按钮提示用的字符
        {
            // Overwrites any earlier Tips value.
            mTipsText = val;
        }
        else
        {
            // 处理此属性失败
            return false;
        }
        
        // Every handled branch reaches this line, including a Trfm value with the wrong part
        // count. So true means the name was recognised, not that the value was applied.
        return true;
    }

    /// <summary>
    /// The element's body text becomes the button text. A later call replaces it, and any value is
    /// accepted, null included.
    /// </summary>
    public override bool ParseValue(string val)
    {
        mText = val;
        return true;
    }

    // 必要时创建普通状态下的风格样式
    private void MakeSureCreateTextStyle_Normal()
    {
        // The style is created on first use only, so every normal-state attribute accumulates into
        // one object.
        if (mXMTextStyle_Normal == null)
        {
            mXMTextStyle_Normal = new XMTextStyle();
        }
    }

    // 必要时创建鼠标经过状态时的修正风格
    private void MakeSureCreateTextBtnModStyle_Hover()
    {
        // Hover modifier is created lazily in the same way; it stays null for a button with no H_
        // keys.
        if (mXMTextBtnModStyle_Hover == null)
        {
            mXMTextBtnModStyle_Hover = new XMTextBtnModStyle();
        }
    }

    // 必要时创建鼠标点击状态时的修正风格
    private void MakeSureCreateTextBtnModStyle_Press()
    {
        // Press modifier and P_ keys follow the same pattern.
        if (mXMTextBtnModStyle_Press == null)
        {
            mXMTextBtnModStyle_Press = new XMTextBtnModStyle();
        }
    }

    public override void Main()
    {

    }
}
