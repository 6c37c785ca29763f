using System;

/// <summary>
/// Base of the parsed pieces of marked-up text: each knows its type and reads its tag's
/// attributes and body.
/// </summary>
[Serializable]
public class XMElement
{
    [Serializable]
    public enum EType
    {
        Unknow = 0,
        Text,                   // 文本
        TextStyle,              // 文本风格
        Image,                  // 图片
        BR,                     // 换行
        TextBtn,                // 文字按钮
        ImageBtn,               // 图片按钮
        Item,                   // 物品信息
    }

    // 属性值定义
    protected const string ATTR_VAL_YES = "Yes";
    protected const string ATTR_VAL_NO = "No";
    protected const char ATTR_VAL_SPLIT = ',';

    private EType mEleType;

    public XMElement()
    {
        mEleType = EType.Unknow;
    }

    public virtual EType GetEleType() { return mEleType; }

    /// <summary>
    /// The base knows no attribute; a derived element tries this first and handles the name
    /// itself when this returns false.
    /// </summary>
    public virtual bool ParseAttr(string name, string val)
    {
        return false;
    }

    /// <summary>
    /// The base takes no tag body.
    /// </summary>
    public virtual bool ParseValue(string val)
    {
        return false;
    }

    protected virtual void SetEleType(EType type) { mEleType = type; }

    public virtual void Main()
    {

    }
}
