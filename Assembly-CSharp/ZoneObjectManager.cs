using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the zones: when a car comes into a zone whose template aims at it (mTargetType: 0 every
/// car, 1 the host's, 2 the AI's), the template makes the zone's instance for that player and it
/// acts; an instance that stays is updated each frame until the car leaves. Instances of zones
/// that went with their scene are dropped.
/// </summary>
[Serializable]
public class ZoneObjectManager : Singleton<ZoneObjectManager>
{
	public const int TARGET_PLAYER = 1;
	public const int TARGET_AI = 2;

	private Dictionary<ZoneObjectBehaviour, Dictionary<int, ZoneObject>> mZoneObjects = new Dictionary<ZoneObjectBehaviour, Dictionary<int, ZoneObject>>();
	private List<ZoneObjectBehaviour> mGoneZones = new List<ZoneObjectBehaviour>();

	virtual public void EnterZone(ZoneObjectBehaviour zone, Player player)
	{
		ZoneObjectTemplate template = zone.mTemplate;
		if (template.mTargetType == TARGET_PLAYER && !player.IsHost() || template.mTargetType == TARGET_AI && player.IsHost())
			return;
		ZoneObject zo = template.CreateInstance((uint)player.GetPlayerId());
		if (zo == null)
			return;
		zo.OnEnter();
		if (zo.IsTriggerEffectAutoDelete())
			return;
		Dictionary<int, ZoneObject> cars;
		if (!mZoneObjects.TryGetValue(zone, out cars))
		{
			cars = new Dictionary<int, ZoneObject>();
			mZoneObjects.Add(zone, cars);
		}
		cars[player.GetPlayerId()] = zo;
	}

	virtual public void LeaveZone(ZoneObjectBehaviour zone, Player player)
	{
		Dictionary<int, ZoneObject> cars;
		ZoneObject zo;
		if (mZoneObjects.TryGetValue(zone, out cars) && cars.TryGetValue(player.GetPlayerId(), out zo))
		{
			cars.Remove(player.GetPlayerId());
			zo.OnLeave();
		}
	}

	virtual public void Update(float deltaTime)
	{
		foreach (KeyValuePair<ZoneObjectBehaviour, Dictionary<int, ZoneObject>> pair in mZoneObjects)
		{
			if (!pair.Key)
			{
				mGoneZones.Add(pair.Key);
				continue;
			}
			foreach (ZoneObject zo in new List<ZoneObject>(pair.Value.Values))
				zo.Update(deltaTime);
		}
		foreach (ZoneObjectBehaviour zone in mGoneZones)
			mZoneObjects.Remove(zone);
		mGoneZones.Clear();
	}
}
