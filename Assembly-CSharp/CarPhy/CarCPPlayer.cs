using System;
using UnityEngine;

namespace CarPhy
{
	/// <summary>
	/// Physics of a car driven by its controller's input: the host's car.
	/// </summary>
	[Serializable]
	public class CarCPPlayer : AIBase
	{
		public CarCPPlayer(Transform transform, Rigidbody rigidbody) : base(transform, rigidbody)
		{
		}
	}
}
