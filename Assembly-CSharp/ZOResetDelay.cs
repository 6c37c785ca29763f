using System;

/// <summary>
/// A fall-off area: a car still in it RESET_DELAY seconds after entering is put back on the
/// racing line, once; leaving sooner spares it.
/// </summary>
[Serializable]
public class ZOResetDelay : ZoneObject
{
	public const float RESET_DELAY = 1.5f;
	private float mTimePass;
	private bool mReset;

	public ZOResetDelay(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	public override bool IsTriggerEffectAutoDelete()
	{
		return false;
	}

	public override void Update(float deltaTime)
	{
		mTimePass += deltaTime;
		if (!mReset && mTimePass >= RESET_DELAY)
		{
			new ResetCraftBehave().Start(GetPlayer());
			mReset = true;
		}
	}
}
