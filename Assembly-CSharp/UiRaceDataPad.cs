using System;

/// <summary>
/// The race's data pad: the host's speed and the gold picked up.
/// </summary>
[Serializable]
public class UiRaceDataPad : UiControl
{
	public UiNumber mSpeedNumber = new UiNumber();
	public UiNumber mGoldNumber = new UiNumber();

	private float mSpeed;

	public override void CreateChild()
	{
		AddChild(mSpeedNumber);
		AddChild(mGoldNumber);
	}

	public virtual void SetSpeed(float speed)
	{
		mSpeed = speed;
		mSpeedNumber.SetCurValue((int)speed);
	}

	public virtual float GetSpeed()
	{
		return mSpeed;
	}

	public virtual void SetGold(int gold)
	{
		mGoldNumber.SetCurValue(gold);
	}

	public virtual int GetGold()
	{
		return mGoldNumber.GetCurValue();
	}
}
