using System;
using UnityEngine;

/// <summary>
/// One zone acting on one car: made by the zone's template (ZoneObject.cs) for the player whose car
/// came in, and run by ZoneObjectManager. Entering starts the effect the template names, aimed at
/// that car. A zone that deletes itself after entering is done with the car at once and its effect
/// runs out on its own; any other stays with the car, updated each frame, and its effect ends when
/// the car leaves.
/// </summary>
[Serializable]
public class ZoneObject
{
	protected uint mTargetPlayerId;
	protected ZoneObjectTemplate mTemplate;
	protected int mEffectId;

	public ZoneObject(uint playerId, ZoneObjectTemplate template)
	{
		mTargetPlayerId = playerId;
		mTemplate = template;
	}

	public virtual bool IsTriggerEffectAutoDelete()
	{
		return true;
	}

	public virtual CoEffectDesc CreateDesc()
	{
		CoEffectDesc desc = new CoEffectDesc();
		desc.mTemplateID = mTemplate.mTriggerEffectID;
		desc.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		return desc;
	}

	public virtual void OnEnter()
	{
		if (mTemplate.mTriggerEffectID != 0)
			mEffectId = Singleton<EffectManager>.Instance().CreateCoEffect(CreateDesc());
	}

	public virtual void Update(float deltaTime)
	{
	}

	public virtual void OnLeave()
	{
		if (mEffectId != 0)
			Singleton<EffectManager>.Instance().DeleteEffect(mEffectId);
		mEffectId = 0;
	}

	protected virtual Player GetPlayer()
	{
		return Singleton<PlayerManager>.Instance().GetPlayer((int)mTargetPlayerId);
	}

	protected virtual CraftBase GetCraft()
	{
		return GetPlayer().GetPlayerCraft();
	}
}
