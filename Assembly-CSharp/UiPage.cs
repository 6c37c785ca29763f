using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UiPageResolution
{
	public UiPageAlign_Horizontal	_AlignHorizontal;
	public UiPageAlign_Vertical		_AlignVertical;
	public UiPageSize_Horizontal	_SizeHorizontal;
	public UiPageSize_Vertical		_SizeVertical;

	public UiPageResolution()
	{
		_AlignHorizontal = UiPageAlign_Horizontal.Left;
		_AlignVertical = UiPageAlign_Vertical.Top;
		_SizeHorizontal = UiPageSize_Horizontal.None;
		_SizeVertical = UiPageSize_Vertical.None;
	}

	public UiPageResolution( UiPageResolution other ) 
	{
		_AlignHorizontal = other._AlignHorizontal;
		_AlignVertical = other._AlignVertical;
		_SizeHorizontal = other._SizeHorizontal;
		_SizeVertical = other._SizeVertical;
	}
}

[System.Serializable]
public class UiPageProperty
{
	public float				_Alpha;
	public UiScale				_Scale;
	public bool					_ScaleWithResolution;
	public bool					_AutoClose;
	public bool					_IsAlwaysOnTop;
	public bool					_MainPage;
	public UiPageResolution		_ResolutionSetting;
	
	public UiPageProperty()
	{
		_Alpha				= 1.0f;
		// The default scale is zero on both axes, not one.
		_Scale				= new UiScale( 0f, 0f );
		_ScaleWithResolution = false;
		_AutoClose = false;
		_IsAlwaysOnTop = false;
		_MainPage = false;
		_ResolutionSetting = new UiPageResolution();			
	}
	
	public UiPageProperty( UiPageProperty other )
	{
		_Alpha				= other._Alpha;
		// A new UiScale is built from the other's scale rather than sharing the reference, so
		// later edits to this copy's scale do not reach the source.
		_Scale				= new UiScale( other._Scale );
		_ScaleWithResolution = other._ScaleWithResolution;
		_AutoClose = other._AutoClose;
		_IsAlwaysOnTop = other._IsAlwaysOnTop;
		_MainPage = other._MainPage;
		// The resolution setting is rebuilt the same way, so the two properties never share one
		// UiPageResolution instance.
		_ResolutionSetting = new UiPageResolution(other._ResolutionSetting);
	}	
}

[System.Serializable]
public class UiBackgroundSetting
{
	/// <summary>
	/// 배경 프리팹
	/// </summary>
	public UiBackgroundPrefab	_BackgroundPrefab;
	
	/// <summary>
	/// 배경화면으로 쓰일 텍스쳐
	/// </summary>
	public Texture2D			_BackgroundTexture;
	public TexDrawType			_BackgroundDrawType;
	/// <summary>
	/// The constructor leaves this field unset.
	/// </summary>
	public NineSlicing			_NineSlicing;
	
	public UiBackgroundSetting()
	{
		_BackgroundPrefab	= null;
		_BackgroundTexture	= null;
		_BackgroundDrawType	= TexDrawType.Normal;
	}
}

/// <summary>
/// The base of every page (Uip*): a MonoBehaviour that UiManager creates, shows in z-order and
/// draws from its OnGUI. A page binds its public controls in CreateChild through AddControl and
/// answers their messages (IUiMsg) and the managers' notices through the virtual hooks below.
/// Its settings classes (UiPageProperty, UiBackgroundSetting) are above.
/// </summary>
[System.Serializable]
public class UiPage : MonoBehaviour, IUiMsg
{
	public int					_PosX;
	public int					_PosY;
	public int					_Width = UiManager.DESIGN_WIDTH;
	public int					_Height = UiManager.DESIGN_HEIGHT;
	/// <summary>
	/// A number the page's prefab gives it for its own use.
	/// </summary>
	public int					mPageTag;
	public UiPageProperty		_Property = new UiPageProperty();
	public UiBackgroundSetting	_BackgroundSetting = new UiBackgroundSetting();

