using System;
using UnityEngine;

/// <summary>
/// A behaviour shared by every scene object carrying one tag (mTag): TagObjectManager finds the
/// tagged objects (mObjects) when a scene begins and drives the subclass through the Internal*
/// hooks; TagObjectBehaviour hands it the trigger events of those objects.
/// </summary>
[Serializable]
public class TagObject
{
	protected string mTag;

	protected GameObject[] mObjects = new GameObject[0];

	public TagObject()
	{
	}

	virtual public string GetTag()
	{
		return mTag;
	}

	virtual public void Initialize()
	{
		mObjects = GameObject.FindGameObjectsWithTag(mTag);
		InternalInitialize();
	}

	virtual public void Terminate()
	{
		InternalTerminate();
		mObjects = new GameObject[0];
	}

	virtual public void Update(float deltaTime)
	{
		InternalUpdate(deltaTime);
	}

	protected virtual void InternalInitialize()
	{
	}

	protected virtual void InternalTerminate()
	{
	}

	/// <summary>
	/// Hooks for a tag object taken out of the trigger flow and back; none is suspended by the
	/// game's code.
	/// </summary>
	protected virtual void InternalResume()
	{
	}

	public virtual void InternalSuspendUpdate(float deltaTime)
	{
	}

	public virtual void InternalUpdate(float deltaTime)
	{
	}

	public virtual void OnTriggerEnter(GameObject obj, GameObject other)
	{
	}

	public virtual void OnTriggerExit(GameObject obj, GameObject other)
	{
	}
}
