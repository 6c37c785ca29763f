using System;
using UnityEngine;

namespace CarPhy
{
	/// <summary>
	/// Physics of an obstacle car: placed on the racing line at a point and offset, it cruises along
	/// the line at its top speed once Run, on a clock scaled by its owner (SetScaledDeltaTime);
	/// SetEnableControl(false) takes its control away so it coasts.
	/// </summary>
	[Serializable]
	public class CarCPHinder : AIBase
	{
		private bool mEnableControl = true;
		private float mScaledDeltaTime;
		private int mStartIndex;
		private Vector3 mStartOffset;

		public CarCPHinder(Transform transform, Rigidbody rigidbody) : base(transform, rigidbody)
		{
		}

		public virtual void SetEnableControl(bool enable)
		{
			mEnableControl = enable;
		}

		public virtual void SetScaledDeltaTime(float scaledDeltaTime)
		{
			mScaledDeltaTime = scaledDeltaTime;
		}

		public virtual void Run()
		{
			SetPhysicsStart(true);
		}

		public virtual void Stop()
		{
			SetPhysicsStart(false);
		}

		public virtual void SetStartIndex(int index, Vector3 offset)
		{
			mStartIndex = index;
			mStartOffset = offset;
			Reset();
		}

		/// <summary>
		/// Back to the start point: on the line at the start offset, facing along it, standing.
		/// </summary>
		public virtual void Reset()
		{
			AISampleList samples = AISampleList.Instance();
			mSampleIndex = samples.Wrap(mStartIndex);
			mAIOffset = mStartOffset;
			ResetPosition(samples.GetPoint(mSampleIndex) + samples.GetSide(mSampleIndex) * mStartOffset.z);
			ResetDirection(Quaternion.LookRotation(samples.GetDirection(mSampleIndex)));
			mLap = 0;
			mSampleReady = true;
			Measure();
		}

		public override void Update(float deltaTime)
		{
			mDeltaTime = deltaTime;
			if (!mStarted)
			{
				mSpeed = 0;
				return;
			}
			Step(mScaledDeltaTime);
		}

		protected override float GetThrottle()
		{
			return mEnableControl ? 1 : 0;
		}

		protected override float GetSteer()
		{
			return mEnableControl ? GetPathSteer() : 0;
		}

		protected override float GetMaxSpeed()
		{
			return IsSpeedUp() ? mCarParam.mMaxSpeed + mCarParam.mMaxSpeedUp : mCarParam.mMaxSpeed;
		}
	}
}
