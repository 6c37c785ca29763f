using System;
using UnityEngine;

/// <summary>
/// A game object the code drives from outside the engine: it holds the scene object's transform
/// and destroys it with itself.
/// </summary>
[Serializable]
public class ObjectBase
{
	protected Transform mTransform;

	public ObjectBase(Transform transform)
	{
		mTransform = transform;
	}

	public virtual Vector3 GetPosition()
	{
		return mTransform.position;
	}

	public virtual void Destroy()
	{
		if (mTransform)
		{
			UnityEngine.Object.Destroy(mTransform.gameObject);
		}
		mTransform = null;
	}

	public virtual void Main()
	{
	}
}
