using System;
using UnityEngine;

/// <summary>
/// The buy window of the garage, the driver page and the race: the question of a CallSysDialog with
/// its OK and cancel buttons, a line on the price when there is one, and the icon of what is bought
/// (the window type indexes mIconList).
/// </summary>
[Serializable]
public class UipBuyItems : UiDialog
{
	public UiBox		mBg;
	public UiBox		mIcon;
	public UiLabel		mTitle;
	public UiLabel		mContext;
	public UiLabel		mExText;
	public UiLabelButton	mOK;
	public UiLabelButton	mCancel;
	public Texture2D[]	mIconList;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mIcon);
		AddControl(mTitle);
		AddControl(mContext);
		AddControl(mExText);
		AddControl(mOK);
		AddControl(mCancel);
	}

	/// <summary>
	/// Opens the window for the call; syncTask tells a window opened from a race, which stays
	/// above the race until answered.
	/// </summary>
	public virtual void CreateWindow(CallSysDialog call, bool syncTask, int type)
	{
		mCall = call;
		mTitle.SetText(call.mTitle);
		mContext.SetText(call.mText);
		mExText.SetText(call.mExText);
		mExText.SetVisible(!string.IsNullOrEmpty(call.mExText));
		mOK.SetText(call.mOKText);
		mCancel.SetText(call.mCancelText);
		if (mIconList != null && type >= 0 && type < mIconList.Length)
			mIcon.SetTexture(mIconList[type]);
		if (syncTask)
			_Property._IsAlwaysOnTop = true;
		ShowModal();
	}

	public override void OnHide()
	{
		_Property._IsAlwaysOnTop = false;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		AnswerCall(button, type, mOK, mCancel);
	}
}
