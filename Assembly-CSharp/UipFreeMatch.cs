/*
 * Runs a map-selection page for three match types, each loaded as a career from QuickMatchManager,
 * whose child maps fill a scroll list. OnShow reopens the last played career or defaults to the
 * normal-speed career. A side-button click goes through UpdateSideButton to a Show*Map method and
 * then SetupPage, which rebuilds the list. A map click goes to CheckClickMap, and the challenge
 * button goes to DoChanllenge. SetupPage fills mCareerData and mChildIndices, which both of those
 * methods index into, so it must run before them. The page registers for QuickMatchManager notices
 * while shown, and OnUnlockAllLevel rebuilds the list and restores the selection.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class UipFreeMatch : UiPageIReadyGo, IUnlockAllLevel
{
    public UiBox mBg;
    
    public UiBox mCareeBg;
    
    public UiBox mCareeTitleBg;
    
    public UiBox mCareeTitle;
    
    public UiBox mModeBg;
    
    public UiBoxButton mBtnNormalSpeed;
    
    public UiBoxButton mBtnEliminate;
    
    public UiBoxButton mBtnSurvival;
    
    public UiMapScrollView mMapBoxList;
    
    public UiLabel mRemindTips;
    
    public UiBoxButton mBtnChanllenge;
    
    /// <summary>
    /// The career currently listed; OnUnlockAllLevel rebuilds the page from it.
    /// </summary>
    private CareerData mCareerData;
    
    /// <summary>
    /// Holds the loaded career's level (1 to 3), which decides the side button SetupPage disables.
    /// </summary>
    private int mSelectMatchType;
    
    /// <summary>
    /// After SetupPage this is a position in the map list, not a child index; mChildIndices turns
    /// it into one.
    /// </summary>
    private int mCurSelecetIndex;
    
    /// <summary>
    /// The list position held when the challenge button was last pressed, which OnUnlockAllLevel
    /// restores.
    /// </summary>
    private int mLastSelectIndex;
    
    private System.Collections.Generic.List<int> mChildIndices = new System.Collections.Generic.List<int>();
    
    [Serializable]
    private enum EQUICK_MATCH_TYPE
    {
        NormalSpeed = 1,
        Survival,
        Eliminate
    }
    
    public UipFreeMatch()
    {
    }
    
    public override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mCareeBg);
        AddControl(mCareeTitleBg);
        AddControl(mCareeTitle);
        AddControl(mModeBg);
        AddControl(mMapBoxList);
        AddControl(mBtnNormalSpeed);
        AddControl(mBtnEliminate);
        AddControl(mBtnSurvival);
        AddControl(mRemindTips);
        AddControl(mBtnChanllenge);
    }
    
    public override void OnShow()
    {
        // A previously played child reopens its own career; with none, the normal-speed button is
        // handled as if clicked, which loads career 1.
        CareerChildData childData = QuickMatchManager.Instance().GetLastCareerChildData();
        if (childData != null) 
        {
            SetupPage(QuickMatchManager.Instance().GetCareer(childData.mCareerLevel));
        }
        else
        {
            UpdateSideButton(mBtnNormalSpeed);
        }

        QuickMatchManager.Instance().RegisterNotify(this);
        // When a reminder is due, the unlock-all purchase is offered and Reminded is called right
        // after.
        if (QuickMatchManager.Instance().IsNeedRemind())
        {
            CareerManager.Instance().PurchaseUnlockAllMap();
            QuickMatchManager.Instance().Reminded();
        }
    }
    
    public override void SetupPage(CareerData careerData)
    {
        // A null career leaves the page as it was, including the current list and button states.
        if (careerData == null)
        {
            return;
        }

        mCareerData = careerData;
        // The saved child id is reused only when it belongs to this career; any other career
        // starts at its first child.
        if (QuickMatchManager.Instance().GetLastCareerChildData() != null)
        {
            if (QuickMatchManager.Instance().GetLastCareerChildData().mCareerLevel != careerData.mLevel)
            {
                mCurSelecetIndex = 0;
            }
            else
            {
                mCurSelecetIndex = QuickMatchManager.Instance().GetLastCareerChildData().mChildId;
            }
        }
        else
        {
            mCurSelecetIndex = 0;
        }

        var containList = new System.Collections.Generic.List<UiMapBoxData>();
        mChildIndices.Clear();
        // A child whose map id has no level data is skipped. From then on, list positions no
        // longer match mChildData indices, so mChildIndices records the child index of each
        // list position.
        for (var i = 0; i < mCareerData.mChildCount; i++)
        {
            var levelData = Singleton<LevelDataManager>.Instance().GetData(mCareerData.mChildData[i].mMapId);
            if (levelData != null)
            {
                var item = new UiMapBoxData();
                item.mLevelData = levelData;
                item.mIsLock = QuickMatchManager.Instance().GetCareerChildIsLock(mCareerData.mLevel, i);
                item.mBestTime = QuickMatchManager.Instance().GetBestTime(mCareerData.mLevel, i);
                item.mStarCount = QuickMatchManager.Instance().GetStarCount(mCareerData.mLevel, i);
                item.mMapName = mCareerData.mChildData[i].mMapName;
                containList.Add(item);
                mChildIndices.Add(i);
            }
        }

        // The last played child index is turned into its list position.
        mCurSelecetIndex = Math.Max(0, mChildIndices.IndexOf(mCurSelecetIndex));
        mMapBoxList.SetupList(containList.ToArray());
        // Selecting through CheckClickMap disables the chosen map button and sets the tip text, as
        // a user click would.
        var button = mMapBoxList.GetControlByIndex(mCurSelecetIndex);
        CheckClickMap(button);
        mBtnNormalSpeed.Enable(true);
        mBtnEliminate.Enable(true);
        mBtnSurvival.Enable(true);
        // The button of the loaded type is disabled so it cannot be clicked again; a level outside
        // 1 to 3 leaves all three enabled.
        mSelectMatchType = mCareerData.mLevel;
        switch (mSelectMatchType)
        {
            case 1:
                mBtnNormalSpeed.Enable(false);
                break;
            case 2:
                mBtnSurvival.Enable(false);
                break;
            case 3:
                mBtnEliminate.Enable(false);
                break;
        }

        Show();
    }
    
    public override void OnHide()
    {
        QuickMatchManager.Instance().UnRegisterNotify(this);
    }
    
    /// <summary>
    /// All side buttons are re-enabled and the clicked one disabled before loading; SetupPage then
    /// applies the same rule from the career level, and a null career leaves this button state in
    /// place.
    /// </summary>
    public override void UpdateSideButton(UiButton button)
    {
        mBtnNormalSpeed.Enable(true);
        mBtnEliminate.Enable(true);
        mBtnSurvival.Enable(true);
        button.Enable(false);
        if (RuntimeServices.EqualityOperator(button, mBtnNormalSpeed))
        {
            ShowNormalSpeedMap();
        }
        else if (RuntimeServices.EqualityOperator(button, mBtnEliminate))
        {
            ShowEliminateMap();
        }
        else if (RuntimeServices.EqualityOperator(button, mBtnSurvival))
        {
            ShowSurvivalMap();
        }
    }
    
    public override void OnButtonClick(UiButton button, int type)
    {
        // Any button that is neither the challenge button nor a side button is handed to
        // CheckClickMap, which ignores buttons not in the map list.
        if (RuntimeServices.EqualityOperator(button, mBtnChanllenge))
        {
            DoChanllenge();
        }
        else if (RuntimeServices.EqualityOperator(button, mBtnNormalSpeed) || RuntimeServices.EqualityOperator(button, mBtnEliminate) || RuntimeServices.EqualityOperator(button, mBtnSurvival))
        {
            UpdateSideButton(button);
        }
        else
        {
            CheckClickMap(button);
        }
    }
    
    private bool CheckClickMap(UiButton button)
    {
        // -1 means the button is not one of the map list's buttons.
        var index = mMapBoxList.GetIndexByButton(button);
        if (-1 == index)
        {
            return false;
        }

        // Re-enabling every map button and disabling the chosen one marks the current selection.
        mMapBoxList.ResetEnable(true);
        button.Enable(false);
        mCurSelecetIndex = index;
        var data = mCareerData.mChildData[mChildIndices[mCurSelecetIndex]];
        // With no child data the selection still changes but the tip text keeps its previous
        // value.
        if (data == null)
        {
            return true;
        }

        // The tip is message 1107 composed with the map description.
        mRemindTips.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1107), new string[] { data.mMapDesc }));
        return true;
    }
    
    private void DoChanllenge()
    {
        // Recorded before the checks, so OnUnlockAllLevel restores the position even when the map
        // is locked.
        mLastSelectIndex = mCurSelecetIndex;
        if (mCurSelecetIndex < 0 || mCurSelecetIndex > mChildIndices.Count - 1)
        {
            return;
        }

        var childData = mCareerData.mChildData[mChildIndices[mCurSelecetIndex]];
        var itemData = mMapBoxList.GetData(mCurSelecetIndex);
        if (childData == null || itemData == null)
        {
            return;
        }

        // A locked map opens the unlock-all purchase instead of starting a match.
        if (itemData.mIsLock)
        {
            CareerManager.Instance().PurchaseUnlockAllMap();
            return;
        }

        // The match type comes from the child data, not from mSelectMatchType.
        QuickMatchManager.Instance().QuickChanllenge(childData.mMatchType, childData, itemData.mLevelData);
        // Passes this page's type to the main-menu data's SetOpenPage.
        Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipFreeMatch));
    }
    
    private void DoBeforPage()
    {
    }
    
    private void DoNextPage()
    {
    }
    
    private void ShowNormalSpeedMap()
    {
        // SetupPage recomputes the index, so switching to the last played career still lands on
        // its last played map.
        mCurSelecetIndex = 0;
        mSelectMatchType = 1;
        var careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
        SetupPage(careerData);
    }
    
    private void ShowEliminateMap()
    {
        mCurSelecetIndex = 0;
        mSelectMatchType = 3;
        var careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
        SetupPage(careerData);
    }
    
    private void ShowSurvivalMap()
    {
        mCurSelecetIndex = 0;
        mSelectMatchType = 2;
        var careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
        SetupPage(careerData);
    }
    
    public override void OnUnlockAllLevel()
    {
        // Rebuilding refreshes the lock flags; the saved position is selected afterwards,
        // replacing the selection SetupPage made.
        SetupPage(mCareerData);
        mMapBoxList.SelectIndexButton(mLastSelectIndex);
        mCurSelecetIndex = mLastSelectIndex;
    }
    
    public override void Main()
    {
    }
}
