using System;
using System.Collections.Generic;

/// <summary>
/// Missiles in flight. A missile is fired at the racer one place ahead of the shooter and hits
/// after its flight time: the target's car is frozen unless it is shielded.
/// </summary>
[Serializable]
public class MissileManager : Singleton<MissileManager>
{
	private const float FLY_TIME = 1.0f;

	[Serializable]
	public class Missile
	{
		public Player mTarget;
		public float mTimeLeft;
	}

	private List<Missile> mMissiles = new List<Missile>();

	public MissileManager()
	{
	}

	/// <summary>
	/// False when nobody is ahead of the shooter.
	/// </summary>
	public virtual bool CreateMissile(Player shooter)
	{
		List<Player> ranks = Singleton<PlayerRankManager>.Instance().GetRankEnablePlayerList();
		int place = ranks.IndexOf(shooter);
		if (place <= 0)
			return false;
		Missile missile = new Missile();
		missile.mTarget = ranks[place - 1];
		missile.mTimeLeft = FLY_TIME;
		mMissiles.Add(missile);
		return true;
	}

	public virtual void Update(float deltaTime)
	{
		for (int i = mMissiles.Count - 1; i >= 0; --i)
		{
			Missile missile = mMissiles[i];
			missile.mTimeLeft -= deltaTime;
			if (missile.mTimeLeft > 0)
				continue;
			mMissiles.RemoveAt(i);
			CraftBase craft = missile.mTarget.GetPlayerCraft();
			if (craft == null || craft.IsFinishMatch() || Singleton<PropManager>.Instance().HasShield(craft))
				continue;
			craft.FreezeCar();
			Singleton<PropManager>.Instance().ShowExplosion(craft);
		}
	}

	public virtual void Release()
	{
		mMissiles.Clear();
	}
}
