using System;

/// <summary>
/// The on-screen steering: left and right touch areas over the race, shown while
/// ScreenControlManager has the screen controls on.
/// </summary>
[Serializable]
public class UipScreenControl : UiPage
{
	public UiButton		mLeftBtn;
	public UiButton		mRightBtn;

	public override void CreateChild()
	{
		AddControl(mLeftBtn);
		AddControl(mRightBtn);
	}
}