	private List<UiControl>		mControlList = new List<UiControl>();
	private UiPosTransform		mPosTransform = new UiPosTransform();
	private bool				mIsVisible;
	private bool				mIsModal;
	private int					mZOrder;
	private bool				mStarted;

	/// <summary>
	/// Binds the page's controls (CreateChild) and sets it up (Init), once: UiManager calls it as
	/// soon as it has made the page.
	/// </summary>
	public virtual void Startup()
	{
		if (mStarted)
			return;
		mStarted = true;
		CreateChild();
		Init();
	}

	/// <summary>
	/// The engine's start of the page (and UipCountDown's call): the page's setup, if not done.
	/// </summary>
	public virtual void Start()
	{
		Startup();
	}

	/// <summary>
	/// The page becomes the control's parent and message target before the control starts up.
	/// </summary>
	public virtual void AddControl(UiControl ctrl)
	{
		ctrl.SetParent(this);
		ctrl.Startup(this);
		mControlList.Add(ctrl);
	}

	public virtual void AddControl(UiControl[] ctrlList)
	{
		for (int i = 0; i < ctrlList.Length; i++)
			AddControl(ctrlList[i]);
	}

	/// <summary>
	/// The first of the page's own controls (not their children) with that name, or null.
	/// </summary>
	public virtual UiControl GetControl(string name)
	{
		for (int i = 0; i < mControlList.Count; i++)
		{
			if (mControlList[i].GetName() == name)
				return mControlList[i];
		}
		return null;
	}

	public virtual void Show()
	{
		if (mIsVisible)
			return;
		mIsVisible = true;
		Singleton<UiManager>.Instance().OnPageShow(this);
		OnShow();
	}

	public virtual void Hide()
	{
		if (!mIsVisible)
			return;
		mIsVisible = false;
		mIsModal = false;
		Singleton<UiManager>.Instance().OnPageHide(this);
		OnHide();
	}

	/// <summary>
	/// Shows the page above the others; until it closes, only it takes the mouse.
	/// </summary>
	public virtual void ShowModal()
	{
		mIsModal = true;
		if (mIsVisible)
			Singleton<UiManager>.Instance().OnPageShow(this);
		else
			Show();
	}

	public virtual void CloseModal()
	{
		Hide();
	}

	public virtual void SetVisible(bool show)
	{
		if (show)
			Show();
		else
			Hide();
	}

	public virtual bool IsVisible()
	{
		return mIsVisible;
	}

	public virtual bool IsModal()
	{
		return mIsModal;
	}

	public virtual void SetAlpha(float alpha)
	{
		_Property._Alpha = alpha;
	}

	public virtual float GetAlpha()
	{
		return _Property._Alpha;
	}

	/// <summary>
	/// Pages of a higher z-order are drawn above and take the mouse first; among equal ones, the
	/// last shown is on top.
	/// </summary>
	public virtual int GetZOrder()
	{
		return mZOrder;
	}

	public virtual void SetZOrder(int zOrder)
	{
		mZOrder = zOrder;
	}

	public virtual void SetPageTag(int tag)
	{
		mPageTag = tag;
	}

	public virtual UiPosTransform GetPosTransform()
	{
		return mPosTransform;
	}

	public virtual int GetX()
	{
		return _PosX;
	}

	public virtual int GetY()
	{
		return _PosY;
	}

	public virtual int GetWidth()
	{
		return _Width;
	}

	public virtual int GetHeight()
	{
		return _Height;
	}

	public virtual Rect GetRect()
	{
		return new Rect(GetX(), GetY(), GetWidth(), GetHeight());
	}

	/// <summary>
	/// Scales the page (and the mouse tests of its controls) around its centre.
	/// </summary>
	public virtual void SetScale(Vector2 scale)
	{
		mPosTransform.SetScale(scale, new Vector2(GetX() + GetWidth() / 2f, GetY() + GetHeight() / 2f));
	}

	/// <summary>
	/// The topmost visible control under the point (1200 x 720 layout), later controls first.
	/// </summary>
	public virtual UiControl GetPointTopCtrl(Vector2 point)
	{
		for (int i = mControlList.Count - 1; i >= 0; i--)
		{
			UiControl ctrl = mControlList[i].GetPointTopCtrl(point);
			if (ctrl != null)
				return ctrl;
		}
		return null;
	}

