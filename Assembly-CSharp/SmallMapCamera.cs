/*
 * Keeps a top-down camera HEIGHT units above a target transform and one marker object per racer,
 * keyed by player id, moved onto that racer's car position on each Update. The constructor makes
 * markers only for players known at that moment, and Destroy removes every marker and the camera
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The small map: a camera looking straight down from high above a car, and a sign for each racer
/// that follows that racer's car. An eliminated racer's sign is deleted.
/// </summary>
[Serializable]
public class SmallMapCamera
{
	private const float HEIGHT = 200.0f;
	private GameObject mObject;
	private Camera mCamera;
	private Transform mTarget;
	private Dictionary<uint, GameObject> mPlayerSigns = new Dictionary<uint, GameObject>();

	public SmallMapCamera(Transform target)
	{
		mTarget = target;
		mObject = new GameObject("SmallMapCamera");
		mCamera = mObject.AddComponent<Camera>();
		// Pitching 90 degrees about x points the camera's forward axis straight down.
		mObject.transform.rotation = Quaternion.Euler(90, 0, 0);
		Player[] players = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for (int i = 0; i < players.Length; ++i)
			mPlayerSigns[(uint)players[i].GetPlayerId()] = new GameObject("PlayerSign" + players[i].GetPlayerId());
		// Places the camera and signs at once instead of leaving them at the world origin until
		// the first Update.
		Update(0);
	}

	public virtual void DeletePlayerSign(uint playerId)
	{
		GameObject sign;
		if (mPlayerSigns.TryGetValue(playerId, out sign))
		{
			UnityEngine.Object.Destroy(sign);
			mPlayerSigns.Remove(playerId);
		}
	}

	public virtual void Update(float deltaTime)
	{
		// A destroyed target fails this check, so the camera stays where it was last placed.
		if (mTarget)
			mObject.transform.position = mTarget.position + new Vector3(0, HEIGHT, 0);
		foreach (KeyValuePair<uint, GameObject> sign in mPlayerSigns)
		{
			Player player = Singleton<PlayerManager>.Instance().GetPlayer((int)sign.Key);
			// A sign whose player or car is gone keeps its last position.
			if (player != null && player.GetPlayerCraft() != null)
				sign.Value.transform.position = player.GetPlayerCraft().GetPosition();
		}
	}

	public virtual void Destroy()
	{
		foreach (GameObject sign in mPlayerSigns.Values)
			UnityEngine.Object.Destroy(sign);
		mPlayerSigns.Clear();
		UnityEngine.Object.Destroy(mObject);
	}
}
