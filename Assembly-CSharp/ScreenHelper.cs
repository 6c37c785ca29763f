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
	/// Takes up the resolution the device gives on coming back from the background, which may
	/// differ from the one the game started with.
	/// </summary>
	public static void SetResolution()
	{
		InitScreen();
		UpdateRotio();
	}

	public static float GetFloat(int val)
	{
		return (float)val;
	}
}
