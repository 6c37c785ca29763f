using System;
using UnityEngine;

/// <summary>
/// Spins a track item (coin, chest) about its up axis. The first car through it takes it: a coin
/// adds mValue money to that car's player, a chest mValue chests; the item then hides and counts
/// as dead until Reset puts it back.
/// </summary>
[Serializable]
public class autoRotate : MonoBehaviour
{
	public float mSpeed = 90.0f;
	public ERANDOM_ITEM_TYPE mItemType = ERANDOM_ITEM_TYPE.Money;
	public int mValue = 1;
	public bool mIsDead;

	public virtual void Reset()
	{
		mIsDead = false;
		gameObject.SetActiveRecursively(true);
	}

	void Update()
	{
		transform.Rotate(new Vector3(0, mSpeed * Time.deltaTime, 0));
	}

	void OnTriggerEnter(Collider other)
	{
		CraftBehaviour craftBehaviour = other.transform.root.GetComponent<CraftBehaviour>();
		if (mIsDead || !craftBehaviour || craftBehaviour.GetCraft().GetPlayer() == null)
			return;
		if (mItemType == ERANDOM_ITEM_TYPE.Chest)
			craftBehaviour.GetCraft().GetPlayer().AddChest(mValue);
		else
			craftBehaviour.GetCraft().GetPlayer().AddMoney(mValue);
		mIsDead = true;
		gameObject.SetActiveRecursively(false);
	}
}
