using System;
using UnityEngine;

/// <summary>
/// A zone in the scene: put on an object with a trigger collider, it holds the zone's template and
/// tells ZoneObjectManager when a car comes into the collider or leaves it.
/// </summary>
[Serializable]
public class ZoneObjectBehaviour : MonoBehaviour
{
	public ZoneObjectTemplate mTemplate = new ZoneObjectTemplate();

	void OnTriggerEnter(Collider other)
	{
		Player player = GetPlayer(other);
		if (player != null)
			Singleton<ZoneObjectManager>.Instance().EnterZone(this, player);
	}

	void OnTriggerExit(Collider other)
	{
		Player player = GetPlayer(other);
		if (player != null)
			Singleton<ZoneObjectManager>.Instance().LeaveZone(this, player);
	}

	private Player GetPlayer(Collider other)
	{
		CraftBehaviour craftBehaviour = other.transform.root.GetComponent<CraftBehaviour>();
		if (!craftBehaviour || craftBehaviour.GetCraft() == null)
			return null;
		return craftBehaviour.GetCraft().GetPlayer();
	}
}
