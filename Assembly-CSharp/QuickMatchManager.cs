using System;
using System.Collections.Generic;

/// <summary>
/// The quick matches: one career per match type (1 speed, 2 survival, 3 eliminate, from
/// config/QuickMatch/QuickMatch_1 ...), each map a stage, kept as CareerManager keeps the story.
/// Winning a map unlocks the next one of its type; a locked map reached from a race result is
/// remembered so that the free-match page offers "unlock all" when it shows next.
/// </summary>
[Serializable]
public class QuickMatchManager : CareerManager
{
	private static QuickMatchManager mInstance;

	private const string QUICK_CONFIG_PATH = "config/QuickMatch/QuickMatch_";

	private const string QUICK_SAVE_KEY = "QuickMatchManager";

	private const string MODE_NAME_PATH = "config/QuickMatch/ModeName";

	private Dictionary<int, string> mModeNameDict;

	private List<IUnlockAllLevel> mNotifyList;

	private List<IUnlockAllLevel> mPendingDelList;

	private bool mLockNotify;

	private bool mNeedRemind;

	public QuickMatchManager() : base(QUICK_CONFIG_PATH, QUICK_SAVE_KEY)
	{
		mNotifyList = new List<IUnlockAllLevel>();
		mPendingDelList = new List<IUnlockAllLevel>();
		mModeNameDict = new Dictionary<int, string>();
		ConfigXml xml = new ConfigXml(MODE_NAME_PATH);
		while (xml.FindChildNode("Mode"))
			mModeNameDict[xml.GetChildAttrib_Int("type")] = xml.GetChildAttrib("name");
	}

	public new static QuickMatchManager Instance()
	{
		if (mInstance == null)
			mInstance = new QuickMatchManager();
		return mInstance;
	}

	protected override bool IsChained()
	{
		return false;
	}

	/// <summary>
	/// The name of a match type; empty for an unknown one.
	/// </summary>
	public virtual string GetModeName(int matchType)
	{
		return mModeNameDict.ContainsKey(matchType) ? mModeNameDict[matchType] : string.Empty;
	}

	public virtual ChanllengeData QuickChanllengeForPage(int matchType, CareerChildData ccd, LevelData levelData)
	{
		return MakeChanllengeData(ChanllengeType.Quick, ccd, levelData);
	}

	public virtual void QuickChanllenge(int matchType, CareerChildData ccd, LevelData levelData)
	{
		QuickBegin(QuickChanllengeForPage(matchType, ccd, levelData));
	}

	public virtual void QuickBegin(ChanllengeData cd)
	{
		BeginMatch(cd, false);
	}

	public override void RemindUnlock()
	{
		mNeedRemind = true;
	}

	public virtual bool IsNeedRemind()
	{
		return mNeedRemind;
	}

	public virtual void Reminded()
	{
		mNeedRemind = false;
	}

	public virtual void RegisterNotify(IUnlockAllLevel notify)
	{
		if (!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}

	public virtual void UnRegisterNotify(IUnlockAllLevel notify)
	{
		// Removals asked for while listeners are told wait for the end of the loop.
		if (!mLockNotify)
		{
			if (mNotifyList.Contains(notify))
				mNotifyList.Remove(notify);
		}
		else if (!mPendingDelList.Contains(notify))
		{
			mPendingDelList.Add(notify);
		}
	}

	public override void UnlockAllMap()
	{
		base.UnlockAllMap();
		mLockNotify = true;
		for (int i = 0; i < mNotifyList.Count; i++)
			mNotifyList[i].OnUnlockAllLevel();
		mLockNotify = false;
		for (int i = 0; i < mPendingDelList.Count; i++)
			mNotifyList.Remove(mPendingDelList[i]);
		mPendingDelList.Clear();
	}
}
