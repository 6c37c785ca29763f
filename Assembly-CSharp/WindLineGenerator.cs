using System;
using UnityEngine;

/// <summary>
/// The wind lines of speed: a screen effect (a blank placeholder on the screen-effect layer) held in
/// front of the main camera while the car's shown speed is at least SHOW_SPEED, its lines growing
/// to full at FULL_SPEED.
/// </summary>
[Serializable]
public class WindLineGenerator
{
	private const string WIND_LINE_PATH = "Effect/Screen/WindLine/WindLine";
	public const float SHOW_SPEED = 150.0f;
	public const float FULL_SPEED = 250.0f;
	public static readonly Vector3 SCREEN_OFFSET = new Vector3(0, 0, 2.0f);

	private CraftBase mCraft;
	private GameObject mWindLine;

	virtual public void BeginShow(CraftBase craft)
	{
		EndShow();
		mCraft = craft;
		mWindLine = ObjectLoader.LoadGameObject(WIND_LINE_PATH);
		if (mWindLine)
		{
			mWindLine.layer = ScreenEffectManager.SCREEN_EFFECT_LAYER;
			mWindLine.SetActive(false);
		}
	}

	virtual public void Update()
	{
		if (!mWindLine)
			return;
		Camera camera = Camera.main;
		float speed = mCraft.GetCurShowSpeed();
		bool show = camera && speed >= SHOW_SPEED;
		mWindLine.SetActive(show);
		if (!show)
			return;
		mWindLine.transform.position = camera.transform.position + camera.transform.rotation * SCREEN_OFFSET;
		mWindLine.transform.rotation = camera.transform.rotation;
		mWindLine.transform.localScale = Vector3.one * Mathf.Clamp01((speed - SHOW_SPEED) / (FULL_SPEED - SHOW_SPEED));
	}

	virtual public void EndShow()
	{
		if (mWindLine)
			UnityEngine.Object.Destroy(mWindLine);
		mWindLine = null;
		mCraft = null;
	}
}
