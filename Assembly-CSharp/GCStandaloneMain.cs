/*
 * Opens the standalone main menu. OnGameLoaded switches to standalone mode and plays menu music.
 * If the main-menu data names a page, it shows the top bar and that page, clears the request and
 * pops any pending achievement or task UI. Otherwise OnUpdate waits 0.1s, then runs first-load
 * work and shows the first main page.
 */
using System;
using UnityEngine;


[Serializable]
public class GCStandaloneMain : GameCtrl
{
    private bool mLoadFirst;
    private float mTimePass;
    private readonly float mTotalWait;

    public GCStandaloneMain()
    {
        mTotalWait = 0.1f;
        SetMode(EGameCtrlMode.NotPlaying);
    }

    public override void OnGameLoaded()
    {
        GameModeManager.Instance().ChangeMode(EGameMode.Standalone);
        BgMusicPlayerManager.Instance().Play(ESndBgMusic.MainMenu);

        GameCtrlManager.MainMenuData skData = GameCtrlManager.Instance().GetDataMainMenu();
        String openPage = skData.GetOpenPage();
        // A requested page is opened now. With no request, showing the first main page is deferred
        // to OnUpdate through mLoadFirst.
        if (!String.IsNullOrEmpty(openPage))
        {
            String showUiPageName = openPage;
            //manual set toptar  
            UipTopBar uipTopBar = UiManager.Instance().GetUiPage(typeof(UipTopBar)) as UipTopBar;
            // The top bar is shown for every requested page except the day sign-in page, matched
            // by its full type name.
            if (uipTopBar && (!uipTopBar.IsVisible()) && showUiPageName != typeof(UipDaySignIn).ToString())
            {
                uipTopBar.Show();
            }

            //manual set openPage
            UiPage openPageTmp = UiManager.Instance().GetUiPage(showUiPageName);
            // An unknown or unavailable page name is skipped here.
            if (openPageTmp)
            {
                openPageTmp.Show();
            }

            //clear it after use it.
            skData.ClearOpenPage();

            CheckAutoShowUI();
        }
        else
        {
            mLoadFirst = true;
        }

        PauseManager.Instance().Resume();
        GameCtrlManager.Instance().EndLoadScene();

		GameCtrlManager.Instance().SetCanBack(true);
    }

    public override void OnUpdate(float deltaTime)
    {
        if (mLoadFirst)
        {
            // The elapsed time must pass 0.1s. For example, with 0.05s frames, 0.05 and 0.10 both
            // return, and the page shows at 0.15.
            mTimePass += deltaTime;
            if (mTimePass <= mTotalWait)
            {
                return;
            }

            UiPage uiMainPage = UiManager.Instance().GetUiPage(typeof(UipFirstMain));
            // If the page is missing, mLoadFirst stays true, so the lookup and the error repeat
            // every frame.
            if (!uiMainPage)
            {
                Debug.LogError("can't find main menu page.");
            }
            else
            {
                FirstManager.Instance().FirstLoadToDo();
                uiMainPage.Show();
                mLoadFirst = false;
            }
        }
    }

    public override void OnGameDestroy()
    {
    }


    public override void OnLateUpdate(float deltaTime)
    {
    }

    public virtual void CheckAutoShowUI()
    {
        // At most one popup opens: a pending achievement UI takes precedence over a task UI.
        if (AchievementManager.Instance().CheckIFPopAchivUI())
        {
            AchievementManager.Instance().PopAchivUI();
        }
        else if (TaskManager.Instance().CheckIFPopTaskUI())
        {
            TaskManager.Instance().PopTaskUI();
        }
    }

    public override void Main()
    {
    }
}
