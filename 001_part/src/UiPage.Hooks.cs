using UnityEngine;

/// <summary>
/// The notices that the managers and the game controls send to pages (wallet, tasks, ranks, the
/// race): each page overrides those it answers.
/// </summary>
public partial class UiPage
{
	public virtual void AdditionGoldNumber(int addition)
	{
	}

	public virtual void BeginCountDown()
	{
	}

	public virtual void ClearUi()
	{
	}

	public virtual void EndCountDown()
	{
	}

	public virtual void GetIMSI(string str)
	{
	}

	public virtual void OnAchieveAccepted(uint id)
	{
	}

	public virtual void OnAchieveFinished(uint id)
	{
	}

	public virtual void OnChangeGem(int curValue)
	{
	}

	public virtual void OnChangeProperty(int propType, int count)
	{
	}

	public virtual void OnChangeWallet(int curValue)
	{
	}

	public virtual void OnCountDownFinished()
	{
	}

	public virtual void OnExchangeGoldFail()
	{
	}

	public virtual void OnExchangeGoldSuccess(int curValue)
	{
	}

	public virtual void OnPurchaseDoubleReward(bool isFinished)
	{
	}

	public virtual void OnShareSuccess()
	{
	}

	public virtual void OnTaskAccepted(uint id)
	{
	}

	public virtual void OnTaskFinished(uint id)
	{
	}

	public virtual void OnTaskOverDue()
	{
	}

	public virtual void OnTutorialAction(int step)
	{
	}

	public virtual void PlayN2oBarAnim(float time)
	{
	}

	public virtual void ReFlashCarName()
	{
	}

	public virtual void ReFlashCountDown(float time)
	{
	}

	public virtual void ReFlashMap()
	{
	}

	public virtual void SetGetMoney(int getMoney)
	{
	}

	public virtual void SetGoldCoinNumber(int goldCnt)
	{
	}

	public virtual void SetN2oBarCurValue(int curValue)
	{
	}

	public virtual void SetN2oBarMaxValue(int maxValue)
	{
	}

	public virtual void SetPickMoney(int pickMoney)
	{
	}

	public virtual void SetPickupProp(int propId)
	{
	}

	public virtual void SetPropIcon(int index, string path)
	{
	}

	public virtual void SetRaceLength(float raceLength)
	{
	}

	public virtual void SetSmallMapTexture(RenderTexture renderTexture)
	{
	}

	public virtual void ShowAcceleratePanel(bool show)
	{
	}

	public virtual void ShowContinueButton()
	{
	}

	public virtual void ShowItemBox(bool show)
	{
	}

	public virtual void ShowLap(bool show)
	{
	}

	public virtual void ShowMatchTime(bool show)
	{
	}

	public virtual void ShowN2OBar(bool show)
	{
	}

	public virtual void ShowPause(bool show)
	{
	}

	public virtual void ShowQuickResult(bool isWin, bool newRecord, float time, int rank, int getMoney, int pickMoney, float bestTime)
	{
	}

	public virtual void ShowQuickResult(bool isWin, bool newRecord, float time, int rank, int starCount, int getMoney, int pickMoney, float bestTime)
	{
	}

	public virtual void ShowRacingProgress(bool show)
	{
	}

	public virtual void ShowRank(bool show)
	{
	}

	public virtual void ShowRankResult(uint bestScore, uint curScore, uint getMoney, float time, uint rank)
	{
	}

	public virtual void ShowResult(bool isWin)
	{
	}

	public virtual void ShowResult(bool isWin, bool newRecord, float time, int rank, int getMoney, float bestTime)
	{
	}

	public virtual void ShowResult(bool isWin, bool newRecord, float time, int rank, int getMoney, int pickMoney, float bestTime)
	{
	}

	public virtual void ShowResult(bool isWin, bool newRecord, float time, int rank, int starCount, int getMoney, int pickMoney, float bestTime)
	{
	}

	public virtual void ShowSmallMap(bool show)
	{
	}

	public virtual void ShowTutorialResult(float time, int rank, int getMoney, float bestTime)
	{
	}

	public virtual void UpdateLap(int curLap)
	{
	}

	public virtual void UpdateRank(int rank)
	{
	}

	public virtual void UpdateRank(int rank, int totalNum)
	{
	}

	public virtual void UpdateRankScore(int result)
	{
	}

	public virtual void UpdateTotalLap(int totalLap)
	{
	}
}
