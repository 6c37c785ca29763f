using System;
using UnityEngine;

/// <summary>
/// One effect EffectManager made: its scene object (a blank placeholder prefab), how long it lives
/// (a negative life lasts until it is deleted), and for a co-effect the description it was built
/// from. Attached to a node it follows that node at mLocalPosition.
/// </summary>
[Serializable]
public class Effect
{
	public Vector3 mLocalPosition;

	protected GameObject mGameObject;
	protected float mLifeTime;
	protected float mTimePass;
	protected CoEffectDesc mDesc;

	public Effect(GameObject go, float lifeTime, CoEffectDesc desc)
	{
		mGameObject = go;
		mLifeTime = lifeTime;
		mDesc = desc;
	}

	virtual public CoEffectDesc GetDesc()
	{
		return mDesc;
	}

	virtual public void AttachTo(Transform parent)
	{
		mGameObject.transform.parent = parent;
		mGameObject.transform.localPosition = mLocalPosition;
	}

	/// <summary>
	/// Counts the effect's time; false once its life is over or its object went with the node it
	/// was attached to.
	/// </summary>
	virtual public bool Update(float deltaTime)
	{
		mTimePass += deltaTime;
		if (!mGameObject)
			return false;
		return mLifeTime < 0 || mTimePass < mLifeTime;
	}

	virtual public void Destroy()
	{
		if (mGameObject)
			UnityEngine.Object.Destroy(mGameObject);
		mGameObject = null;
	}
}
