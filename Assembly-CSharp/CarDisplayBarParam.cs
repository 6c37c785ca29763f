using System;

/// <summary>
/// A car's performance at one upgrade level as the garage shows it: top speed, top speed under
/// turbo and acceleration, each with the length of its bar (0 to 100).
/// </summary>
[Serializable]
public class CarDisplayBarParam
{
	public float	mMaxSpeed;
	public float	mMaxSpeedUp;
	public float	mSpeedUpDelta;
	public int		mBarMaxSpeed;
	public int		mBarMaxSpeedUp;
	public int		mBarSpeedUpDelta;
}
