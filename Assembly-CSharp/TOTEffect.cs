/*
 * Trigger tag object that starts a co-effect when the host player's craft enters a tagged object.
 * OnTriggerEnter finds CraftBehaviour on the entering collider's parent, checks repeatability,
 * fills a CoEffectDesc with mTriggerEffectTemplateID and the player id as target, lets
 * OnCreateCoEffect adjust it, then hands it to EffectManager.
 */
using System;
using UnityEngine;
using CarPhy;

[System.Serializable]
public class TOTEffect : TOTrigger
{
    protected int mTriggerEffectTemplateID;
    protected bool mIsRepeatable;
    
    public TOTEffect ()
    {
    }
    
    protected virtual bool CheckRepeatable (uint other)
    {
        // When not repeatable, the effect is refused while EffectManager reports one of this
        // template's kind already on that player.
        return mIsRepeatable ? true : !Singleton<EffectManager>.Instance ().IsCoEffectKindExist (mTriggerEffectTemplateID, other);
    }
    
    public override void OnTriggerEnter ( GameObject obj , GameObject other )
    {
        if ( other.transform.parent )
        {
            CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
            if ( cb )
            {
                Player player = cb.GetCraft().GetPlayer();
                if ( player != null && player.IsHost() )
                {
                    if ( false == this.CheckRepeatable( (uint)player.GetPlayerId() ) ) { return; }
                    CoEffectDesc eDesc = new CoEffectDesc();
                    eDesc.mTemplateID = mTriggerEffectTemplateID;
                    eDesc.mRTParamUInt.Add( "RTTI_EATargetID0" , (uint)player.GetPlayerId() );
                    
                    OnCreateCoEffect( eDesc , obj );
                    Singleton<EffectManager>.Instance().CreateCoEffect( eDesc );
                }
            }
        }
    }
    
    protected virtual void OnCreateCoEffect ( CoEffectDesc eDesc , GameObject obj )
    {
    }
}
