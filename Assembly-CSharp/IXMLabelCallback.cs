/// <summary>
/// Told when a text button inside a rich-text label is clicked.
/// </summary>
public interface IXMLabelCallback
{
    void XMLabel_OnTextBtnClick(UIXMLabel label, XMObject_TextBtn textBtn, int fingerIndex);
}
