using System;
using UnityEngine;

/// <summary>
/// The frame's touch input, read from the engine's Input: GetInputState samples the finger (or
/// mouse button), Update turns a new press into this frame's touch event, and ResetInputState
/// clears the event once the frame is done. A finger held on the screen stays held until
/// ResetScreenInputState drops it; it then has to be lifted before it counts again.
/// </summary>
[Serializable]
public class InputManager : Singleton<InputManager>
{
	private bool mTouchDown;

	private bool mWasTouchDown;

	private bool mIsHold;

	private bool mIsAnyTouch;

	virtual public void Initialize()
	{
		OnChangeScene();
	}

	virtual public void GetInputState()
	{
		mTouchDown = Input.GetMouseButton(0);
		for (int i = 0; i < Input.touchCount; i++)
		{
			TouchPhase phase = Input.GetTouch(i).phase;
			if (phase != TouchPhase.Ended && phase != TouchPhase.Canceled)
			{
				mTouchDown = true;
			}
		}
	}

	virtual public void Update(float deltaTime)
	{
		if (mTouchDown && !mWasTouchDown)
		{
			mIsAnyTouch = true;
			mIsHold = true;
		}
		else if (!mTouchDown)
		{
			mIsHold = false;
		}
		mWasTouchDown = mTouchDown;
	}

	virtual public void ResetInputState()
	{
		mIsAnyTouch = false;
	}

	virtual public void ResetScreenInputState()
	{
		mIsHold = false;
	}

	virtual public bool IsAnyTouch()
	{
		return mIsAnyTouch;
	}

	virtual public void OnChangeScene()
	{
		mTouchDown = false;
		mWasTouchDown = false;
		ResetScreenInputState();
		ResetInputState();
	}

	/// <summary>
	/// The finger (or mouse) in screen pixels, bottom-left origin, as the engine's Input gives it;
	/// UiManager.ScreenToGUIPoint takes it to the GUI's layout.
	/// </summary>
	public static Vector2 GetMousePosition()
	{
		return Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
	}
}
