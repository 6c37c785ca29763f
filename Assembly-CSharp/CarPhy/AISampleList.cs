using System;
using System.Collections.Generic;
using UnityEngine;

namespace CarPhy
{
	/// <summary>
	/// The racing line of the current track: a closed loop of points that the AI cars follow and that
	/// every car measures its progress along. GetCount() is the number of points.
	/// </summary>
	[Serializable]
	public class AISampleList : Singleton<AISampleList>
	{
		private List<Vector3> mPoints = new List<Vector3>();
		// Distance along the line from point 0 to each point.
		private List<float> mDistances = new List<float>();

		public AISampleList()
		{
		}

		public virtual int GetCount()
		{
			return mPoints.Count;
		}

		public virtual void Clear()
		{
			mPoints.Clear();
			mDistances.Clear();
		}

		public virtual void Add(Vector3 point)
		{
			mDistances.Add(mPoints.Count == 0 ? 0 : mDistances[mPoints.Count - 1] + Vector3.Distance(mPoints[mPoints.Count - 1], point));
			mPoints.Add(point);
		}

		public virtual int Wrap(int index)
		{
			int count = mPoints.Count;
			return ((index % count) + count) % count;
		}

		public virtual Vector3 GetPoint(int index)
		{
			return mPoints[Wrap(index)];
		}

		public virtual float GetDistance(int index)
		{
			return mDistances[Wrap(index)];
		}

		/// <summary>
		/// One lap: along every point and back from the last to the first.
		/// </summary>
		public virtual float GetLength()
		{
			int last = mPoints.Count - 1;
			return mDistances[last] + Vector3.Distance(mPoints[last], mPoints[0]);
		}

		/// <summary>
		/// The flat direction of the line leaving a point.
		/// </summary>
		public virtual Vector3 GetDirection(int index)
		{
			Vector3 dir = GetPoint(index + 1) - GetPoint(index);
			dir.y = 0;
			return dir * (1 / dir.magnitude);
		}

		/// <summary>
		/// The flat unit vector to the right of the line at a point; a car's sideways offset is
		/// measured along it.
		/// </summary>
		public virtual Vector3 GetSide(int index)
		{
			Vector3 dir = GetDirection(index);
			return new Vector3(dir.z, 0, -dir.x);
		}
	}
}
