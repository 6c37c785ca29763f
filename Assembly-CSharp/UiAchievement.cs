/*
 * Shows one achievement as a row of child widgets: name, description, a centred star rating, a
 * progress bar with a "done / total" label, a reward icon with its amount, and an accept button.
 * The achievement id lives in the control's user data. RefreshUI looks that id up in
 * AchievementManager's bag and config and pushes every field through the Set methods.
 * DoButtonAction accepts the reward and may move the row on to the next achievement id before
 * refreshing. mFinishCnt and mTotalCnt are shared by SetFinished, SetTotal, SetAchivState and
 * RefreshProBar, so the label and bar reflect whichever counts were stored last.
 */
using UnityEngine;

[System.Serializable]
public class UiAchievement : UiControl {
	public UiBox mBg;
	public UiBox[] mStar;
	private readonly int STAR_MAX;
	public UiLabel mName;
	public UiLabel mContentText;
	public UiProcessBar mProgress;
	public UiLabel mAchivState;
	public UiLabel mRewardLabel;
	public UiBox mRewardBox;
	public UiBoxButton mAcceptBtn;
	public UiBox mRewardText;
	public UiBox mAchivGotFlag;
	public Vector2 mRBSrcPos;
	public Vector2 mRBDstPos;
	public Texture2D mDiamondTex;
	public Texture2D mGoldCoinTex;
	protected int mFinishCnt;
	protected int mTotalCnt;
	private bool mInitialized;

	/// <summary>
	/// Allocates three star slots; the boxes themselves stay null until they are assigned or copied
	/// in by the copy constructor.
	/// </summary>
	public UiAchievement() {
		if (mInitialized) return;
		STAR_MAX = 3;
		mStar = new UiBox[STAR_MAX];
		mInitialized = true;
	}

	/// <summary>
	/// Copies each child widget through its own copy constructor, while the two positions are
	/// copied by value and the two textures are shared by reference. The counts mFinishCnt and
	/// mTotalCnt are not copied and start at 0.
	/// </summary>
	public UiAchievement(UiAchievement other):base(other) {
		if (!mInitialized) {
			STAR_MAX = 3;
			mStar = new UiBox[STAR_MAX];
			mInitialized = true;
		}
		mBg = new UiBox(other.mBg);
		mName = new UiLabel(other.mName);
		mContentText = new UiLabel(other.mContentText);
		mProgress = new UiProcessBar(other.mProgress);
		mAchivState = new UiLabel(other.mAchivState);
		mRewardLabel = new UiLabel(other.mRewardLabel);
		mRewardBox = new UiBox(other.mRewardBox);
		mAcceptBtn = new UiBoxButton(other.mAcceptBtn);
		mRewardText = new UiBox(other.mRewardText);
		mAchivGotFlag = new UiBox(other.mAchivGotFlag);
		// Only as many stars as both arrays hold are copied; if the source has fewer, the
		// remaining slots stay null.
		var min = Mathf.Min(mStar.Length, other.mStar.Length);
		var i = 0;
		while (i < min) {
			mStar[i] = new UiBox(other.mStar[i]);
			++i;
		}
		mRBSrcPos = other.mRBSrcPos;
		mRBDstPos = other.mRBDstPos;
		mDiamondTex = other.mDiamondTex;
		mGoldCoinTex = other.mGoldCoinTex;
	}

	public override void CreateChild() {
		AddChild(mBg);
		AddChild(mStar);
		AddChild(mName);
		AddChild(mContentText);
		AddChild(mProgress);
		AddChild(mAchivState);
		AddChild(mRewardLabel);
		AddChild(mRewardBox);
		AddChild(mAcceptBtn);
		AddChild(mRewardText);
		AddChild(mAchivGotFlag);
	}
	
	public override void SetName(string name){
		mName.SetText(name);
	}
	
	public virtual void SetContent(string content){
		mContentText.SetText(content);
	}
	
