/// <summary>
/// The lottery chest page: what a chest costs and may give, as the game host tells it (SetUpPage).
/// Open spends a chest through ChestManager, whose result comes in UipOpenChest; Close leaves.
/// </summary>
[System.Serializable]
public class UipChest : UiDialog
{
	public UiBox			mBg;
	public UiBox			mFrame;
	public UiLabel			mTitle;
	public UiLabel			mInfo;
	public UiLabelButton	mOpen;
	public UiLabelButton	mClose;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mFrame);
		AddControl(mTitle);
		AddControl(mInfo);
		AddControl(mOpen);
		AddControl(mClose);
		mBg.SetRect(0, 0, GetWidth(), GetHeight());
		mBg.SetTexture(Singleton<UiManager>.Instance().GetBlackTexture());
	}

	public virtual void SetUpPage(string info)
	{
		mTitle.SetText(GameMessageManager.Instance().GetString(1034));
		mInfo.SetText(info);
		mOpen.SetText(GameMessageManager.Instance().GetString(1036));
		mClose.SetText(GameMessageManager.Instance().GetString(1037));
		ShowModal();
	}

	/// <summary>
	/// The page closes first, so that what the opening shows comes on top.
	/// </summary>
	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != UiButton.ON_UI_BUTTON)
			return;
		if (button == mOpen)
		{
			CloseModal();
			ChestManager.Instance().OpenChest();
		}
		else if (button == mClose)
		{
			CloseModal();
		}
	}
}
