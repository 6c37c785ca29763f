/// <summary>
/// What holds XM objects (the rich-text label): takes their text button clicks.
/// </summary>
public interface IXMObjectHost
{
    void XMObjectHost_OnTextBtnClick(XMObject_TextBtn textBtn, int fingerIndex);
}
