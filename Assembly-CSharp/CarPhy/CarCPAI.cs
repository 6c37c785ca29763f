using System;
using UnityEngine;

namespace CarPhy
{
	/// <summary>
	/// Physics of a computer car: it steers itself along the racing line at its offset, and takes
	/// throttle and speed share from its controller.
	/// </summary>
	[Serializable]
	public class CarCPAI : AIBase
	{
		public CarCPAI(Transform transform, Rigidbody rigidbody) : base(transform, rigidbody)
		{
		}

		protected override float GetSteer()
		{
			if (AISampleList.Instance().GetCount() < 2)
				return base.GetSteer();
			return GetPathSteer();
		}
	}
}