	/// <summary>
	/// Hides every star, clamps starCnt to the array length, then shows that many from the middle
	/// outward. With three slots the middle index is (3 - 1) / 2 = 1, so starCnt 2 shows stars 1
	/// and 0, and starCnt 3 adds star 2.
	/// </summary>
	public virtual void SetStar(uint starCnt){
		if (starCnt > mStar.Length)
			starCnt = (uint)mStar.Length;
		var i = 0;
		while (i < mStar.Length) {
			mStar[i].SetVisible(false);
			++i;
		}
		var idx = (mStar.Length - 1) / 2;
		var offset = 0;
		var reverse = true;
		while (starCnt > 0) {
			if (idx + offset < 0 || idx + offset >= mStar.Length)
				break;
			mStar[idx + offset].SetVisible(true);
			// The offset runs 0, -1, +1, -2, +2: its size grows on every second step and its sign
			// flips on every step, and the loop stops once an index falls outside the array.
			if (reverse) {
				offset = ++offset;
				reverse = false;
			}
			else
				reverse = true;
			offset = 0 - offset;
			--starCnt;
		}
	}
	
	/// <summary>
	/// Stores the finished count, moves the bar and rebuilds the label from it and the last stored
	/// total; a uint above int.MaxValue wraps to a negative value in the cast.
	/// </summary>
	public virtual void SetFinished(uint finish){
		mFinishCnt = (int)finish;
		mProgress.SetCurValue(finish);
		mAchivState.SetText(mFinishCnt + " / " + mTotalCnt);
	}
	
	/// <summary>
	/// Either order of SetTotal and SetFinished ends with the same label, since each rewrites it
	/// from both stored counts.
	/// </summary>
	public virtual void SetTotal(uint total){
		mTotalCnt = (int)total;
		mProgress.SetMinMaxValue(0u, total);
		mAchivState.SetText(mFinishCnt + " / " + mTotalCnt);
	}
	
	/// <summary>
	/// Any currency other than CT_GoldCoin shows the diamond texture.
	/// </summary>
	public virtual void SetReward(ECurrencyType rewardType, uint reward){
		if (rewardType != ECurrencyType.CT_GoldCoin)
			mRewardBox.SetTexture(mDiamondTex);
		else
			mRewardBox.SetTexture(mGoldCoinTex);
		mRewardLabel.SetText(reward.ToString());
	}
	
	/// <summary>
	/// A finished count above the total is clamped, e.g. 12 of 10 shows "10 / 10" and fills the
	/// bar; the stored counts then drive RefreshProBar.
	/// </summary>
	public virtual void SetAchivState(int finishCnt, int totalCnt){
		if (finishCnt > totalCnt)
			finishCnt = totalCnt;
		mAchivState.SetText(finishCnt + " / " + totalCnt);
		mFinishCnt = finishCnt;
		mTotalCnt = totalCnt;
		RefreshProBar();
	}
	
	/// <summary>
	/// When accepting is possible the reward icon moves to mRBDstPos, otherwise to mRBSrcPos. The
	/// amount label always sits 47 right of and 2 below the icon, e.g. an icon at (100, 20) puts
	/// the label at (147, 22).
	/// </summary>
	public virtual void SetCanAccept(bool canAcpt){
		mAcceptBtn.SetVisible(canAcpt);
		mRewardText.SetVisible(!canAcpt);
		if (canAcpt) {
			mRewardBox.SetPos((int)mRBDstPos.x, (int)mRBDstPos.y);
			mRewardLabel.SetPos((int)(mRBDstPos.x + 47), (int)(mRBDstPos.y + 2));
		}
		else {
			mRewardBox.SetPos((int)mRBSrcPos.x, (int)mRBSrcPos.y);
			mRewardLabel.SetPos((int)(mRBSrcPos.x + 47), (int)(mRBSrcPos.y + 2));
		}
	}
	
	/// <summary>
	/// Showing the flag also hides the reward label, icon and text; hiding it changes only the
	/// flag, so those three keep whatever visibility they had.
	/// </summary>
	public virtual void SetAchivGotFlag(bool showFlag){
		mAchivGotFlag.SetVisible(showFlag);
		if (showFlag) {
			mRewardLabel.SetVisible(!showFlag);
			mRewardBox.SetVisible(!showFlag);
			mRewardText.SetVisible(!showFlag);
		}
	}
	
