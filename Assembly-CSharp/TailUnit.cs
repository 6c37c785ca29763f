using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A car's skid marks: while drift marks are shown and the car drifts, a tyre patch is laid on the
/// road every MARK_SPACING metres, into one mesh on the skid-mark object (a blank placeholder left
/// in the world, so the marks stay where they were laid). The oldest patches give way after
/// MAX_MARKS.
/// </summary>
[Serializable]
public class TailUnit
{
	public const int MAX_MARKS = 64;
	public const float MARK_SPACING = 0.5f;
	private const float MARK_HALF_WIDTH = 0.9f;
	private const float MARK_HALF_LENGTH = 0.3f;

	private CraftBase mCraft;
	private GameObject mSkidmarks;
	private Mesh mMesh;
	private bool mShowDrift;
	private bool mDrifting;
	private List<Vector3> mMarks = new List<Vector3>();
	private List<Quaternion> mMarkRotations = new List<Quaternion>();

	virtual public void Initialize(string path, CraftBase craft)
	{
		Terminate();
		mCraft = craft;
		mSkidmarks = ObjectLoader.LoadGameObject(path);
		if (mSkidmarks)
		{
			MeshFilter filter = mSkidmarks.GetComponent<MeshFilter>();
			if (!filter)
				filter = mSkidmarks.AddComponent<MeshFilter>();
			mMesh = new Mesh();
			filter.mesh = mMesh;
		}
	}

	virtual public void SetShowDrift(bool show)
	{
		mShowDrift = show;
	}

	virtual public void SetDriftState(bool justBegin, bool justEnd)
	{
		if (justBegin)
			mDrifting = true;
		else if (justEnd)
			mDrifting = false;
	}

	virtual public void Update(float deltaTime)
	{
		if (!mShowDrift || !mDrifting || mMesh == null)
			return;
		Vector3 pos = mCraft.GetPosition();
		if (mMarks.Count > 0 && Vector3.Distance(mMarks[mMarks.Count - 1], pos) < MARK_SPACING)
			return;
		mMarks.Add(pos);
		mMarkRotations.Add(mCraft.GetRotation());
		if (mMarks.Count > MAX_MARKS)
		{
			mMarks.RemoveAt(0);
			mMarkRotations.RemoveAt(0);
		}
		BuildMesh();
	}

	virtual public void Terminate()
	{
		if (mSkidmarks)
			UnityEngine.Object.Destroy(mSkidmarks);
		mSkidmarks = null;
		mMesh = null;
		mCraft = null;
		mDrifting = false;
		mMarks.Clear();
		mMarkRotations.Clear();
	}

	private void BuildMesh()
	{
		Vector3[] vertices = new Vector3[mMarks.Count * 4];
		int[] triangles = new int[mMarks.Count * 6];
		for (int i = 0; i < mMarks.Count; ++i)
		{
			Quaternion rot = mMarkRotations[i];
			Vector3 side = rot * new Vector3(MARK_HALF_WIDTH, 0, 0);
			Vector3 along = rot * new Vector3(0, 0, MARK_HALF_LENGTH);
			vertices[i * 4] = mMarks[i] - side - along;
			vertices[i * 4 + 1] = mMarks[i] - side + along;
			vertices[i * 4 + 2] = mMarks[i] + side + along;
			vertices[i * 4 + 3] = mMarks[i] + side - along;
			triangles[i * 6] = i * 4;
			triangles[i * 6 + 1] = i * 4 + 1;
			triangles[i * 6 + 2] = i * 4 + 2;
			triangles[i * 6 + 3] = i * 4;
			triangles[i * 6 + 4] = i * 4 + 2;
			triangles[i * 6 + 5] = i * 4 + 3;
		}
		mMesh.Clear();
		mMesh.vertices = vertices;
		mMesh.triangles = triangles;
		mMesh.RecalculateBounds();
	}
}
