/*
 * Follows one finger inside a listened rectangle and turns its movement into per-axis drag deltas,
 * and into a fling ("run") distance and time when it lifts fast enough. StartTouch arms it with
 * the rectangle, and Tick has to be called every frame: it latches the first touch that begins
 * inside the rectangle, then follows it by fingerId until it ends, is cancelled or disappears.
 * While the finger moves, each axis accumulates distance and time for as long as its direction
 * holds. LastTouchInfo records phase, frame delta and the move threshold, and LastRunInfo holds a
 * fling. Callers read both through the getters and reset them.
 */
using System;
using UnityEngine;

[Serializable]
public class UiScrollTouch
{
	/// <summary>
	/// Per-axis state of the followed touch: last phase, last frame delta, whether the move
	/// threshold was passed and whether the touch ended.
	/// </summary>
	[Serializable]
	public class LastTouchInfo
	{
		public bool mIsEnd;

		public bool mHasMoved;

		public TouchPhase mTouchPhase;

		public float mDeltaMove;

		public LastTouchInfo()
		{
			// Phase starts as Ended, so no movement is reported before any touch arrives.
			mTouchPhase = TouchPhase.Ended;
		}

		public virtual void Reset()
		{
			mIsEnd = false;
			mHasMoved = false;
			mTouchPhase = TouchPhase.Ended;
			mDeltaMove = 0f;
		}

		public virtual void SetTouchEnd(bool isEnd)
		{
			mIsEnd = isEnd;
		}

		public virtual void SetTouchMove(bool isMove)
		{
			mHasMoved = isMove;
		}

		public virtual void SetDeltaMove(float move)
		{
			mDeltaMove = move;
		}

		public virtual void SetPhase(TouchPhase phase)
		{
			mTouchPhase = phase;
		}

		public virtual bool IsEnd()
		{
			return mIsEnd;
		}

		public virtual bool HasMoved()
		{
			return mHasMoved;
		}

		public virtual float GetDeltaMove()
		{
			return mDeltaMove;
		}

		public virtual TouchPhase GetPhase()
		{
			return mTouchPhase;
		}
	}

	/// <summary>
	/// Fling produced on release: signed distance and duration, valid while mIsRun is true.
	/// </summary>
	[Serializable]
	public class LastRunInfo
	{
		public bool mIsRun;

		public float mDeltaRunDistance;

		public float mRunTime;

		public virtual void Reset()
		{
			mIsRun = false;
			mDeltaRunDistance = 0f;
			mRunTime = 0f;
		}

		public virtual void Run(float distance, float time)
		{
			mIsRun = true;
			mDeltaRunDistance = distance;
			mRunTime = time;
		}

		public virtual bool IsRun()
		{
			return mIsRun;
		}

		public virtual float GetRunDistance()
		{
			return mDeltaRunDistance;
		}

		public virtual float GetRunTime()
		{
			return mRunTime;
		}
	}

	/// <summary>
	/// Direction of the current stretch of vertical movement; Up is set for positive
	/// deltaPosition.y, Down for zero or negative.
	/// </summary>
	[Serializable]
	public enum ETouchVerticalDir
	{
		None,
		Up,
		Down
	}

	/// <summary>
	/// Right is set for positive deltaPosition.x, Left for zero or negative.
	/// </summary>
	[Serializable]
	public enum ETouchHorizontalDir
	{
		None,
		Left,
		Right
	}

	/// <summary>
	/// Base fling duration in seconds; the run time computed in Tick works out to this value.
	/// </summary>
	private readonly float RUN_TIME = 0.5f;

	/// <summary>
	/// Default speed, in distance per second, that a stroke has to exceed to produce a fling.
	/// </summary>
	private readonly float MIN_RUN_SPEED = 550f;

	/// <summary>
	/// Never assigned, so it holds 0f and any positive accumulated distance counts as a move unless
	/// SetMinMoveDistance is called.
	/// </summary>
	private readonly float MIN_MOVE_DISTANCE;

	private UiRect mListenRect;

	private bool mIsListen;

	/// <summary>
	/// fingerId of the followed touch, or -1 while none is followed.
	/// </summary>
	private int mCurTouchID = -1;

	private LastTouchInfo mLastTouchInfoY = new LastTouchInfo();

	private LastRunInfo mLastRunInfoY = new LastRunInfo();

	private LastTouchInfo mLastTouchInfoX = new LastTouchInfo();

	private LastRunInfo mLastRunInfoX = new LastRunInfo();

	/// <summary>
	/// Time and distance summed over the current stretch of movement in one vertical direction.
	/// </summary>
	private float mUseTimeY;

	private float mDistanceY;

	private ETouchVerticalDir mVerticalDir = ETouchVerticalDir.None;

	/// <summary>
	/// Time and distance summed over the current stretch of movement in one horizontal direction.
	/// </summary>
	private float mUseTimeX;

	private float mDistanceX;

