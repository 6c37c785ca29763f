using System;
using UnityEngine;

/// <summary>
/// A place on a level's starting grid. The default point is its place relative to the track's
/// first point: x to the right of the road, z along it (behind the line is below zero); the point
/// is where that lies in the world.
/// </summary>
[Serializable]
public class StartPoint
{
	public Vector3		mPoint;
	public Vector3		mDefaultPoint;
	public Quaternion	mRotation;

	public virtual Vector3 GetPoint()
	{
		return mPoint;
	}

	public virtual Vector3 GetDefaultPoint()
	{
		return mDefaultPoint;
	}

	public virtual Quaternion GetRotation()
	{
		return mRotation;
	}
}
