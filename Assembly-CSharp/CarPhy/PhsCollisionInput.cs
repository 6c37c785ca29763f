using System;
using UnityEngine;

namespace CarPhy
{
	/// <summary>
	/// What one car learns about the other when they touch: where, how the other stands, whether it
	/// is boosting or frozen, and its last physics step.
	/// </summary>
	[Serializable]
	public class PhsCollisionInput
	{
		public Vector3 mCollisionPos;
		public Vector3 mCollisionNormal;
		public Vector3 mOtherPos;
		public Quaternion mOtherRot;
		public Vector3 mOtherSize;
		public float mTargetDeltaTime;
		public bool mSpeedUp;
		public bool mFreeze;
		public int mOtherPlayerID;

		public PhsCollisionInput()
		{
		}
	}
}
