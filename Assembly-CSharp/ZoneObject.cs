using System;
using UnityEngine;



//////////////////
///
///
///  This is the implementation to show how to define each ZO's behavior.
///
///  We have two types of ZO, its properties are quite different,
///  so we need a wrapper to distinguish the difference.
///
/// 
//////////////////
	
public enum ZoneType
{
	/// <summary>
	/// These numbers may be stored in data, so existing values should not be renumbered.
	/// </summary>
	None = 0,
	WaterSurface = 1,
	AccelerateOnce = 2,
	AcceleratePersist = 3,
    ResetDelay = 4,
    ResetImme = 5,
	MiniN2OOnce = 6,
	GravityPersist = 7,
	AcceleratePersistHeavy = 8,
	ResetImmeTouch = 9,
	HighSkyCamera=10,
}


[Serializable]
public class ZoneObjectTemplate
{
	public ZoneType mType; // The type of this ZO
	public Color mColor; // The color of debug draw line
	public int mTargetType; // Whom does this ZO apply to, AI/player/both?
	public ZoneEffectTriggerType mEffectTriggerType; // When should the effect be triggered?
	public int mTriggerEffectID; // Which effect to trigger?
	
	public ZoneObjectTemplate()
	{
		mType = ZoneType.None;
		mColor = Color.black;
		
		mEffectTriggerType = ZoneEffectTriggerType.Enter;
	}
	
	// Create the correct instance maked by mType.
	public virtual ZoneObject CreateInstance( uint playerId )
	{
		switch (mType)
		{
			case ZoneType.WaterSurface:
				return new ZOWaterSurface(playerId, this);
			
			case ZoneType.AccelerateOnce:
				return new ZOAccelerateOnce(playerId, this);
			
			case ZoneType.AcceleratePersist:
				return new ZOAcceleratePersist(playerId, this);
					
            case ZoneType.ResetDelay:
				return new ZOResetDelay(playerId, this);
				
			case ZoneType.ResetImme:
				return new ZOResetImme(playerId, this);
			
			case ZoneType.MiniN2OOnce:
				return new ZOMiniN2OOnce(playerId, this);
			
			case ZoneType.GravityPersist:
				return new ZOGravityPersist(playerId, this);
			
			case ZoneType.AcceleratePersistHeavy:
				return new ZOAcceleratePersistHeavy(playerId, this);
			
			case ZoneType.ResetImmeTouch:
				return new ZOResetImmeTouch(playerId, this);
			
			case ZoneType.HighSkyCamera:
				return new ZOHighSkyCamera(playerId, this);
		}
		
		return null;
	}
}



[Serializable]
public class ZOWrapper
{
	public ZoneObject mZO;
}



[Serializable]
public class ZOWaterSurface : ZoneObject
{
	public ZOWaterSurface( uint playerId , ZoneObjectTemplate template ) : base(playerId, template){}
	
	// If we need to destroy this zo automatically after entering
	public override bool IsTriggerEffectAutoDelete()
	{
		return false;
	}
	
	
	// We need this function to create our descriptor.
	// Its return value will be injected into the template.
	public override CoEffectDesc CreateDesc()
	{
		CoEffectDesc desc = new CoEffectDesc();
		
		// Define the effect!
		desc.mTemplateID = mTemplate.mTriggerEffectID;

        // AddParams
        //
        // Index0, MODE: 1 is to apply velocity
        //               2 is to apply wobble
        //
		desc.mRTParamInt.Add("RTTI_EATargetType0", 1);
        desc.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		return desc;
	}
}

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
