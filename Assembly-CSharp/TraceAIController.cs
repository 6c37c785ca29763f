using System;
using CarPhy;

/// <summary>
/// A computer car's driving: full throttle up to its balance share of top speed, times the behind
/// factor (1 changes nothing) while it is behind the host. Its physics steers it along the racing line.
/// </summary>
[Serializable]
public class TraceAIController : ControllerBase
{
	public float mBanlanceSpeedPercent = 1.0f;
	private float mBehindPercent;
	private CraftBase mCraft;

	public TraceAIController(CraftBase craft)
	{
		mCraft = craft;
	}

	public virtual void SetBehindPercent(float percent)
	{
		mBehindPercent = percent;
	}

	public override void ProcessControll(float deltaTime)
	{
		mCarController.mForward = CarController.forward;
		mCarController.mSpeedPercent = IsBehindHost() ? mBanlanceSpeedPercent * mBehindPercent : mBanlanceSpeedPercent;
	}

	private bool IsBehindHost()
	{
		Player host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		Player self = mCraft.GetPlayer();
		return host != null && self != null && self.GetRaceInfo().mRunDistance < host.GetRaceInfo().mRunDistance;
	}
}
