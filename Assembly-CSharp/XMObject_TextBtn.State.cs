using UnityEngine;

//class XMObject_TextBtn: state, and the finger or mouse that drives it

public partial class XMObject_TextBtn
{
	public enum EState
	{
		Normal,
		Hover,
		Pressed,
	}

	string mText;

	UIDrawTexFontStyle mDrawTextStyle_Nonrmal;
	UIDrawTexFontStyle mDrawTextStyle_Hover;
	UIDrawTexFontStyle mDrawTextStyle_Press;

	UnityFontTexture mTexture_Normal;
	UnityFontTexture mTexture_Hover;
	UnityFontTexture mTexture_Press;

	bool mIsStateHover;		// 鼠标/手指在按钮上
	bool mIsStatePress;		// 在按钮上按下了
	EState mCurState;

	// The other pieces of the same wrapped button, this one included; they show one state.
	XMObject_TextBtn[] mBrothers;

	public override void OnMouseEnter()
	{
		mIsStateHover = true;
		UpdateButtonState();
	}

	/// <summary>
	/// A finger that leaves the button lets go of it: coming back does not press it again.
	/// </summary>
	public override void OnMouseLeave()
	{
		mIsStateHover = false;
		mIsStatePress = false;
		UpdateButtonState();
	}

	public override bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos)
	{
		mIsStateHover = true;
		mIsStatePress = true;
		UpdateButtonState();
		return true;
	}

	/// <summary>
	/// A release over the button that was pressed on it is a click.
	/// </summary>
	public override bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos)
	{
		bool click = mIsStatePress && mIsStateHover;
		mIsStatePress = false;
		UpdateButtonState();

		if (click) RaiseButtonClick((int)button);
		return true;
	}
}
