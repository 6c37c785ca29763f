/*
 * Empty MonoBehaviour that adds no fields and no behavior beyond an empty Main method.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class UserReference : MonoBehaviour {
	public UserReference()
	{
	}

	public virtual void Main()
	{
	}
}
