using System;

namespace CarPhy
{
	/// <summary>
	/// The limits of one car: top speed (SetMaxSpeed), acceleration, braking, turning (degrees a
	/// second), the speed a boost adds to the top speed and how long an N2O boost lasts, and the
	/// speed share (SetSpeedPercent, GetSpeedPercent) that scales the top speed or, for track
	/// obstacles, their clock.
	/// </summary>
	[Serializable]
	public class CarParam
	{
		public float mMaxSpeed = 50.0f;
		public float mAcceleration = 20.0f;
		public float mBrake = 40.0f;
		public float mTurnSpeed = 90.0f;
		public float mMaxSpeedUp = 15.0f;
		public float mSpeedUpTime = 3.0f;
		public float mSpeedPercent = 1.0f;
		public float mMaxSafetySpeed = 1.0f;

		public CarParam()
		{
		}

		public virtual void SetMaxSpeed(float maxSpeed)
		{
			mMaxSpeed = maxSpeed;
		}

		public virtual float GetSpeedPercent()
		{
			return mSpeedPercent;
		}

		public virtual void SetSpeedPercent(float speedPercent)
		{
			mSpeedPercent = speedPercent;
		}

		public virtual float GetMaxSafetySpeed()
		{
			return mMaxSafetySpeed;
		}
	}
}
