using System;
using UnityEngine;

/// <summary>
/// Rain: its object carries the falling drops and the rain's sound, whose volume follows the
/// rain's strength.
/// </summary>
[Serializable]
public class WFRain : Weather
{
	private const string RAIN_PATH = "Effect/Weather/Rain/Rain";

	protected override GameObject CreateObject()
	{
		return ObjectLoader.LoadGameObject(RAIN_PATH);
	}

	protected override void ApplyStrength()
	{
		if (!mObject)
			return;
		AudioSource sound = mObject.GetComponent<AudioSource>();
		if (!sound)
			return;
		sound.volume = mStrength;
		if (!sound.isPlaying)
			sound.Play();
	}
}
