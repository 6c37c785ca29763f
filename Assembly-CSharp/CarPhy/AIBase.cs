using System;
using UnityEngine;

namespace CarPhy
{
	/// <summary>
	/// The plain car model shared by every physics kind. Each step it turns the input (throttle,
	/// steering, speed share) into speed and heading within the CarParam limits and moves the car's
	/// transform; boosts, freezes and knocks change the speed. It also keeps the car's place on the
	/// racing line (AISampleList): the nearest point GetSampleIndex(), the sideways offset
	/// GetOffset(), the laps and the distance run from the start of the line. The rigidbody is
	/// frozen: the model moves the transform itself.
	/// </summary>
	[Serializable]
	public class AIBase
	{
		protected const float SCENE_SPEEDUP_TIME = 2.0f;
		protected const float JET_SPEEDUP_TIME = 0.5f;
		// Share of the acceleration lost each second with no throttle.
		protected const float COAST_FACTOR = 0.5f;
		// Steering share and share of top speed at which the car starts to drift.
		protected const float DRIFT_STEER = 0.9f;
		protected const float DRIFT_SPEED = 0.6f;
		protected const float DRIFT_TURN = 1.3f;
		// Below this speed the car turns proportionally less.
		protected const float FULL_TURN_SPEED = 10.0f;
		// Share of speed kept after hitting a wall, being rammed by a boosting car, or a plain bump.
		protected const float WALL_KEEP = 0.8f;
		protected const float RAMMED_KEEP = 0.6f;
		protected const float BUMP_KEEP = 0.9f;
		// The path steering aims this many points ahead and steers fully at this angle off.
		protected const int LOOK_AHEAD = 2;
		protected const float STEER_ANGLE = 45.0f;
		protected const int SEARCH_AHEAD = 5;

		protected Transform mTransform;
		protected Rigidbody mRigidbody;
		protected CarParam mCarParam = new CarParam();
		protected CarController mController = new CarController();
		protected CarPhyNotify mNotify;

		protected float mSpeed;
		protected float mDeltaTime;
		protected bool mStarted;
		protected bool mInitPos;
		protected Vector3 mInitPosition;
		protected bool mInvincible;
		protected bool mFreeze;
		protected float[] mSpeedUpTimeLeft = new float[3];
		protected float[] mSpeedupMul = new float[3];
		protected ECAR_STATE mState = ECAR_STATE.GROUND;

		protected int mSampleIndex;
		protected int mLap;
		protected bool mSampleReady;
		protected float mRunDistance;
		protected Vector3 mOffset;
		protected Vector3 mAIOffset;

		public AIBase(Transform transform, Rigidbody rigidbody)
		{
			mTransform = transform;
			mRigidbody = rigidbody;
		}

		public virtual void SetNotify(CarPhyNotify notify)
		{
			mNotify = notify;
		}

		public virtual void SetCarParam(CarParam carParam)
		{
			mCarParam = carParam;
		}

		public virtual void SetController(CarController controller)
		{
			mController = controller;
		}

		public virtual void SetPhysicsStart(bool start)
		{
			mStarted = start;
		}

		public virtual bool IsStarted()
		{
			return mStarted;
		}

		/// <summary>
		/// While set, the car is held where it stood when this was called.
		/// </summary>
		public virtual void SetInitPos(bool init)
		{
			mInitPos = init;
			if (init)
				mInitPosition = mTransform.position;
		}

		public virtual void ResetPosition(Vector3 pos)
		{
			mTransform.position = pos;
			mInitPosition = pos;
			mSpeed = 0;
		}

		public virtual void ResetDirection(Quaternion dir)
		{
			mTransform.rotation = dir;
		}

		/// <summary>
		/// Invincible cars lose no speed to knocks, slow-downs or missiles; ending it also ends a
		/// freeze.
		/// </summary>
		public virtual void SetInvincible(bool invincible)
		{
			mInvincible = invincible;
			if (!invincible)
				mFreeze = false;
		}

		public virtual void Freeze()
		{
			mFreeze = true;
			mSpeed = 0;
		}

		public virtual void SlowDown(float lostPercent)
		{
			if (!mInvincible)
				mSpeed *= 1 - lostPercent;
		}

		public virtual void SpeedUp()
		{
			StartSpeedUp(ESPEEDUP_TYPE.NORMAL);
		}

		public virtual void SceneSpeedUp()
		{
			StartSpeedUp(ESPEEDUP_TYPE.SCENE);
		}

		public virtual void SmallJet()
		{
			StartSpeedUp(ESPEEDUP_TYPE.JET);
		}

		/// <summary>
		/// The multiplier lengthens that boost: its time is the base time times (1 + mul).
		/// </summary>
		public virtual void SetSpeedupMul(ESPEEDUP_TYPE type, float mul)
		{
			mSpeedupMul[(int)type] = mul;
		}

