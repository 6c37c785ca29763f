using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race's progress bar: a sign for each racer along it, as far as the share of the race that
/// the racer has run, the host's sign apart.
/// </summary>
[Serializable]
public class UiRacingProgress : UiControl
{
	private const int SIGN_SIZE = 16;

	public Texture2D mHostSign;
	public Texture2D mPlayerSign;

	private List<Player> mPlayers = new List<Player>();
	private float mRaceLength;

	public virtual void SetRaceLength(float raceLength)
	{
		mRaceLength = raceLength;
	}

	public virtual void RegisterPlayer(Player player)
	{
		if (!mPlayers.Contains(player))
			mPlayers.Add(player);
	}

	public virtual void UnregisterPlayer(Player player)
	{
		mPlayers.Remove(player);
	}

	protected override void Draw(UiRenderState renderState)
	{
		if (Event.current.type != EventType.Repaint || mRaceLength <= 0)
			return;
		Rect rect = GetRect();
		for (int i = 0; i < mPlayers.Count; ++i)
		{
			Texture2D sign = mPlayers[i].IsHost() ? mHostSign : mPlayerSign;
			if (!sign)
				continue;
			float share = Mathf.Clamp01(mPlayers[i].GetRaceInfo().mRunDistance / mRaceLength);
			GUI.DrawTexture(new Rect(rect.x + (rect.width - SIGN_SIZE) * share, rect.y, SIGN_SIZE, rect.height), sign);
		}
	}
}
