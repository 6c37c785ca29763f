using System;
using UnityEngine;

namespace CarPhy
{
	/// <summary>
	/// The vibration switch: Vibrate shakes the device only while the player's setting is on.
	/// </summary>
	[Serializable]
	public class VibrateManager : Singleton<VibrateManager>
	{
		private bool mVibrateOn = true;

		virtual public void SetVibrateOnOff(bool on)
		{
			mVibrateOn = on;
		}

		virtual public void Vibrate()
		{
			if (mVibrateOn)
			{
				Handheld.Vibrate();
			}
		}
	}
}
