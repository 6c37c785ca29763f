using System;
using UnityEngine;

/// <summary>
/// Opens over the achievement or task list when one was finished, to tell so; the title says
/// which of the two it is. Any button closes it.
/// </summary>
[Serializable]
public class UipMissionFinished : UiDialog
{
	public UiBox		mBg;
	public UiBox		mTitle;
	public UiLabel		mContext;
	public UiButton		mOK;
	public Texture2D	mAchievementTitle;
	public Texture2D	mTaskTitle;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mContext);
		AddControl(mOK);
	}

	/// <summary>
	/// True for an achievement, false for a task; the text tells how many rewards wait.
	/// </summary>
	public virtual void IsAchievementResult(bool isAchievement)
	{
		mTitle.SetTexture(isAchievement ? mAchievementTitle : mTaskTitle);
		uint canAccept = isAchievement ? AchievementManager.Instance().GetCanAcceptCnt() : TaskManager.Instance().GetCanAcceptCnt();
		mContext.SetText(canAccept.ToString());
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
			Hide();
	}
}