		public virtual float GetSpeedUpTime(ESPEEDUP_TYPE type)
		{
			float baseTime = mCarParam.mSpeedUpTime;
			if (type == ESPEEDUP_TYPE.SCENE)
				baseTime = SCENE_SPEEDUP_TIME;
			else if (type == ESPEEDUP_TYPE.JET)
				baseTime = JET_SPEEDUP_TIME;
			return baseTime * (1 + mSpeedupMul[(int)type]);
		}

		public virtual float GetSpeed()
		{
			return mSpeed;
		}

		/// <summary>
		/// How hard the car is drifting: the steering times the share of top speed, 0 on grip.
		/// </summary>
		public virtual float GetDriftFactorDegree()
		{
			if (mState != ECAR_STATE.DRIFT_GROUND)
				return 0;
			return GetSteer() * mSpeed / mCarParam.mMaxSpeed * DRIFT_TURN;
		}

		public virtual void SetAIOffset(float offset)
		{
			mAIOffset = new Vector3(0, 0, offset);
		}

		/// <summary>
		/// Starts measuring the car along the racing line, from the nearest point as soon as the
		/// line is there. A car nearer the end of the loop than its start stands behind the start
		/// line, so its distance run starts below zero.
		/// </summary>
		public virtual void InitializeSample()
		{
			mSampleIndex = 0;
			mLap = 0;
			mRunDistance = 0;
			mSampleReady = false;
			if (AISampleList.Instance().GetCount() >= 2)
				LocateSample();
		}

		public virtual float GetRunDistance()
		{
			return mRunDistance;
		}

		public virtual bool CanControled()
		{
			return mStarted && !mFreeze;
		}

		/// <summary>
		/// True while an N2O boost runs, so another cannot be stacked on it.
		/// </summary>
		public virtual bool HasWorldGreatMule()
		{
			return mSpeedUpTimeLeft[(int)ESPEEDUP_TYPE.NORMAL] > 0;
		}

		public virtual bool IsForbidPickUp()
		{
			return mFreeze;
		}

		public virtual bool IsSpeedUp()
		{
			for (int i = 0; i < mSpeedUpTimeLeft.Length; ++i)
			{
				if (mSpeedUpTimeLeft[i] > 0)
					return true;
			}
			return false;
		}

		// The last physics step's time.
		public virtual float GetDeltaTime()
		{
			return mDeltaTime;
		}

		// Not frozen.
		public virtual bool IsNotFrozen()
		{
			return !mFreeze;
		}

		// Index of the racing-line point the car is at.
		public virtual int GetSampleIndex()
		{
			return mSampleIndex;
		}

		// The car's sideways offset (z) from the racing line.
		public virtual Vector3 GetOffset()
		{
			return mOffset;
		}

		/// <summary>
		/// A hit on anything slows the car.
		/// </summary>
		public virtual void OnCollisionEnter(Collision collision)
		{
			if (!mInvincible)
				mSpeed *= WALL_KEEP;
		}

		/// <summary>
		/// A hit on another car pushes this one out along the contact's normal by half the other's
		/// size, so that the two stop touching; a frozen car is like a wall, a boosting one rams
		/// this car harder.
		/// </summary>
		public virtual void OnCollisionEnter(PhsCollisionInput input)
		{
			mTransform.position = mTransform.position + input.mCollisionNormal * Math.Abs(Dot(input.mOtherSize, input.mCollisionNormal) * 0.5f);
			if (mInvincible)
				return;
			if (input.mFreeze)
				mSpeed *= WALL_KEEP;
			else if (input.mSpeedUp && !IsSpeedUp())
				mSpeed *= RAMMED_KEEP;
			else
				mSpeed *= BUMP_KEEP;
		}

		public virtual void OnCollisionExit(Collision collision)
		{
		}

		public virtual void Update(float deltaTime)
		{
			mDeltaTime = deltaTime;
			if (mInitPos)
				mTransform.position = mInitPosition;
			if (!mStarted)
			{
				mSpeed = 0;
				return;
			}
			Step(deltaTime);
		}

		protected virtual float GetThrottle()
		{
			return mController.mForward;
		}

		protected virtual float GetSteer()
		{
			return mController.mRotate;
		}

		protected virtual float GetMaxSpeed()
		{
			return (IsSpeedUp() ? mCarParam.mMaxSpeed + mCarParam.mMaxSpeedUp : mCarParam.mMaxSpeed) * mController.mSpeedPercent;
		}

