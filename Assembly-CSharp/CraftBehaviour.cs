/*
 * Links a Unity object to a CraftBase and turns physics callbacks into craft actions. Initialize
 * must run first, because the collision handlers read the stored craft. Destroying the object also
 * destroys the craft. Touching another craft's box collider builds a PhsCollisionInput for this
 * craft's AI; otherwise the host fires a small jet on first contact.
 */
using System;
using CarPhy;
using UnityEngine;

[Serializable]
public class CraftBehaviour : MonoBehaviour
{
	private CraftBase mCraftBase;

	public CraftBehaviour()
	{
	}

	public virtual void Initialize(CraftBase obj)
	{
		mCraftBase = obj;
	}

	public virtual void OnDestroy()
	{
		if (mCraftBase != null)
		{
			mCraftBase.Destroy();
		}
	}

	public virtual CraftBase GetCraft()
	{
		return mCraftBase;
	}

	public virtual  void OnCollisionEnter(Collision collision)
	{
		this.NotifyCollisionEnter(collision, true);
	}

	/// <summary>
	/// Stay reuses the enter path with isEnter false, so the AI input repeats every frame but the
	/// host's one-shot actions do not.
	/// </summary>
	public virtual  void OnCollisionStay(Collision collision)
	{
		this.NotifyCollisionEnter(collision, false);
	}

	private  void NotifyCollisionEnter(Collision collision, bool isEnter)
	{
		if (collision.gameObject == null)
		{
			return;
		}
		if (mCraftBase != null && mCraftBase.GetPlayer().IsRemote())
		{
			return;
		}
		mCraftBase.GetCarAi().OnCollisionEnter(collision);
		BoxCollider boxCollider = collision.collider as BoxCollider;
		if (!boxCollider)
		{
			return;
		}
		if (mCraftBase.CanCollision())
		{
			// The other craft is looked up on the root of the hit collider's hierarchy, so the box
			// collider can sit on a child object.
			CraftBehaviour craftBehaviour = boxCollider.gameObject.transform.root.gameObject.GetComponent<CraftBehaviour>();
			if (!craftBehaviour)
			{
				return;
			}
			CraftBase craft = craftBehaviour.GetCraft();
			if (craft.IsInvincible())
			{
				return;
			}
			if (!mCraftBase.GetPlayer().IsHost() && mCraftBase.IsInvincible())
			{
				return;
			}
			// A positive local z means the other object is in front; for example, an object at
			// local z = -2 that cannot collide is ignored.
			if (!(transform.InverseTransformPoint(collision.gameObject.transform.position).z > 0) && !craft.CanCollision())
			{
				return;
			}
			if (mCraftBase.GetPlayer().IsHost() && isEnter)
			{
				mCraftBase.CollisionFire(collision.contacts[0].point);
			}
			PhsCollisionInput phsCollisionInput = new PhsCollisionInput();
			phsCollisionInput.mCollisionPos = collision.contacts[0].point;
			phsCollisionInput.mCollisionNormal = collision.contacts[0].normal;
			phsCollisionInput.mOtherPos = collision.gameObject.transform.position;
			phsCollisionInput.mOtherRot = collision.gameObject.transform.rotation;
			phsCollisionInput.mTargetDeltaTime = craft.GetCarAi().GetDeltaTime();
			phsCollisionInput.mSpeedUp = craft.GetCarAi().IsSpeedUp();
			phsCollisionInput.mOtherSize = boxCollider.size;
			phsCollisionInput.mFreeze = !craft.GetCarAi().IsNotFrozen();
			phsCollisionInput.mOtherPlayerID = craft.GetPlayer().GetPlayerId();
			mCraftBase.GetCarAi().OnCollisionEnter(phsCollisionInput);
		}
		else if (mCraftBase.GetPlayer().IsHost() && isEnter)
		{
			mCraftBase.SmallJet();
		}
	}

	/// <summary>
	/// Only the host forwards collision exits to the AI.
	/// </summary>
	public virtual void OnCollisionExit(Collision collisionInfo)
	{
		if (!mCraftBase.GetPlayer().IsHost())
		{
			return;
		}
		mCraftBase.GetCarAi().OnCollisionExit(collisionInfo);
	}

	public virtual  void OnTriggerEnter(Collider other)
	{

	}

	public virtual  void OnTriggerStay(Collider other)
	{
		
	}

	public virtual void Main()
	{

	}
}
