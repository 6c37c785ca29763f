/*
 * Achievement dialog that lists achievements as rows cloned from a template element and keeps its
 * finished and total counters current. Showing builds the rows, plays fade-in and scale-popup
 * animations and subscribes to achievement notifications; hiding clears the rows and unsubscribes.
 * The close button starts animations named Hide, and the animation callback closes the modal once
 * Hide completes. Clicks on row buttons go to the row that owns them. When an achievement is
 * accepted, the rows are shifted so its row moves down past the rows after it, stopping before the
 * first accepted one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class UipAchievement : UiDialog, IAchievement
{
    public UiBox mBG;
    public UiBox mTitleLeft;
    public UiNumber mFinishNum;      //完成数量
    public UiBox mLine;
    public UiNumber mTotalNum;       //全部数量
    public UiButton mCloseBtn;
    public UiScrollList mAchivList;
    /// <summary>
    /// Template row: each displayed achievement is built as a new UiAchievement from it, and its
    /// height is the row step. It is not added as a child control.
    /// </summary>
    public UiAchievement mAchvElem;

    public UipAchievement()
    {
    }

    public override void Init()
    {
    }

    public override void CreateChild()
    {
        AddControl(mBG);
        AddControl(mTitleLeft);
        AddControl(mFinishNum);
        AddControl(mLine);
        AddControl(mTotalNum);
        AddControl(mCloseBtn);
        AddControl(mAchivList);
    }

    public override void OnShow()
    {
        CreateAchieveUI();

        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show",
            UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", 
            UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad,
            80, 60, 30, 30, 0.2f, 0.2f);
        animInfo.mDependsTime = false;

        // Registration here is undone in OnHide; OnAchieveFinished and OnAchieveAccepted below are
        // the notification handlers.
        AchievementManager.Instance().RegisterNotify(this);
    }

    public override void OnHide()
    {
        // CreateAchieveUI rebuilds every row on each show, so all rows are removed here to keep
        // them from doubling on the next show.
        mAchivList.DelAllControl();
        AchievementManager.Instance().UnRegisterNotify(this);
    }
	
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		// Only the Hide animation triggers teardown; Show callbacks have no effect here.
		if(animInfo.mAnimName == "Hide") 
		{
			CloseModal();
			// Alpha goes back to 1 after the fade-out so the page is not left at the faded value.
			SetAlpha(1.0f);
            AchievementManager.Instance().ResetPopAchivUI();

            // The auto-show check runs only when the current game controller is a
            // GCStandaloneMain; any other controller gives null from the cast and is skipped.
            GCStandaloneMain ctrl = Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() as GCStandaloneMain;
            if(ctrl != null)
                ctrl.CheckAutoShowUI();
		}
	}

    void BeginHide()
    {
        UiPageAnimationManager.AnimInfo animInfo;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide",
            UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;

        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide",
            UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad,
            30, 30, 80, 60, 0.2f, 0.2f);
        animInfo.mDependsTime = false;
    }

    /// <summary>
    /// Returns false on every path. The close button starts the Hide animations, and any other
    /// button is passed to its parent row if that parent is a UiAchievement, or ignored otherwise.
    /// </summary>
    bool DoButtonAction(UiControl button)
    {
        if (RuntimeServices.EqualityOperator(button, mCloseBtn))
        {
            BeginHide();
        }
        else
        {
            UiAchievement achieve = button.GetParentCtrl() as UiAchievement;
            if (achieve != null)
                achieve.DoButtonAction(button);
        }

        return false;
    }

    void CreateAchieveUI()
    {
        float posY = 0;
        AchievementManager achieveMgr = AchievementManager.Instance();
        Dictionary<uint, Achievement> achieveDic = achieveMgr.GetAchievementDic();
        List<Achievement> achiveFinishList = new List<Achievement>();       //可领取成就列表
        List<Achievement> achiveUnLockList = new List<Achievement>();       //未解锁列表
        List<Achievement> achiveGotList = new List<Achievement>();          //已领取列表

        //排序
        foreach(Achievement achieve in achieveDic.Values)
        {
            if (achieve == null)
                continue;

            // State_Finish goes to the first list, State_Accepted to the last, and every other
            // state to the middle one. The lists are then joined so claimable rows come first,
            // then the rest, then claimed ones.
            if (achieve.mState == EAchvState.State_Finish)
                achiveFinishList.Add(achieve);
            else if (achieve.mState == EAchvState.State_Accepted)
                achiveGotList.Add(achieve);
            else
                achiveUnLockList.Add(achieve);
        }

        achiveFinishList.AddRange(achiveUnLockList);
        achiveFinishList.AddRange(achiveGotList);

        //创建UI
        foreach (Achievement achieve in achiveFinishList)
        {
            AchievementCfg achivCfg = achieveMgr.GetAchivCfg(achieve.mID);
            if (achieve == null || achivCfg == null)
                continue;

            // A row is shown only for State_Unlock, State_Finish, or State_Accepted with
            // mNextAchvID of 0. An accepted achievement that has a next one, or any other state,
            // gets no row.
            if (achieve.mState != EAchvState.State_Unlock && 
                    achieve.mState != EAchvState.State_Finish && 
                    !(achivCfg.mNextAchvID == 0 && achieve.mState == EAchvState.State_Accepted))
                continue;

            UiAchievement achvUI = new UiAchievement(mAchvElem);

            // posY grows before the row is placed, so the first row sits one template height down:
            // with a height of 80, rows land at 80, 160, 240.
            posY += mAchvElem.GetHeight();

            // Message 1186 is filled with the configured name, and message 1187 with the current
            // step and the count for this achievement's type; the two are joined as the row title.
            string name = StringEx.ComposeString(GameMessageManager.Instance().GetString(1186), 
                new string[] { achivCfg.mName });

            string srep = StringEx.ComposeString(GameMessageManager.Instance().GetString(1187), 
                new uint[] { achieveMgr.GetAchieveStep((int)achieve.mID), achieveMgr.GetAchieveCntByType(achieve.mType) });

            achvUI.SetPos(0, (int)posY);
            achvUI.SetName(name + srep);
            achvUI.SetContent(achivCfg.mContent);
            achvUI.SetStar(achivCfg.mStarCnt);
            achvUI.SetAchivState((int)achieve.mFinishCnt, (int)achieve.mTotalCnt);

            // Only one reward is shown: diamonds when the config gives any, otherwise gold.
            if(achivCfg.mDiamondReward > 0)
                achvUI.SetReward(ECurrencyType.CT_Diamond, achivCfg.mDiamondReward);
            else
                achvUI.SetReward(ECurrencyType.CT_GoldCoin, achivCfg.mGoldReward);

            achvUI.SetUserData((int)achieve.mID);
            // Claiming is offered only in State_Finish, and the claimed mark appears only on an
            // accepted achievement with no next one.
            achvUI.SetCanAccept(achieve.mState == EAchvState.State_Finish);
            achvUI.SetAchivGotFlag(achieve.mState == EAchvState.State_Accepted && achivCfg.mNextAchvID <= 0);
            mAchivList.AddControl(achvUI);
        }

        mAchivList.AutoCaclContainRect();

        mTotalNum.SetCurValue((int)achieveMgr.GetTotalAchieveCnt());
        mFinishNum.SetCurValue((int)achieveMgr.GetFinishAchieveCnt());

        achiveFinishList.Clear();
        achiveUnLockList.Clear();
    }

    void ResortAchieveUI(uint id)
    {
        AchievementManager achieveMgr = AchievementManager.Instance();

        // Nothing moves when the ID has no config, or when its next achievement is already in
        // State_Finish in the bag.
        AchievementCfg cfg = achieveMgr.GetAchivCfg(id);
        if (cfg == null)
            return;

        Achievement nextAchv = achieveMgr.GetAchivFromBag(cfg.mNextAchvID);
        if (nextAchv != null && nextAchv.mState == EAchvState.State_Finish)
            return;

        List<UiControl> listCtrl = mAchivList.GetChildList();
        // The scroll list's y scroll offset serves as the gap between repositioned rows.
        float interval = mAchivList._scrolloffset.y;
        UiAchievement changeAchv = null;
        int posY = 0;
        bool isAdjust = false;

        // Rows are walked in child order. The row whose data type equals the config's type becomes
        // the moving row, and its Y is the start position. Each later row of another type moves up
        // to posY until an accepted row is reached; there the moving row is placed and the walk
        // stops. Example with height 100 and gap 10: A (matching, Y 0), then B, then C (accepted)
        // gives B at 0 and A at 110.
        foreach (UiControl ctrl in listCtrl)
        {
            UiAchievement achieve = ctrl as UiAchievement;
            EAchvDataType achvType = achieve.GetAchivDataType();

            if ((uint)achvType == cfg.mType)
            {
                changeAchv = achieve;
                posY = achieve.GetY();
            }
            else
            {
                if (changeAchv != null && achieve.IsAchivAccepted())
                {
                    // 调整位置
                    changeAchv.SetY(posY);
                    posY = (int)(posY + (changeAchv.GetHeight() + interval));
                    isAdjust = true;
                    break;
                }

                if (changeAchv != null)
                {
                    achieve.SetY(posY);
                    posY = (int)(posY + (achieve.GetHeight() + interval));
                }
            }
        }

        // If no accepted row followed, the moving row lands after the last row that was shifted
        // up.
        if (changeAchv != null && !isAdjust)
            changeAchv.SetY(posY);
    }

    public override void OnButtonClick(UiButton  button , int  type)
    {
        // Only click type 0 is handled; other types are ignored.
        if (type == 0)
            DoButtonAction(button);
    }

    public override void OnAchieveFinished(uint id)
    {
        // A finished achievement only refreshes the counters; rows are not moved by this handler.
        AchievementManager achieveMgr = AchievementManager.Instance();

        mTotalNum.SetCurValue((int)achieveMgr.GetTotalAchieveCnt());
        mFinishNum.SetCurValue((int)achieveMgr.GetFinishAchieveCnt());
    }

    public override void OnAchieveAccepted(uint id)
    {
        AchievementManager achieveMgr = AchievementManager.Instance();

        mTotalNum.SetCurValue((int)achieveMgr.GetTotalAchieveCnt());
        mFinishNum.SetCurValue((int)achieveMgr.GetFinishAchieveCnt());

        // Counters are refreshed first, then the accepted achievement's row is repositioned.
        ResortAchieveUI(id);
    }
}
