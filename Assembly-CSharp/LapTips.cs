using System;
using UnityEngine;

/// <summary>
/// The notice of a new lap in the middle of the screen ("2/3"), shown for a short while. It is a
/// page of its own, made ready before the race (PreCreated) so that showing it does not stall
/// the race; it goes with the race's scene.
/// </summary>
[Serializable]
public class LapTips
{
	private const float SHOW_TIME = 2.0f;
	private const int TIPS_WIDTH = 300;
	private const int TIPS_HEIGHT = 80;
	private const int FONT_SIZE = 60;

	private UiPage	mPage;
	private UiLabel	mLabel;

	public virtual void PreCreated()
	{
		mPage = new GameObject("LapTips").AddComponent<UiPage>();
		mLabel = new UiLabel();
		mLabel._FontSize = FONT_SIZE;
		mLabel._Alignment = TextAnchor.MiddleCenter;
		mLabel.SetRect((mPage.GetWidth() - TIPS_WIDTH) / 2, (mPage.GetHeight() - TIPS_HEIGHT) / 2, TIPS_WIDTH, TIPS_HEIGHT);
		mPage.AddControl(mLabel);
	}

	public virtual void Activate(int curLap, int totalLap)
	{
		mLabel.SetText(curLap + "/" + totalLap);
		mPage.CancelInvoke("Hide");
		mPage.Show();
		mPage.Invoke("Hide", SHOW_TIME);
	}

	public virtual void Deactivate()
	{
		if (!mPage)
			return;
		mPage.CancelInvoke("Hide");
		mPage.Hide();
	}
}
