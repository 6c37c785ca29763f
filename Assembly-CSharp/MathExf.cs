using System;

[Serializable]
public class MathExf
{
	/// <summary>
	/// Exponential ease-in from start to end as value runs from 0 to 1: slow at first, fast at the
	/// end (value 0.5 covers about 3% of the way).
	/// </summary>
	public static float EaseInExpo(float start, float end, float value)
	{
		end -= start;
		return end * (float)Math.Pow(2, 10 * (value - 1)) + start;
	}
}
