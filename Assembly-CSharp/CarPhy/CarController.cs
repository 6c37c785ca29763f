using System;

namespace CarPhy
{
	/// <summary>
	/// One step's driving input handed to the car physics: throttle (negative brakes), steering, and
	/// the share of the car's top speed it may reach. The statics are the input limits and the tilt
	/// steering switch that GravityManager keeps.
	/// </summary>
	[Serializable]
	public class CarController
	{
		public static bool mGravity;
		public static float forward = 1.0f;
		public static float rotate = 1.0f;

		public float mForward;
		public float mRotate;
		public float mSpeedPercent = 1.0f;

		public CarController()
		{
		}

		public CarController(CarController other)
		{
			mForward = other.mForward;
			mRotate = other.mRotate;
			mSpeedPercent = other.mSpeedPercent;
		}
	}
}
