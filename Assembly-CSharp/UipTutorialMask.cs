using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tutorial's mask: dims the screen above every other page and takes every touch, except on
/// the guest controls (the controls of other pages that the player is to press), which get their
/// touches as usual. An arrow points at a control, and a tip or the steering guide may show.
/// </summary>
[Serializable]
public class UipTutorialMask : UiPage
{
	public UiBox		mMask;
	public UiBox		mArrow;
	public UiBox		mTipsBg;
	public UiLabel		mTips;
	public UiBox		mDirection;

	private List<UiControl> mGuestList = new List<UiControl>();

	public override void CreateChild()
	{
		AddControl(mMask);
		AddControl(mArrow);
		AddControl(mTipsBg);
		AddControl(mTips);
		AddControl(mDirection);
	}

	public override void Init()
	{
		_Property._IsAlwaysOnTop = true;
	}

	public virtual void AddGuestControl(UiControl ctrl)
	{
		if (ctrl != null && !mGuestList.Contains(ctrl))
			mGuestList.Add(ctrl);
	}

	public virtual void ClearGuestControl()
	{
		mGuestList.Clear();
	}

	public virtual void SetArrowPoint(UiControl ctrl)
	{
		SetArrowPoint(ctrl, 0, 0);
	}

	/// <summary>
	/// Puts the arrow over the middle of the control's top edge, moved by the offsets.
	/// </summary>
	public virtual void SetArrowPoint(UiControl ctrl, int offsetX, int offsetY)
	{
		if (ctrl == null)
		{
			mArrow.Hide();
			return;
		}
		Rect rect = ctrl.GetRect();
		mArrow.SetPos((int)(rect.x + (rect.width - mArrow.GetWidth()) / 2) + offsetX, (int)rect.y - mArrow.GetHeight() + offsetY);
		mArrow.Show();
	}

	public virtual void ShowTips(string tips)
	{
		mTips.SetText(tips);
		mTips.Show();
		mTipsBg.Show();
	}

	public virtual void ShowCtrlDirectionTutorial()
	{
		mDirection.Show();
	}

	/// <summary>
	/// Starts a new step's mask: the tip and the steering guide are hidden until asked for.
	/// </summary>
	public virtual void RefreshMask()
	{
		mTips.Hide();
		mTipsBg.Hide();
		mDirection.Hide();
	}

	public override void OnHide()
	{
		mArrow.Hide();
	}

	/// <summary>
	/// A guest control under the point gets the touch; anything else is stopped by the mask.
	/// </summary>
	public override UiControl GetPointTopCtrl(Vector2 point)
	{
		for (int i = 0; i < mGuestList.Count; i++)
		{
			UiControl ctrl = mGuestList[i].GetPointTopCtrl(point);
			if (ctrl != null)
				return ctrl;
		}
		return mMask;
	}
}
