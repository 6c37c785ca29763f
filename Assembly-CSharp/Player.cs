using System;
using UnityEngine;

/// <summary>
/// One racer: its id, its car, its standing in the race, and what it gathered and did during the
/// race (coins, chests, obstacles broken, props used), from which its base score comes.
/// </summary>
[Serializable]
public class Player
{
	// Score for each obstacle broken and each prop used, the base of a ranked race's score.
	protected const int HIT_HINDER_SCORE = 10;
	protected const int USE_ITEM_SCORE = 5;

	protected int mPlayerId;
	protected CraftBase mPlayerCraft;
	protected PlayerRaceInfo mRaceInfo = new PlayerRaceInfo();
	protected PlayerActionRecorder mRecorder = new PlayerActionRecorder();
	protected bool mEnable = true;
	protected int mMoney;
	protected int mChest;
	protected int mHitHinderCount;
	protected int mUseItemCount;

	public Player(int playerId)
	{
		mPlayerId = playerId;
	}

	public virtual int GetPlayerId()
	{
		return mPlayerId;
	}

	public virtual bool IsHost()
	{
		return false;
	}

	public virtual bool IsRemote()
	{
		return false;
	}

	/// <summary>
	/// The player camera follows the host, so the host is the one being watched.
	/// </summary>
	public virtual bool IsBeingWatched()
	{
		return IsHost();
	}

	public virtual void SetPlayerCraft(CraftBase craft)
	{
		mPlayerCraft = craft;
		craft.SetPlayer(this);
	}

	public virtual CraftBase GetPlayerCraft()
	{
		return mPlayerCraft;
	}

	public virtual PlayerRaceInfo GetRaceInfo()
	{
		return mRaceInfo;
	}

	public virtual PlayerActionRecorder GetRecorder()
	{
		return mRecorder;
	}

	public virtual void SetEnable(bool enable)
	{
		mEnable = enable;
		mPlayerCraft.SetEnable(enable);
	}

	public virtual bool IsEnable()
	{
		return mEnable;
	}

	public virtual void SetRaceIsFinished(bool finish, float finishTime)
	{
		mRaceInfo.mIsFinish = finish;
		mRaceInfo.mTotalFinishTime = finishTime;
	}

	/// <summary>
	/// The car stops taking input and rolls to a stop.
	/// </summary>
	public virtual void StartFinish()
	{
		mPlayerCraft.GetController().SetWaitForStart(true);
	}

	public virtual float GetCurShowSpeed()
	{
		return mPlayerCraft.GetCurShowSpeed();
	}

	public virtual void AddMoney(int money)
	{
		mMoney += money;
	}

	public virtual int GetMoney()
	{
		return mMoney;
	}

	public virtual void AddChest(int chest)
	{
		mChest += chest;
	}

	public virtual int GetChest()
	{
		return mChest;
	}

	public virtual int GetBaseScore()
	{
		return mHitHinderCount * HIT_HINDER_SCORE + mUseItemCount * USE_ITEM_SCORE;
	}

	public virtual void UpdateHitHinder()
	{
		mHitHinderCount++;
	}

	public virtual void UpdateUseItemCount()
	{
		mUseItemCount++;
	}

	/// <summary>
	/// Uses the prop picked up on the track: boost, missile, ghost or shield.
	/// </summary>
	public virtual bool UseStoreProp(int propId)
	{
		switch ((EPropertyType)propId)
		{
		case EPropertyType.PropAcc:
			mPlayerCraft.SpeedUp();
			return true;
		case EPropertyType.PropAttack:
			return CreateMissile();
		case EPropertyType.PropShadow:
			if (!mPlayerCraft.CanCollision())
				return false;
			mPlayerCraft.SetCanCollision(false);
			return true;
		case EPropertyType.PropShield:
			return CreateInvincibleEffect();
		}
		return false;
	}

	public virtual bool CreateMissile()
	{
		return Singleton<MissileManager>.Instance().CreateMissile(this);
	}

	public virtual bool CreateInvincibleEffect()
	{
		return Singleton<PropManager>.Instance().StartShield(mPlayerCraft);
	}

	public virtual void ReadyNewRace()
	{
		mRaceInfo = new PlayerRaceInfo();
		mRecorder = new PlayerActionRecorder();
		mMoney = 0;
		mChest = 0;
		mHitHinderCount = 0;
		mUseItemCount = 0;
	}

	public virtual void Update(float deltaTime)
	{
		mPlayerCraft.Update(deltaTime);
		mRaceInfo.mRunDistance = mPlayerCraft.GetCarAi().GetRunDistance();
	}

	public virtual void Destroy()
	{
		if (mPlayerCraft != null)
			mPlayerCraft.Destroy();
		mPlayerCraft = null;
	}
}
