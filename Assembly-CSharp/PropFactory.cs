using System;

[Serializable]
public class PropFactory
{
	/// <summary>
	/// A prop id from a random value in 0..1, each of the four props an equal share: below 0.25
	/// speed-up, then attack, shadow, and shield from 0.75 (1 itself included).
	/// </summary>
	public static int GetPropID(float random)
	{
		int index = (int)(random * 4f);
		if (index > 3)
		{
			index = 3;
		}
		return (int)PropType.E_PROPTYPE_ACC + index;
	}
}
