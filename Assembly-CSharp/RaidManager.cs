using System;
using System.Collections.Generic;

/// <summary>
/// The raid: a race that the game host opens on a schedule, on a map, kind (career) and car that
/// it names. Keeps the last state the host sent and counts its remaining time down each frame;
/// tells the IRaidMatch listeners when a state arrives and when the countdown ends.
/// </summary>
[Serializable]
public class RaidManager : Singleton<RaidManager>
{
	public const int MSG_RAID_INFO = (int)C2G.C2G_GET_RAID_INFO;

	public const int MSG_START_RAID = 5009;

	private const uint CODE_RAID_OPEN = 1007;

	private List<IRaidMatch> mNotifyList = new List<IRaidMatch>();

	private int mMapId;

	private int mKindId;

	private int mCarId;

	private float mRemainTime;

	virtual public int GetMapId()
	{
		return mMapId;
	}

	virtual public int GetKindId()
	{
		return mKindId;
	}

	virtual public int GetCarId()
	{
		return mCarId;
	}

	virtual public float GetRemainTime()
	{
		return mRemainTime;
	}

	virtual public void RegisterNotify(IRaidMatch notify)
	{
		if (!mNotifyList.Contains(notify))
		{
			mNotifyList.Add(notify);
		}
	}

	virtual public void UnRegisterNotify(IRaidMatch notify)
	{
		mNotifyList.Remove(notify);
	}

	virtual public void PageRequestRaidInfo()
	{
		Request(MSG_RAID_INFO, new C2G_GetRaidInfo());
	}

	virtual public void PageRequestStartRaid()
	{
		Request(MSG_START_RAID, new C2G_StartRaid());
	}

	/// <summary>
	/// The host's answer to either request. Code 1007 (open now) leaves nothing to count down.
	/// </summary>
	virtual public void ReceiveRaidInfo(G2C_GetRaidInfo info, uint msgCode)
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();
		mMapId = info.GetMapId();
		mKindId = info.GetKindId();
		mCarId = info.GetCarId();
		mRemainTime = msgCode == CODE_RAID_OPEN ? 0 : info.GetRaidRemainTime();
		// A copy, as a listener may unregister while it is told.
		foreach (IRaidMatch notify in mNotifyList.ToArray())
		{
			notify.UpdateRaidState(info, msgCode);
		}
	}

	virtual public void Update(float deltaTime)
	{
		if (mRemainTime <= 0)
		{
			return;
		}
		mRemainTime -= deltaTime;
		if (mRemainTime <= 0)
		{
			mRemainTime = 0;
			foreach (IRaidMatch notify in mNotifyList.ToArray())
			{
				notify.OnCountDownFinished();
			}
		}
	}

	private void Request(int msgId, NetMessage msg)
	{
		ConnectToDo connectToDo = new ConnectToDo();
		connectToDo.mToDo = delegate
		{
			if (G.GameClient_GS != null)
			{
				G.GameClient_GS.SendData(msgId, msg);
			}
		};
		// The server could not be reached: said in a toast, as the raid page says its own notices.
		connectToDo.mFailToDo = delegate
		{
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1119));
		};
		LoginManager.Instance().ConnectServer(connectToDo);
	}
}