	/// <summary>
	/// Run by UiManager.Update while the page is visible.
	/// </summary>
	public virtual void DoUpdate(float deltaTime)
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].DoUpdate(deltaTime);
		Tick(deltaTime);
	}

	/// <summary>
	/// Run by UiManager.OnGUI while the page is visible: the page's scale and alpha, then its
	/// background and controls in a group at the page's rect.
	/// </summary>
	public virtual void Render(UiRenderState renderState)
	{
		Matrix4x4 oldMatrix = GUI.matrix;
		Color oldColor = GUI.color;
		Vector2 scale = mPosTransform.GetScale();
		if (scale != Vector2.one)
			UiRender.ScaleAroundPivot(scale, mPosTransform.GetPivot());
		Color color = GUI.color;
		color.a = GetAlpha();
		GUI.color = color;

		GUI.BeginGroup(GetRect());
		DrawBackground();
		DrawPage(renderState);
		GUI.EndGroup();

		GUI.color = oldColor;
		GUI.matrix = oldMatrix;
	}

	protected virtual void DrawBackground()
	{
		Rect rect = new Rect(0, 0, GetWidth(), GetHeight());
		if (_BackgroundSetting._BackgroundPrefab)
			_BackgroundSetting._BackgroundPrefab.Draw(rect);
		else if (_BackgroundSetting._BackgroundTexture)
			GUI.DrawTexture(rect, _BackgroundSetting._BackgroundTexture);
	}

	protected virtual void DrawPage(UiRenderState renderState)
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].Render(renderState);
	}

	public virtual void OnProcessPause()
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].OnProcessPause();
	}

	public virtual void OnProcessResume()
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].OnProcessResume();
	}

	void OnDestroy()
	{
		// A page that goes with its scene is hidden first, so that it lets go of what it holds.
		if (mIsVisible)
			Hide();
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].OnBeforeDestroy();
		OnPageDestroy();
	}

	#region The page's own hooks
	public virtual void CreateChild()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void OnShow()
	{
	}

	public virtual void OnHide()
	{
	}

	protected virtual void Tick(float deltaTime)
	{
	}

	protected virtual void OnPageDestroy()
	{
	}

	/// <summary>
	/// An animation of UiPageAnimationManager on this page has ended.
	/// </summary>
	public virtual void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
	}

	/// <summary>
	/// UiManager's page history has grown or shrunk.
	/// </summary>
	public virtual void OnPageHistoryPush()
	{
	}

	public virtual void OnPageHistoryPop()
	{
	}

	public virtual void Main()
	{
	}
	#endregion

	#region The controls' messages (IUiMsg)
	/// <summary>
	/// type is UiButton.ON_UI_BUTTON for a click.
	/// </summary>
	public virtual void OnButtonClick(UiButton button, int type)
	{
	}

	public virtual void OnButtonUp(UiButton button, int type)
	{
	}

	public virtual void OnCheckBoxChanged(UiCheckBox checkbox)
	{
	}

	public virtual void OnTouchCtrlDown(UiControl ctrl)
	{
	}

	public virtual void OnTouchCtrlUp(UiControl ctrl)
	{
	}

	public virtual bool OnControlShowTips(UiControl ctrl, UiTipsInfo tipsInfo)
	{
		return true;
	}
	#endregion

	#region Notices from the managers and game controls (wallet, tasks, ranks, raid, race)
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

	public virtual void UpdateRanker(G2C_TopList list)
	{
	}

	public virtual void UpdateRanker(G2C_WinnerList list)
	{
	}

	public virtual void UpdateRankerText(G2C_GetRankInfo info)
	{
	}

	public virtual void UpdateWinnerList(G2C_WinnerList list)
	{
	}

	public virtual void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode)
	{
	}

	public virtual void RegisterRacePlayer(Player player)
	{
	}

	public virtual void UnregisterRacePlayer(Player player)
	{
	}
	#endregion
}
