using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The props at work on the cars: a shield keeps its car invincible for a while, an explosion
/// marks a missile hit. Each shows its effect on the car until its time is up.
/// </summary>
[Serializable]
public class PropManager : Singleton<PropManager>
{
	private const string SHIELD_EFFECT = "Effect/Prop/HuDun/HuDun";
	private const string EXPLOSION_EFFECT = "Effect/Prop/BaoZha/BaoZha";
	private const float SHIELD_TIME = 5.0f;
	private const float EXPLOSION_TIME = 1.0f;

	[Serializable]
	public class ActiveProp
	{
		public CraftBase mCraft;
		public GameObject mEffect;
		public float mTimeLeft;
		public bool mShield;
	}

	private List<ActiveProp> mProps = new List<ActiveProp>();

	public PropManager()
	{
	}

	public virtual void Initialize()
	{
		mProps.Clear();
	}

	/// <summary>
	/// A car takes one shield at a time; false when it already has one.
	/// </summary>
	public virtual bool StartShield(CraftBase craft)
	{
		if (HasShield(craft))
			return false;
		craft.GetCarAi().SetInvincible(true);
		AddProp(craft, SHIELD_EFFECT, SHIELD_TIME, true);
		return true;
	}

	public virtual bool HasShield(CraftBase craft)
	{
		for (int i = 0; i < mProps.Count; ++i)
		{
			if (mProps[i].mShield && mProps[i].mCraft == craft)
				return true;
		}
		return false;
	}

	public virtual void ShowExplosion(CraftBase craft)
	{
		AddProp(craft, EXPLOSION_EFFECT, EXPLOSION_TIME, false);
	}

	public virtual void Update(float deltaTime)
	{
		for (int i = mProps.Count - 1; i >= 0; --i)
		{
			ActiveProp prop = mProps[i];
			prop.mTimeLeft -= deltaTime;
			if (prop.mTimeLeft > 0)
				continue;
			if (prop.mShield)
				prop.mCraft.GetCarAi().SetInvincible(false);
			if (prop.mEffect != null)
				UnityEngine.Object.Destroy(prop.mEffect);
			mProps.RemoveAt(i);
		}
	}

	private void AddProp(CraftBase craft, string effectPath, float time, bool shield)
	{
		ActiveProp prop = new ActiveProp();
		prop.mCraft = craft;
		prop.mTimeLeft = time;
		prop.mShield = shield;
		prop.mEffect = ObjectLoader.LoadGameObject(effectPath);
		if (prop.mEffect != null)
		{
			prop.mEffect.transform.parent = craft.GetNative();
			prop.mEffect.transform.localPosition = Vector3.zero;
		}
		mProps.Add(prop);
	}
}
