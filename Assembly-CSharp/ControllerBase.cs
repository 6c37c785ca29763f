using System;
using CarPhy;

/// <summary>
/// Makes a car's driving input each frame and hands a copy to the physics. The input can be saved
/// and zeroed while the car waits for the start, and restored after. The base makes no input.
/// </summary>
[Serializable]
public class ControllerBase
{
	protected CarController mCarController = new CarController();
	private CarController mSavedData;
	protected bool mWaitForStart;
	protected bool mFinishMatch;

	public ControllerBase()
	{
	}

	/// <summary>
	/// Starts the controller from no input.
	/// </summary>
	public virtual void InitTarget()
	{
		mCarController = new CarController();
	}

	public virtual void ProcessControll(float deltaTime)
	{
	}

	public virtual CarController CopyToCarController()
	{
		return new CarController(mCarController);
	}

	public virtual void PushData()
	{
		mSavedData = new CarController(mCarController);
	}

	public virtual void PopData()
	{
		mCarController = mSavedData;
	}

	public virtual void ResetData()
	{
		mCarController.mForward = 0;
		mCarController.mRotate = 0;
	}

	public virtual void SetWaitForStart(bool wait)
	{
		mWaitForStart = wait;
	}

	public virtual bool IsWaitForStart()
	{
		return mWaitForStart;
	}

	public virtual void SetFinishMatch(bool finish)
	{
		mFinishMatch = finish;
	}

	public virtual bool IsFinishMatch()
	{
		return mFinishMatch;
	}
}
