using System;
using UnityEngine;

/// <summary>
/// One point of a level's track, in the race's direction: where it is, which way the road runs
/// there, and the points that come after and before it (a loop: the last leads to the first).
/// </summary>
[Serializable]
public class CheckPoint
{
	public int			mID;
	public Vector3		mPoint;
	public Quaternion	mRotation;
	public int[]		mNextPointId;
	public int[]		mPrevPointId;

	public virtual Vector3 GetPoint()
	{
		return mPoint;
	}

	public virtual Quaternion GetRotation()
	{
		return mRotation;
	}

	/// <summary>
	/// One of the points that come next, or -1 at a dead end.
	/// </summary>
	public virtual int RandomNextPointId()
	{
		if (mNextPointId.Length == 0)
			return -1;
		return mNextPointId[UnityEngine.Random.Range(0, mNextPointId.Length)];
	}

	/// <summary>
	/// The index-th of the points that come before, or -1 when there is none.
	/// </summary>
	public virtual int GetPrevPointId(int index)
	{
		if (index < 0 || index >= mPrevPointId.Length)
			return -1;
		return mPrevPointId[index];
	}
}
