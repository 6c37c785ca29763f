/// <summary>
/// What holds XM objects (the rich-text label): gives them its default text style and takes
/// their text button clicks.
/// </summary>
public interface IXMObjectHost
{
    XMTextStyle XMObjectHost_GetDefaultTextStyle();

    void XMObjectHost_OnTextBtnClick(XMObject_TextBtn textBtn, int fingerIndex);
}
