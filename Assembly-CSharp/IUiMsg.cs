/// <summary>
/// What a control tells its handler (its page, or what SetMsg set): UiPage answers each with a
/// virtual hook that the pages override.
/// </summary>
public interface IUiMsg
{
	void OnButtonClick(UiButton button, int type);
	void OnButtonUp(UiButton button, int type);
	void OnCheckBoxChanged(UiCheckBox checkbox);
	void OnTouchCtrlDown(UiControl ctrl);
	void OnTouchCtrlUp(UiControl ctrl);
	bool OnControlShowTips(UiControl ctrl, UiTipsInfo tipsInfo);
}
