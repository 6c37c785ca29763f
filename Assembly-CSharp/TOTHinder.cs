/*
 * Obstacle trigger that slows cars hitting a live HinderBehaviour, replacing the effect logic of
 * TOTEffect entirely. The host player's car either breaks through, counting the hit and killing
 * the obstacle, or, when it cannot collide, gets SmallJet; other players' cars only count when
 * they are near the host in race distance.
 */
using System;
using UnityEngine;
using CarPhy;


[System.Serializable]
public class TOTHinder : TOTEffect
{
    public TOTHinder ()
    {
        mTag = "THinder";
    }
    
    public override void OnTriggerEnter ( GameObject obj , GameObject other )
    {
        if ( !obj )
        {
            return;
        }

        HinderBehaviour hinder = obj.GetComponent<HinderBehaviour>();
        if ( !hinder )
        {
            return;
        }

        if ( !hinder.IsAlive() )
        {
            return;
        }

        // Craft lookup uses the collider's root transform, unlike the parent lookup in TOTEffect.
        if ( other.transform.root )
        {
            CraftBehaviour cb = other.transform.root.gameObject.GetComponent<CraftBehaviour>();

            if ( cb )
            {
                Player player = cb.GetCraft().GetPlayer();
                
                if ( player != null && player.IsHost())
                {
                    if ( cb.GetCraft() != null && cb.GetCraft().CanCollision() )
                    { //static obj--
                        cb.GetCraft().SlowDown( 0.5f );

                        cb.GetCraft().DestroyHinder();
                        // Liveness is checked again after DestroyHinder, so hit counting,
                        // vibration and Die run only if the obstacle is still alive.
                        if ( hinder.IsAlive() )
                        {
                            player.UpdateHitHinder();
                            VibrateManager.Instance().Vibrate();
                            hinder.Die(other, obj.transform.position, cb.GetCraft().GetCurSpeed() );
                        }


                    }
                    else if (false == cb.GetCraft().CanCollision() )
                    {
                        cb.GetCraft().SmallJet();
                    }

                }

                else if (player != null)
                {
                    HostPlayer hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
                    if (hostPlayer == null)
                        return;
                    // Difference in remaining distance to the host; e.g. host 1200 left and this
                    // car 1000 left gives -200, within 310, so the car is slowed and the obstacle
                    // dies with a fixed speed of 50.
                    float fdist = hostPlayer.GetRaceInfo().GetRestDistance() - player.GetRaceInfo().GetRestDistance();
                    
                    if( Mathf.Abs(fdist) <= 310f )
                    { //dynamic target
                        if (cb.GetCraft() != null )
                        {
                            cb.GetCraft().SlowDown( 0.5f );
                            if (hinder.IsAlive())
                                hinder.Die(other, other.transform.position, 50f );
                        }
                    }
                }

            }
        }
    }
}
