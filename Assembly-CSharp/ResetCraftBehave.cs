using System;
using CarPhy;
using UnityEngine;

/// <summary>
/// Puts a player's car back on the racing line at the point it had reached, facing along the line.
/// </summary>
[Serializable]
public class ResetCraftBehave
{
	public ResetCraftBehave()
	{
	}

	public virtual void Start(Player player)
	{
		CraftBase craft = player.GetPlayerCraft();
		AISampleList samples = AISampleList.Instance();
		int index = craft.GetCarAi().GetSampleIndex();
		craft.SetPosition(samples.GetPoint(index));
		craft.ResetDirection(Quaternion.LookRotation(samples.GetDirection(index)));
	}
}
