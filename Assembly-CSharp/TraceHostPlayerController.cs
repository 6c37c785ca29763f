using System;
using CarPhy;
using UnityEngine;

/// <summary>
/// The host's driving: the car accelerates by itself up to its balance share of top speed and the
/// player steers it, by tilting the device while gravity steering is on, otherwise by holding a
/// finger on the left or right half of the screen. Once the match is finished the car drives
/// itself along the racing line.
/// </summary>
[Serializable]
public class TraceHostPlayerController : ControllerBase
{
	public float mBanlanceSpeedPercent = 1.0f;
	private CraftBase mCraft;

	public TraceHostPlayerController(CraftBase craft)
	{
		mCraft = craft;
	}

	public override void ProcessControll(float deltaTime)
	{
		mCarController.mSpeedPercent = mBanlanceSpeedPercent;
		mCarController.mForward = CarController.forward;
		if (IsFinishMatch())
			mCarController.mRotate = mCraft.GetCarAi().GetPathSteer() * CarController.rotate;
		else if (CarController.mGravity)
			mCarController.mRotate = GravityManager.Instance().Horizontal();
		else if (Input.GetMouseButton(0) || Input.touchCount > 0)
			mCarController.mRotate = InputManager.GetMousePosition().x < Screen.width / 2 ? -CarController.rotate : CarController.rotate;
		else
			mCarController.mRotate = 0;
	}
}