	public virtual EAchvDataType GetAchivDataType(){
		// Non-positive user data maps to id 0, and with no matching bag entry the result is the
		// enum's zero value.
		var id = GetUserData() <= 0 ? 0 : GetUserData();
		var mgr = AchievementManager.Instance();
		var achv = mgr.GetAchivFromBag((uint)id);
		return achv != null ? achv.mType : 0;
	}
	
	public virtual bool IsAchivAccepted(){
		var id = GetUserData() <= 0 ? 0 : GetUserData();
		var mgr = AchievementManager.Instance();
		var achv = mgr.GetAchivFromBag((uint)id);
		// A missing bag entry counts as accepted.
		return achv != null ? achv.mState == EAchvState.State_Accepted : true;
	}
	
	public virtual void RefreshProBar(){
		mProgress.SetMinMaxValue(0, (uint)mTotalCnt);
		mProgress.SetCurValue((uint)mFinishCnt);
	}
	
	/// <summary>
	/// Does nothing unless both the bag entry and the config exist for the current id. The name
	/// line joins two composed message strings, the second built from the achievement's step and
	/// the count for its type. A positive diamond reward is shown in preference to gold. The got
	/// flag appears only for an accepted achievement whose config has no next id.
	/// </summary>
	public virtual void RefreshUI(){
		var id = GetUserData() <= 0 ? 0 : GetUserData();
		var mgr = AchievementManager.Instance();
		var achv = mgr.GetAchivFromBag((uint)id);
		var cfg = mgr.GetAchivCfg((uint)id);
		if (achv == null || cfg == null)
			return;
		var name = StringEx.ComposeString(
			GameMessageManager.Instance().GetString(1186),
			cfg.mName);
		var step = StringEx.ComposeString(
			GameMessageManager.Instance().GetString(1187),
			mgr.GetAchieveStep(id),
			mgr.GetAchieveCntByType(achv.mType));
		SetName((name + step));
		SetContent(cfg.mContent);
		SetAchivState((int)achv.mFinishCnt, (int)achv.mTotalCnt);
		SetStar(cfg.mStarCnt);
		if (cfg.mDiamondReward > 0)
			SetReward(ECurrencyType.CT_Diamond, cfg.mDiamondReward);
		else
			SetReward(ECurrencyType.CT_GoldCoin, cfg.mGoldReward);
		// User data is rewritten with the bag entry's own id.
		SetUserData((int)achv.mID);
		SetCanAccept(achv.mState == EAchvState.State_Finish);
		SetAchivGotFlag(achv.mState == EAchvState.State_Accepted && cfg.mNextAchvID <= 0);
	}
	
	/// <summary>
	/// Handles only the accept button, and only for an achievement in State_Finish. After
	/// OnAchieveAccepted, a positive next id replaces the user data before RefreshUI, so the row
	/// redraws as the following achievement; with no next id it redraws the same one, now accepted.
	/// </summary>
	public virtual void DoButtonAction(UiControl button){
		if (button == mAcceptBtn) {
			var id = GetUserData() <= 0 ? 0 : GetUserData();
			var mgr = AchievementManager.Instance();
			var achv = mgr.GetAchivFromBag((uint)id);
			var cfg = mgr.GetAchivCfg((uint)id);
			if (achv == null || cfg == null)
				return;
			if (achv.mState != EAchvState.State_Finish)
				return;
			mgr.OnAchieveAccepted((uint)id);
			if (cfg.mNextAchvID > 0)
				SetUserData((int)cfg.mNextAchvID);
			RefreshUI();
		}
	}
	
	public override void SetScrollOffset(Vector2 offset){
		mAcceptBtn.SetScrollOffset(offset);
	}
	
	public override void OnProcessResume(){
		mName.OnProcessResume();
		mContentText.OnProcessResume();
		mAchivState.OnProcessResume();
		mRewardLabel.OnProcessResume();
	}
	
	public override void Main() {
	}
}
