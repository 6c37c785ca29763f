using System;
using CarPhy;

/// <summary>
/// The racing line that the cars are measured along and the AI follows (AISampleList), taken from
/// the current level's path points in race order.
/// </summary>
[Serializable]
public class RaceSampleManager : Singleton<RaceSampleManager>
{
	public virtual void CalculateRaceSample()
	{
		AISampleList samples = AISampleList.Instance();
		samples.Clear();
		CheckPoint[] points = Singleton<LevelManager>.Instance().GetCurrentLevel().GetAIPointList();
		for (int i = 0; i < points.Length; ++i)
			samples.Add(points[i].GetPoint());
	}

	/// <summary>
	/// A car set on its start point is measured from there at once: the line is taken from the
	/// level first if it is not there yet.
	/// </summary>
	public virtual void CalculateSelftStartSample(AIBase ai, StartPoint startPoint, CheckPoint firstPoint)
	{
		if (AISampleList.Instance().GetCount() == 0)
			CalculateRaceSample();
	}

	public virtual void ClearSampleList()
	{
		AISampleList.Instance().Clear();
	}
}
