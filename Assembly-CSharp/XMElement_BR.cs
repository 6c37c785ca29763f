using System;

/// <summary>
/// A line break; its optional Height attribute gives the least height of the line it ends.
/// </summary>
[Serializable]
public class XMElement_BR : XMElement
{
    // 属性名定义
    private const string ATTR_BR_HEIGHT = "Height";

    private bool mSpecifyHeight;      // 是否指定了行高
    private int mHeight;

    public XMElement_BR()
    {
        SetEleType(EType.BR);

        mSpecifyHeight = false;
        mHeight = 0;
    }

    public virtual bool IsSpecifyHeight() { return mSpecifyHeight; }
    public virtual int GetSpecifyHeight() { return mHeight; }

    public override bool ParseAttr(string name, string val)
    {
        if (base.ParseAttr(name, val))
        {
            // 处理基类属性成功
        }
        else if (name == ATTR_BR_HEIGHT)            // 行高
        {
            mSpecifyHeight = true;
            mHeight = ConvertHelper.StringToInt(val, 0);
        }
        else
        {
            return false;
        }

        return true;
    }

    public override void Main()
    {

    }
}
