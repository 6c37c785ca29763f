using System;
using UnityEngine;

/// <summary>
/// On an obstacle car's root: whether it still stands in the road. A hit knocks it away from the
/// car that hit it at that car's speed; it flies for FLY_TIME seconds, leaves a break effect where
/// it was struck, and is then gone (hidden, really dead) until its manager clears it.
/// </summary>
[Serializable]
public class HinderBehaviour : MonoBehaviour
{
	public const float FLY_TIME = 1.0f;
	private const string BREAK_EFFECT = "HinderBreak";
	private const string HINDER_TAG = "THinder";

	private HinderObject mHinder;
	private bool mAlive = true;
	private bool mRealDead;
	private bool mStop;
	private float mDeadTimePass;
	private Vector3 mFlyVelocity;

	/// <summary>
	/// Obstacles are made after the scene's tagged objects were gathered, so each sends its own
	/// trigger events to the obstacle tag object.
	/// </summary>
	public virtual void Init(HinderObject hinder)
	{
		mHinder = hinder;
		TagObjectBehaviour tagBehaviour = gameObject.GetComponent<TagObjectBehaviour>();
		if (tagBehaviour == null)
			tagBehaviour = gameObject.AddComponent<TagObjectBehaviour>();
		tagBehaviour.Initialize(Singleton<TagObjectManager>.Instance().GetTagObject(HINDER_TAG));
	}

	public virtual bool IsAlive()
	{
		return mAlive;
	}

	public virtual bool RealDead()
	{
		return mRealDead;
	}

	public virtual void Stop()
	{
		mStop = true;
	}

	public virtual void Die(GameObject other, Vector3 pos, float speed)
	{
		mAlive = false;
		mHinder.Stop();
		Vector3 away = transform.position - other.transform.position;
		away.y = 0;
		away = away.magnitude > 0 ? away * (1 / away.magnitude) : other.transform.forward;
		mFlyVelocity = (away + Vector3.up) * speed;
		Singleton<EffectManager>.Instance().CreateLifeTimeEffect(BREAK_EFFECT, pos, Vector3.up, FLY_TIME);
	}

	void Update()
	{
		if (mAlive || mRealDead || mStop)
			return;
		mDeadTimePass += Time.deltaTime;
		transform.position = transform.position + mFlyVelocity * Time.deltaTime;
		if (mDeadTimePass >= FLY_TIME)
		{
			mRealDead = true;
			gameObject.SetActiveRecursively(false);
		}
	}
}
