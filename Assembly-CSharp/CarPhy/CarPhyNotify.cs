using System;

namespace CarPhy
{
	/// <summary>
	/// Carries what the car physics reports back to its craft: a boost starting and drifts starting
	/// or ending.
	/// </summary>
	[Serializable]
	public class CarPhyNotify
	{
		private CraftBase mCraft;

		public CarPhyNotify()
		{
		}

		public virtual void Initialize(CraftBase craft)
		{
			mCraft = craft;
		}

		public virtual void OnSpeedUp(ESPEEDUP_TYPE type)
		{
			mCraft.OnSpeedUp(type);
		}

		public virtual void OnDriftState(bool justBegin, bool justEnd, ECAR_STATE state)
		{
			mCraft.SetDriftState(justBegin, justEnd, state);
		}
	}
}
