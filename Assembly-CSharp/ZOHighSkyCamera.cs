using System;
using UnityEngine;

/// <summary>
/// A sky view: while the watched car is in it, the player camera chases a point high above the car
/// instead of its body, and goes back to the body when the car leaves.
/// </summary>
[Serializable]
public class ZOHighSkyCamera : ZoneObject
{
	public static readonly Vector3 SKY_OFFSET = new Vector3(0, 12.0f, 0);
	private GameObject mSkyNode;

	public ZOHighSkyCamera(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	public override bool IsTriggerEffectAutoDelete()
	{
		return false;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		if (!GetPlayer().IsBeingWatched())
			return;
		mSkyNode = new GameObject("HighSkyCamera");
		mSkyNode.transform.parent = GetCraft().GetNative();
		mSkyNode.transform.localPosition = SKY_OFFSET;
		CameraManager.Instance().BeginPlayerCamera(mSkyNode.transform);
	}

	public override void OnLeave()
	{
		base.OnLeave();
		if (mSkyNode == null)
			return;
		CameraManager.Instance().BeginPlayerCamera(GetCraft().GetCarBodyNode());
		UnityEngine.Object.Destroy(mSkyNode);
		mSkyNode = null;
	}
}
