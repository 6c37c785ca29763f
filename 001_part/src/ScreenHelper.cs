using System;
using UnityEngine;

[Serializable]
public class ScreenHelper
{
	public const int LAYOUT_WIDTH = 1200;

	public const int LAYOUT_HEIGHT = 720;

	private static int mScreenWidth = LAYOUT_WIDTH;

	private static int mScreenHeight = LAYOUT_HEIGHT;

	private static float mRotioX = 1f;

	private static float mRotioY = 1f;

	/// <summary>
	/// Remembers the resolution the game started with.
	/// </summary>
	public static void InitScreen()
	{
		mScreenWidth = Screen.width;
		mScreenHeight = Screen.height;
	}

	/// <summary>
	/// The screen's ratio to the 1200 x 720 layout, e.g. 1920 x 1080 gives 1.6 and 1.5.
	/// </summary>
	public static void UpdateRotio()
	{
		mRotioX = (float)Screen.width / LAYOUT_WIDTH;
		mRotioY = (float)Screen.height / LAYOUT_HEIGHT;
	}

	/// <summary>
	/// Puts back the resolution the game started with, which a device may change while the game
	/// is in the background.
	/// </summary>
	public static void SetResolution()
	{
		Screen.SetResolution(mScreenWidth, mScreenHeight, true);
		UpdateRotio();
	}

	public static float GetFloat(int val)
	{
		return (float)val;
	}
}