	private ETouchHorizontalDir mHorizontalDir = ETouchHorizontalDir.None;

	private float mMinRunAwaySpeed;

	private float mMinMoveDistance;

	public UiScrollTouch()
	{
		mMinRunAwaySpeed = MIN_RUN_SPEED;
		mMinMoveDistance = MIN_MOVE_DISTANCE;
	}

	/// <summary>
	/// Only new touches are latched; positions are converted with UiManager.ScreenToGUIPoint before
	/// being tested against rect.
	/// </summary>
	public virtual void StartTouch(UiRect rect)
	{
		mIsListen = true;
		mListenRect = rect;
	}

	/// <summary>
	/// Drops the followed finger and the accumulators but leaves the last touch and run info for
	/// callers to read.
	/// </summary>
	public virtual void StopTouch()
	{
		mIsListen = false;
		EndTouch();
	}

	public virtual void SetMinRunAwaySpeed(float speed)
	{
		mMinRunAwaySpeed = speed;
	}

	public virtual void SetMinMoveDistance(float distance)
	{
		mMinMoveDistance = distance;
	}

	public virtual bool IsListen()
	{
		return mIsListen;
	}

	public virtual bool IsTouch()
	{
		if (mCurTouchID == -1)
		{
			return false;
		}
		return true;
	}

	public virtual LastTouchInfo GetLastTouchY()
	{
		return mLastTouchInfoY;
	}

	public virtual LastTouchInfo GetLastTouchX()
	{
		return mLastTouchInfoX;
	}

	public virtual void ResetLastTouchY()
	{
		mLastTouchInfoY.Reset();
	}

	public virtual void ResetLastTouchX()
	{
		mLastTouchInfoX.Reset();
	}

	public virtual LastRunInfo GetLastRunInfoY()
	{
		return mLastRunInfoY;
	}

	public virtual LastRunInfo GetLastRunInfoX()
	{
		return mLastRunInfoX;
	}

	public virtual void ResetRunTouchY()
	{
		mLastRunInfoY.Reset();
	}

	public virtual void ResetRunTouchX()
	{
		mLastRunInfoX.Reset();
	}

	/// <summary>
	/// True only while a finger is followed and the last phase seen was Moved; a Stationary frame
	/// returns false.
	/// </summary>
	public virtual bool IsMoveY()
	{
		if (IsTouch())
		{
			LastTouchInfo lastTouchInfo = mLastTouchInfoY;
			if (lastTouchInfo.GetPhase() == TouchPhase.Moved)
			{
				return true;
			}
		}
		return false;
	}