		/// <summary>
		/// One physics step: speed from throttle and brake within the top speed, heading from the
		/// steering, then the move along the heading.
		/// </summary>
		protected virtual void Step(float deltaTime)
		{
			for (int i = 0; i < mSpeedUpTimeLeft.Length; ++i)
			{
				if (mSpeedUpTimeLeft[i] > 0)
					mSpeedUpTimeLeft[i] -= deltaTime;
			}
			float maxSpeed = GetMaxSpeed();
			float throttle = mFreeze ? 0 : GetThrottle();
			float steer = mFreeze ? 0 : GetSteer();
			float accel = IsSpeedUp() ? mCarParam.mAcceleration * 2 : mCarParam.mAcceleration;

			if (mFreeze)
				mSpeed = 0;
			else if (mSpeed > maxSpeed)
				mSpeed = Math.Max(maxSpeed, mSpeed - mCarParam.mBrake * deltaTime);
			else if (throttle > 0)
				mSpeed = Math.Min(mSpeed + accel * throttle * deltaTime, maxSpeed);
			else if (throttle < 0)
				mSpeed = Math.Max(0, mSpeed + mCarParam.mBrake * throttle * deltaTime);
			else
				mSpeed = Math.Max(0, mSpeed - mCarParam.mAcceleration * COAST_FACTOR * deltaTime);

			ECAR_STATE state = (Math.Abs(steer) >= DRIFT_STEER && mSpeed >= maxSpeed * DRIFT_SPEED) ? ECAR_STATE.DRIFT_GROUND : ECAR_STATE.GROUND;
			if (state != mState)
			{
				mState = state;
				if (mNotify != null)
					mNotify.OnDriftState(state == ECAR_STATE.DRIFT_GROUND, state == ECAR_STATE.GROUND, state);
			}

			float turn = mCarParam.mTurnSpeed * steer * Math.Min(mSpeed / FULL_TURN_SPEED, 1);
			if (mState == ECAR_STATE.DRIFT_GROUND)
				turn *= DRIFT_TURN;
			Quaternion rotation = Quaternion.Euler(0, YawOf(mTransform.rotation) + turn * deltaTime, 0);
			mTransform.rotation = rotation;
			mTransform.position = mTransform.position + rotation * new Vector3(0, 0, mSpeed * deltaTime);

			UpdateSample();
		}

		protected virtual void StartSpeedUp(ESPEEDUP_TYPE type)
		{
			mSpeedUpTimeLeft[(int)type] = GetSpeedUpTime(type);
			if (mNotify != null)
				mNotify.OnSpeedUp(type);
		}

		/// <summary>
		/// Moves the point index forward to the nearest of the next few points (a new lap when it
		/// passes the last one) and measures the offset and the distance run.
		/// </summary>
		protected virtual void UpdateSample()
		{
			AISampleList samples = AISampleList.Instance();
			if (samples.GetCount() < 2)
				return;
			if (!mSampleReady)
			{
				LocateSample();
				return;
			}
			Vector3 pos = mTransform.position;
			int best = mSampleIndex;
			float bestDist = Vector3.Distance(pos, samples.GetPoint(best));
			for (int i = 1; i <= SEARCH_AHEAD; ++i)
			{
				int index = samples.Wrap(mSampleIndex + i);
				float dist = Vector3.Distance(pos, samples.GetPoint(index));
				if (dist < bestDist)
				{
					best = index;
					bestDist = dist;
				}
			}
			if (best < mSampleIndex)
				mLap++;
			mSampleIndex = best;
			Measure();
		}

		protected virtual void LocateSample()
		{
			AISampleList samples = AISampleList.Instance();
			float best = float.MaxValue;
			for (int i = 0; i < samples.GetCount(); ++i)
			{
				float dist = Vector3.Distance(mTransform.position, samples.GetPoint(i));
				if (dist < best)
				{
					best = dist;
					mSampleIndex = i;
				}
			}
			mLap = mSampleIndex > samples.GetCount() / 2 ? -1 : 0;
			mSampleReady = true;
			Measure();
		}

		protected virtual void Measure()
		{
			AISampleList samples = AISampleList.Instance();
			mOffset = new Vector3(0, 0, Dot(mTransform.position - samples.GetPoint(mSampleIndex), samples.GetSide(mSampleIndex)));
			mRunDistance = GetPathDistance();
		}

		protected virtual float GetPathDistance()
		{
			AISampleList samples = AISampleList.Instance();
			return mLap * samples.GetLength() + samples.GetDistance(mSampleIndex)
				+ Dot(mTransform.position - samples.GetPoint(mSampleIndex), samples.GetDirection(mSampleIndex));
		}

		/// <summary>
		/// Steering (-1..1) toward the racing line a few points ahead, kept at the AI offset.
		/// </summary>
		public virtual float GetPathSteer()
		{
			AISampleList samples = AISampleList.Instance();
			int index = mSampleIndex + LOOK_AHEAD;
			Vector3 target = samples.GetPoint(index) + samples.GetSide(index) * mAIOffset.z;
			Vector3 local = mTransform.InverseTransformPoint(target);
			float angle = (float)(Math.Atan2(local.x, local.z) * 180 / Math.PI);
			return Mathf.Clamp(angle / STEER_ANGLE, -1, 1);
		}

		protected static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		protected static float YawOf(Quaternion rotation)
		{
			Vector3 forward = rotation * new Vector3(0, 0, 1);
			return (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI);
		}
	}
}
