/*
 * Lazily created shared object holding an on/off flag for on-screen controls. Changing the flag
 * updates the screen control page's visibility, and turning it off also resets screen input state.
 * DeleteInstance drops the object, so the next Instance call starts again with the flag off.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ScreenControlManager  
{
	public ScreenControlManager() {
		mActivity = false;
	}
	static ScreenControlManager() {
		mInstance_ = null;
	}
	public static ScreenControlManager Instance() {
		if (RuntimeServices.EqualityOperator(mInstance_, null))
			mInstance_ = new ScreenControlManager();
		return mInstance_;
	}
	public static void DeleteInstance() {
		if (!RuntimeServices.EqualityOperator(mInstance_, null))
			mInstance_ = null;
	}
	public static bool IsLoadInstance() {
		return !RuntimeServices.EqualityOperator(mInstance_, null);
	}
	public virtual void SetActivity(bool active) {
		mActivity = active;
		UpdateUI();
		if (!active)
			InputManager.Instance().ResetScreenInputState();
	}
	public virtual bool IsActivity() {
		return mActivity;
	}
	public virtual void UpdateUI() {
		// When no UipScreenControl page is found, the cast gives null and no visibility change is
		// made.
		var ctrlPage = Singleton<UiManager>.Instance().GetUiPage(typeof(UipScreenControl)) as UipScreenControl;
		if (ctrlPage)
			ctrlPage.SetVisible(mActivity);
	}
	public virtual void Main() {
	}
	private static ScreenControlManager mInstance_;
	private bool mActivity;
}