	public virtual bool IsMoveX()
	{
		if (IsTouch())
		{
			LastTouchInfo lastTouchInfo = mLastTouchInfoX;
			if (lastTouchInfo.GetPhase() == TouchPhase.Moved)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the last frame's y delta, signed as Unity reports it, once the threshold is passed;
	/// otherwise 0.
	/// </summary>
	public virtual float GetMoveY()
	{
		if (IsTouch())
		{
			LastTouchInfo lastTouchInfo = mLastTouchInfoY;
			if (lastTouchInfo.HasMoved())
			{
				return mLastTouchInfoY.GetDeltaMove();
			}
		}
		return 0f;
	}

	public virtual float GetMoveX()
	{
		if (IsTouch())
		{
			LastTouchInfo lastTouchInfo = mLastTouchInfoX;
			if (lastTouchInfo.HasMoved())
			{
				return mLastTouchInfoX.GetDeltaMove();
			}
		}
		return 0f;
	}

	public virtual void Tick(float deltaTime)
	{
		if (!mIsListen)
		{
			return;
		}
		// No finger followed yet: look for a touch that began this frame inside the listened
		// rectangle.
		if (mCurTouchID == -1)
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch began = touches[i];
				if (began.phase != TouchPhase.Began)
				{
					continue;
				}
				Vector2 guiPoint = UiManager.ScreenToGUIPoint(began.position);
				if (!mListenRect.IsPointInRect(guiPoint))
				{
					continue;
				}
				mCurTouchID = began.fingerId;
				mLastTouchInfoY.SetPhase(began.phase);
				mLastTouchInfoX.SetPhase(began.phase);
				// Per-gesture flags and any leftover fling are cleared for the new touch.
				mLastTouchInfoY.Reset();
				mLastRunInfoY.Reset();
				mLastTouchInfoX.Reset();
				mLastRunInfoX.Reset();
				break;
			}
		}
		else
		{
			// The current touch whose fingerId matches the stored one is followed. If none
			// matches, the touch is treated as gone.
			int touchIndex = -1;
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (Input.GetTouch(i).fingerId == mCurTouchID)
				{
					touchIndex = i;
					break;
				}
			}
			if (touchIndex == -1)
			{
				EndTouch();
				return;
			}
			// Both axes take the phase and the raw frame delta on every frame the finger is
			// followed.
			Touch touch = Input.GetTouch(touchIndex);
			mLastTouchInfoY.SetPhase(touch.phase);
			mLastTouchInfoX.SetPhase(touch.phase);
			mLastTouchInfoY.SetDeltaMove(touch.deltaPosition.y);
			mLastTouchInfoX.SetDeltaMove(touch.deltaPosition.x);
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				mLastTouchInfoY.SetTouchEnd(true);
				mLastTouchInfoX.SetTouchEnd(true);
				float speed = 0f;
				float ratio = 0f;
				float runDistance = 0f;
				float runTime = 0f;
				// A fling needs accumulated distance and time in the last direction; a tap with no
				// movement yields none.
				if (!(mDistanceY <= 0f) && !(mUseTimeY <= 0f))
				{
					speed = mDistanceY / mUseTimeY;
					if (!(speed <= mMinRunAwaySpeed) && !(speed <= 0f) && mListenRect.height > 0f)
					{
						// Example: 300 units in 0.3 s is speed 1000, above 550; with a listened
						// height of 600 the ratio is 0.5, so the distance is 1000 × 0.5 × 0.5 =
						// 250 and the time 0.5 s.
						ratio = ((!(mListenRect.height <= 0f)) ? (mDistanceY / mListenRect.height) : 1f);
						runDistance = speed * RUN_TIME * ratio;
						runTime = runDistance / (speed * ratio);
						// A downward stroke gives a negative run distance; upward stays positive.
						if (mVerticalDir == ETouchVerticalDir.Down)
						{
							runDistance = 0f - runDistance;
						}
						mLastRunInfoY.Run(runDistance, runTime);
					}
				}
				if (!(mDistanceX <= 0f) && !(mUseTimeX <= 0f))
				{
					speed = mDistanceX / mUseTimeX;
					if (!(speed <= mMinRunAwaySpeed) && !(speed <= 0f) && mListenRect.width > 0f)
					{
						ratio = ((!(mListenRect.width <= 0f)) ? (mDistanceX / mListenRect.width) : 1f);
						runDistance = speed * RUN_TIME * ratio;
						runTime = runDistance / (speed * ratio);
						// On x the sign is flipped for rightward strokes, so leftward runs are
						// positive.
						if (mHorizontalDir == ETouchHorizontalDir.Right)
						{
							runDistance = 0f - runDistance;
						}
						mLastRunInfoX.Run(runDistance, runTime);
					}
				}
				EndTouch();
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				// Directions before this frame, compared below to detect a reversal.
				ETouchVerticalDir verticalDir = mVerticalDir;
				ETouchHorizontalDir horizontalDir = mHorizontalDir;
				float moveY = 0f;
				float moveX = 0f;
				if (!(touch.deltaPosition.y <= 0f))
				{
					moveY = touch.deltaPosition.y;
					mVerticalDir = ETouchVerticalDir.Up;
				}
				else
				{
					moveY = 0f - touch.deltaPosition.y;
					mVerticalDir = ETouchVerticalDir.Down;
				}
				// A reversal restarts the stretch from this frame only: 40 units up then 10 down
				// leaves a distance of 10, so the fling speed reflects the last steady stroke.
				if (verticalDir != mVerticalDir)
				{
					mDistanceY = moveY;
					mUseTimeY = touch.deltaTime;
				}
				else
				{
					mDistanceY += moveY;
					mUseTimeY += touch.deltaTime;
				}
				if (!(touch.deltaPosition.x <= 0f))
				{
					moveX = touch.deltaPosition.x;
					mHorizontalDir = ETouchHorizontalDir.Right;
				}
				else
				{
					moveX = 0f - touch.deltaPosition.x;
					mHorizontalDir = ETouchHorizontalDir.Left;
				}
				if (horizontalDir != mHorizontalDir)
				{
					mDistanceX = moveX;
					mUseTimeX = touch.deltaTime;
				}
				else
				{
					mDistanceX += moveX;
					mUseTimeX += touch.deltaTime;
				}
				// Once the accumulated distance exceeds the threshold the flag stays set until the
				// touch info is reset.
				if (!mLastTouchInfoY.mHasMoved && !(mDistanceY <= mMinMoveDistance))
				{
					mLastTouchInfoY.SetTouchMove(true);
				}
				if (!mLastTouchInfoX.mHasMoved && !(mDistanceX <= mMinMoveDistance))
				{
					mLastTouchInfoX.SetTouchMove(true);
				}
			}
		}
	}

	/// <summary>
	/// The touch info and run info are left as they are, so a fling set just before this call stays
	/// readable.
	/// </summary>
	private void EndTouch()
	{
		mCurTouchID = -1;
		mUseTimeY = 0f;
		mDistanceY = 0f;
		mVerticalDir = ETouchVerticalDir.None;
		mUseTimeX = 0f;
		mDistanceX = 0f;
		mHorizontalDir = ETouchHorizontalDir.None;
	}

	public virtual void Main()
	{
	}
}
