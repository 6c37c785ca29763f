using System;
using UnityEngine;

/// <summary>
/// Put on a tagged object: passes its trigger events to the tag object that owns it.
/// </summary>
[Serializable]
public class TagObjectBehaviour : MonoBehaviour
{
	private TagObject mTagObject;

	public virtual void Initialize(TagObject tagObject)
	{
		mTagObject = tagObject;
	}

	public void OnTriggerEnter(Collider other)
	{
		if (mTagObject != null)
		{
			mTagObject.OnTriggerEnter(gameObject, other.gameObject);
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if (mTagObject != null)
		{
			mTagObject.OnTriggerExit(gameObject, other.gameObject);
		}
	}
}
