using System;
using UnityEngine;

/// <summary>
/// Spins a track item (coin, chest) about its up axis. A car that drives through it takes it: the
/// item hides and counts as dead until Reset puts it back.
/// </summary>
[Serializable]
public class autoRotate : MonoBehaviour
{
	public float mSpeed = 90.0f;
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
		if (mIsDead || !other.transform.root.GetComponent<CraftBehaviour>())
			return;
		mIsDead = true;
		gameObject.SetActiveRecursively(false);
	}
}
