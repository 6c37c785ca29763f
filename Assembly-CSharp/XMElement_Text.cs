using System;

/// <summary>
/// A run of text: plain characters gathered by the parser, or the body of a text tag whose
/// attributes give the run its own style (the text style tag's attributes, parsed as that tag does).
/// </summary>
[Serializable]
public class XMElement_Text : XMElement_TextStyle
{
    private string mText;

    public XMElement_Text()
    {
        SetEleType(EType.Text);

        mText = string.Empty;
    }

    public virtual string GetText() { return mText; }

    // 添加一个字符
    public virtual void AddCharacter(char c)
    {
        mText += c;
    }

    /// <summary>
    /// The body of a text tag is the text itself.
    /// </summary>
    public override bool ParseValue(string val)
    {
        mText = val;
        return true;
    }
}
