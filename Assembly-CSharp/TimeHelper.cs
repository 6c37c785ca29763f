using System;

[Serializable]
public class TimeHelper
{
	/// <summary>
	/// True once today is past the given date (the day itself still counts as before it).
	/// </summary>
	public static bool CompareNowToTime(int year, int month, int day)
	{
		return DateTime.Now.Date > new DateTime(year, month, day);
	}

	/// <summary>
	/// A race time in seconds as minutes, seconds and hundredths, e.g. 83.456 gives "01:23.45".
	/// </summary>
	public static string GetMatchTimeString(float time)
	{
		int hundredths = (int)(time * 100f);
		return string.Format("{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
	}
}
