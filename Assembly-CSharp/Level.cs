using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race map in play. Scenes are not written, so its track comes from its file beside the
/// level list (config/Level/Track&lt;id&gt;): the points of one loop of the road, the starting grid
/// as places relative to the first point, and its music. A backward race runs the loop the other
/// way. The points serve both as checkpoints and as the AI's path, the first being the line.
/// </summary>
[Serializable]
public class Level
{
	private const string TRACK_PATH = "config/Level/Track";

	private LevelData		mLevelData;
	private bool			mIsForward;
	private ESndBgMusic		mMusic;
	private CheckPoint[]	mCheckPoints;
	private StartPoint[]	mStartPoints;

	public Level(LevelData levelData, bool isForward)
	{
		mLevelData = levelData;
		mIsForward = isForward;
		LoadTrack();
	}

	private void LoadTrack()
	{
		ConfigXml xml = new ConfigXml(TRACK_PATH + mLevelData.GetLevelID());
		xml.FindNode("Track");
		mMusic = (ESndBgMusic)Enum.Parse(typeof(ESndBgMusic), xml.GetAttrib_String("music"));
		List<Vector3> points = new List<Vector3>();
		List<Vector3> grid = new List<Vector3>();
		while (xml.FindChildNode("Point"))
			points.Add(new Vector3(xml.GetChildAttrib_Float("x"), xml.GetChildAttrib_Float("y"), xml.GetChildAttrib_Float("z")));
		xml.ResetPos();
		xml.FindNode("Track");
		while (xml.FindChildNode("StartPoint"))
			grid.Add(new Vector3(xml.GetChildAttrib_Float("x"), 0, xml.GetChildAttrib_Float("z")));

		// Backward, the loop is run the other way from the same first point.
		if (!mIsForward)
		{
			points.Reverse(1, points.Count - 1);
		}

		int count = points.Count;
		mCheckPoints = new CheckPoint[count];
		for (int i = 0; i < count; ++i)
		{
			CheckPoint cp = new CheckPoint();
			cp.mID = i;
			cp.mPoint = points[i];
			cp.mRotation = Quaternion.LookRotation(points[(i + 1) % count] - points[i]);
			cp.mNextPointId = new int[] { (i + 1) % count };
			cp.mPrevPointId = new int[] { (i + count - 1) % count };
			mCheckPoints[i] = cp;
		}

		mStartPoints = new StartPoint[grid.Count];
		for (int i = 0; i < grid.Count; ++i)
		{
			StartPoint sp = new StartPoint();
			sp.mDefaultPoint = grid[i];
			sp.mPoint = ResetStartPointPos(grid[i]);
			sp.mRotation = mCheckPoints[0].GetRotation();
			mStartPoints[i] = sp;
		}
	}

	public virtual LevelData GetLevelData()
	{
		return mLevelData;
	}

	public virtual bool IsForward()
	{
		return mIsForward;
	}

	public virtual ESndBgMusic GetMusic()
	{
		return mMusic;
	}

	public virtual StartPoint[] GetStartpointList()
	{
		return mStartPoints;
	}

	/// <summary>
	/// Where a place relative to the first point lies: along the road leaving the first point
	/// and to its right.
	/// </summary>
	public virtual Vector3 ResetStartPointPos(Vector3 defaultPoint)
	{
		Vector3 dir = mCheckPoints[1].GetPoint() - mCheckPoints[0].GetPoint();
		dir.y = 0;
		dir = dir * (1 / dir.magnitude);
		Vector3 side = new Vector3(dir.z, 0, -dir.x);
		return mCheckPoints[0].GetPoint() + dir * defaultPoint.z + side * defaultPoint.x;
	}

	public virtual CheckPoint[] GetAIPointList()
	{
		return mCheckPoints;
	}

	/// <summary>
	/// The path point of that id, or null when there is none.
	/// </summary>
	public virtual CheckPoint GetAICpData(int id)
	{
		if (id < 0 || id >= mCheckPoints.Length)
			return null;
		return mCheckPoints[id];
	}

	public virtual int GetFinalAIPointId()
	{
		return mCheckPoints.Length - 1;
	}

	public virtual CheckPoint GetCpData(int id)
	{
		return GetAICpData(id);
	}

	public virtual int GetCpCount()
	{
		return mCheckPoints.Length;
	}

	public virtual int GeCheckPointCount()
	{
		return mCheckPoints.Length;
	}

	/// <summary>
	/// One lap: along every point and back from the last to the first.
	/// </summary>
	public virtual float GetRaceLapLength()
	{
		float length = 0;
		for (int i = 0; i < mCheckPoints.Length; ++i)
			length += Vector3.Distance(mCheckPoints[i].GetPoint(), mCheckPoints[(i + 1) % mCheckPoints.Length].GetPoint());
		return length;
	}
}
