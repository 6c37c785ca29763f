using System;
using UnityEngine;

namespace CarPhy
{
	/// <summary>
	/// Spins the car model's wheel nodes with the shown speed. A model without wheel nodes has
	/// nothing to spin.
	/// </summary>
	[Serializable]
	public class CarWheel
	{
		private const string WHEEL_ROOT = "Scene Root/ROOT/carbone/MODE/carmode/wheel/";
		// Degrees a wheel turns per second for each unit of shown speed.
		private const float WHEEL_TURN = 10.0f;
		private Transform[] mWheels;
		private float mAngle;

		public CarWheel(CraftBase craft)
		{
			string[] names = Enum.GetNames(typeof(EWHEEL_POS));
			mWheels = new Transform[names.Length];
			for (int i = 0; i < names.Length; ++i)
				mWheels[i] = craft.FindNode(WHEEL_ROOT + names[i]);
		}

		public virtual void UpdateWheels(float showSpeed, float deltaTime)
		{
			mAngle = (mAngle + showSpeed * WHEEL_TURN * deltaTime) % 360;
			for (int i = 0; i < mWheels.Length; ++i)
			{
				if (mWheels[i] != null)
					mWheels[i].localRotation = Quaternion.Euler(mAngle, 0, 0);
			}
		}
	}
}
