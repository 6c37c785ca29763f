/*
 * Runs a car shop page that pages through the craft records, shows each car's price, model, class
 * and three stats, and lets the player buy, select or upgrade the shown car. OnShow loads the
 * record list and the selected car id, registers with the garage and wallet managers, and calls
 * UpdateIndex, which finds the index and reaches ShowCarView through CheckIndexForUI. ShowCarView
 * writes labels and either sets bar and score values at once or stores targets that Tick animates
 * frame by frame. When funds fall short, the car id or upgrade request is kept, then replayed by
 * OnExchangeGoldSuccess or dropped by OnExchangeGoldFail and OnHide. During the first-play
 * tutorial, steps 14 to 17 put masks over the buy and select controls.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UipCarShop : UiPageIReadyGo,	
									IWallet,
						            IOwnCar,
						            IUpgradeCar,
                                    ITutorial
{
	public const int MAX_LIMIT_ZUI_GAO_SU_DU 	= 350;
	public const float MAX_LIMIT_BAI_GONG_LI_JIA_SU			= 10f;
	public const int MAX_LIMIT_DAN_QI 				= 120;
	public const float MAX_LIMIT_CAO_KONG 			= 3f;
	public		UiBox			mBackground;
	
	public		UiBox			mDecoration1;
	public		UiBox			mDecoration2;
	public		UiBox			mCarNameBg;
	public		UiBox			mPriceBg;
	public		UiBox			mPropertyBg;
	public		UiBox			mDescBg;
	/// <summary>
	/// ShowCarView indexes this array at 0, 1 and 2, one entry for each upgrade attribute, so it
	/// needs at least three elements.
	/// </summary>
	public		UiBox[]			mArrow;
	/// <summary>
	/// Element 0 is used for money unit 1 and for any unknown unit, and element 1 for unit 2, so
	/// two elements are needed once a unit-2 car is shown.
	/// </summary>
	public		Texture2D[]		mMoneyUnit;
	public		UiViewportBox	mCarView;
	public		UiButton 		mLeftBtn;
	public		UiButton 		mRightBtn;
	public		UiSelectAnimButton mLAnimBtn;
	public		UiSelectAnimButton mRAnimBtn;	
	public		UiBoxButton 	mBuyBtn;
	public		UiBoxButton 	mSelectBtn;
	public		UiLabel 		mMaxSpeedPrice;
	public		UiLabel 		mTurboPrice;
	public		UiLabel 		mAccPrice;
	public		UiBoxButton 	mMaxSpeedUpgradeBtn;
	public		UiBoxButton 	mTurboUpgradeBtn;
	public		UiBoxButton 	mAccUpgradeBtn;	
	public		UiBox			mLock;
	public		UiNumber		mCarPrice;
	public		UiBox			mCarLogoBg;
	public		UiBox			mCarLogo;
	public		UiBox			mCarClass;
	public		UiNumber		mScore;
	public		UiLabel			mCarName;			//车数据显示
	public		UiLabel			mCarDesc;			//车数据显示
	public		UiLabel			mBaigongli;			//车数据显示
	public		UiLabel			mDanqi;				//车数据显示
	public		UiLabel			mZuigaosudu;		//车数据显示
	public		UiLabel			mNxBaigongli;		//车数据显示
	public		UiLabel			mNxDanqi;			//车数据显示
	public		UiLabel			mNxZuigaosudu;		//车数据显示
	public		UiProcessBar	mCurrBaigongliBar;
	public		UiProcessBar	mCurrDanqiBar;
	public		UiProcessBar	mCurrZuigaosuduBar;
	public		UiProcessBar	mNextBaigongliBar;
	public		UiProcessBar	mNextDanqiBar;
	public		UiProcessBar	mNextZuigaosuduBar;
	/// <summary>
	/// Indexed by mCarClass - 1, so class 1 uses element 0; a class of 0 or less leaves the
	/// previous texture in place.
	/// </summary>
	public 		Texture2D[]		mClassTexture;	
	public 		Texture2D		mUpgradeDisableTexture;	
	public 		Texture2D		mUpgradeMaxTexture;
	
	public		UiRenderBox 	mRenderT;

	/// <summary>
	/// Position of the shown car in mCraftDataList, while mSelectCarId holds its id; UpdateIndex
	/// converts the id into this index.
	/// </summary>
	private int						mSelectIndex;	
	private int 					mSelectCarId;					//当前选择的车id
	private CraftData[] 			mCraftDataList;					//只读取车的模型列表
	/// <summary>
	/// Advanced at twice real time and reset once it reaches 6, so the arrow blink in Tick repeats
	/// every three seconds.
	/// </summary>
	private float 					mFlashTime;
	/// <summary>
	/// Units a bar gains per Tick while it moves toward its target in mBarDest.
	/// </summary>
	private int 					mBarStep = 4;					//车升级时动画进度条刷新值
	
	/// <summary>
	/// mOrigScore and mDestScore are the ends of the score animation; Tick lerps between them using
	/// mScoreFlashTime.
	/// </summary>
	private int 					mOrigScore;						//旧的总分数
	private int 					mDestScore;						//新的总分数
	private float 					mScoreFlashTime;				//分数刷新间隔
	
	private bool 					mMotionAble = true;				//设置是否是过场变换车的值
	private bool 					IsFromZero = true;				//是否显示动画
	private int 					mMotionRange = 20; 				//切换过场动画总次数
	private float 					mMotionSpeed = 0.5f;			//过场动画刷新间隔
	
	/// <summary>
	/// Zero means no car purchase is waiting; a nonzero id is bought again after a successful
	/// currency exchange.
	/// </summary>
	private int						mWannaBuyCarId = 0;				//想要购买的车ID
	/// <summary>
	/// Null means no upgrade is waiting; otherwise it holds the request RequestUpgradeCarAttrLevel
	/// could not pay for.
	/// </summary>
	private CarUpgradeInfo			mCarUpgradeInfo;				//购买属性值的信息
	/// <summary>
	/// Target value for each bar still animating; Tick moves every bar toward its entry, and
	/// CheckIndexForUI clears them all when the shown car changes.
	/// </summary>
	private Dictionary<UiProcessBar, uint> mBarDest = new Dictionary<UiProcessBar, uint>();			//进度条
	/// <summary>
	/// Bars that reached their target are collected here and removed after the loop, because
	/// removing keys from mBarDest while enumerating it would throw.
	/// </summary>
	private List<UiProcessBar> mClearBar = new List<UiProcessBar>();					//结束过程条
	public 		Texture2D		mNextBarTexture;
	public 		Texture2D		mMaxBarTexture;
	/// <summary>
	/// Added only to the current-level bar targets, not the next-level ones.
	/// </summary>
	private int 					mBarGap = 2;
	private UipTutorial				mTalkTutorial;
	
	[System.Serializable]
	private class CarUpgradeInfo
	{
		public int carId;
		public int attrId;
	}

	//显示UIBox
    public override void CreateChild()
    {
		AddControl(mBackground);
		AddControl(mCarView);
		AddControl(mDecoration1);
		AddControl(mDecoration2);
		AddControl(mCarNameBg);
		AddControl(mPriceBg);
		AddControl(mPropertyBg);
		AddControl(mDescBg);
		AddControl(mArrow);
		AddControl(mLAnimBtn);
		AddControl(mRAnimBtn);
		AddControl(mLeftBtn);
		AddControl(mRightBtn);
		AddControl(mCarPrice);
		AddControl(mBuyBtn);
		AddControl(mSelectBtn);
		AddControl(mMaxSpeedUpgradeBtn);
		AddControl(mTurboUpgradeBtn);
		AddControl(mAccUpgradeBtn);
		AddControl(mMaxSpeedPrice);
		AddControl(mTurboPrice);
		AddControl(mAccPrice);
		AddControl(mLock);
		AddControl(mCarLogoBg);
		AddControl(mCarLogo);
		AddControl(mCarClass);
		AddControl(mScore);
		AddControl(mCarName);
		AddControl(mCarDesc);
		AddControl(mBaigongli);
		AddControl(mDanqi);
		AddControl(mZuigaosudu);
		AddControl(mNxBaigongli);
		AddControl(mNxDanqi);
		AddControl(mNxZuigaosudu);
		AddControl(mNextBaigongliBar);
		AddControl(mCurrBaigongliBar);
		AddControl(mNextDanqiBar);
		AddControl(mCurrDanqiBar);
		AddControl(mNextZuigaosuduBar);
		AddControl(mCurrZuigaosuduBar);
    }

	//UI在父方法初始化完之后调用Init方法
    public override void Init()
    {		
		// Registration with the tutorial mask depends on the same first-play flag that OnHide
		// checks before unregistering.
		mSelectIndex	=	0;
		mSelectCarId	=	0;
		//如果第一次进游戏并且tutorial没走完，那么显示tutorial
		if(PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().RegisterNotify(this);
    }

	//刷新Logo
    public override void ReFlashLogo()
    {
		if(PlayerInfoManager.Instance().IsHighCarBag())
		{
		}
	}

	//页面打开时调用
    public override void OnShow()
    {	
		// The list is loaded again on each show; both early exits below happen before any notify
		// registration and before anything is drawn.
		mCraftDataList = Singleton<CraftDataManager>.Instance().GetAllData();
		if(mCraftDataList == null)
		{
			Debug.LogError("Missing CarData");
			return;
		}
		
		mSelectCarId = GarageManager.Instance().GetSelectedCarId();
		if(mSelectCarId == 0)
		{
			Debug.LogError("Missing SelectedCar");
			return;
		}
		
		// These three registrations are undone in OnHide.
		GarageManager.Instance().RegisterUpCarNotify(this);
		GarageManager.Instance().RegisterNotify(this);		
		WalletManager.Instance().RegisterNotify(this);
		
		// UpdateIndex must run first so that mSelectIndex matches the garage's selected car id.
		UpdateIndex();
		ShowCarView(mSelectIndex, true, true);
		
		ReFlashLogo();
    }

	//隐藏时调用
	public override void OnHide()
	{
		//如果第一次进游戏，话说完应该也就走完tutorial了，也不显示tutorial了
		if(PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().UnRegisterNotify(this);
		
		GarageManager.Instance().UnRegisterUpCarNotify(this);
		GarageManager.Instance().UnRegisterNotify(this);
		WalletManager.Instance().UnRegisterNotify(this);
		// Clearing the pending purchase and upgrade keeps a later exchange result from buying
		// anything after the page has closed.
		mCarView.Release();
		mWannaBuyCarId	=	0;
		mCarUpgradeInfo	=	null;
	}

	//页面Update
	protected override void Tick(float deltaTime)
	{
		// Arrow alpha follows the integer part of mFlashTime: 0 to 1 gives hidden, 1 to 2 visible,
		// and so on, so with deltaTime adding 0.5 real seconds mFlashTime hits 1.0 and the arrows
		// appear.
		mFlashTime += deltaTime * 2;
		int	teststep = ((int)mFlashTime) % 2;
		if(teststep == 1)
		{
			mLeftBtn.SetAlpha(1);
			mRightBtn.SetAlpha(1);
		}
		else
		{
			mLeftBtn.SetAlpha(0);
			mRightBtn.SetAlpha(0);
		}
		
		// Reset at 6, so one period holds three hidden and three visible half-second phases.
		if(!(mFlashTime < 6))
			mFlashTime = 0;
		
		UiProcessBar leftBar = null;
		foreach(UiProcessBar bar in mBarDest.Keys)
		{
			leftBar = (UiProcessBar)bar;
			// A bar steps up by mBarStep until one more step would reach or pass its target, then
			// jumps to the target: with target 30 and step 4 it goes 0, 4, ..., 28, and since 30 >
			// 32 is false it is set to 30 and queued for removal.
			if((mBarDest[leftBar]) > (leftBar.GetCurValue() + mBarStep))
			{
				leftBar.SetCurValue(leftBar.GetCurValue() + (uint)mBarStep);
				continue;
			}
			else
			{
				// A target below the current value is applied at once without stepping; a target
				// of 0, or one already equal to the value, is neither applied nor removed, so its
				// entry stays until ClearMotionBar runs.
				if(mBarDest[leftBar] != leftBar.GetCurValue() )
				{
					if(mBarDest[leftBar] > 0)
					{
						leftBar.SetCurValue(mBarDest[leftBar]);
						mClearBar.Add(leftBar);
						continue;
					}
				}
			}
		}  
		
		// Mathf.Lerp clamps t to 1 and mScoreFlashTime grows by 3 per second, so the score reaches
		// its target in about a third of a second; for example, from 0 to 900, 0.1 s gives t = 0.3
		// and shows 270.
		if(mDestScore != mScore.GetCurValue())
		{
			mScoreFlashTime += deltaTime * 3;
			mScore.SetCurValue((int)Mathf.Lerp((float)mOrigScore, (float)mDestScore, mScoreFlashTime));
		}
		else
			mScoreFlashTime	=	0;
		
		// Removal happens here, after the foreach over mBarDest has finished.
		int clearBarCount = mClearBar.Count;
		if(clearBarCount>0)
		{
			for(int i = 0; i < clearBarCount; i++)
			{
				UiProcessBar bar = mClearBar[i];
				if (bar != null)
                    mBarDest.Remove(bar);
			}
			mClearBar.Clear();
		}
	}

	//tutorial的回调
    public override void OnTutorialAction(int step)
    {
	    if(PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			string tempStr = string.Empty;
			// Each talk step hands the next step number to SetupPage: step 14 leads to 15 and 16
			// leads to 17. Steps 15 and 17 show the mask over the buy and select controls, whose
			// handlers continue to 16 and 18.
			if(14 == step)
			{
				mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
				tempStr = GameMessageManager.Instance().GetString(1177);
				mTalkTutorial.SetupPage(tempStr, 15);
			}
			else if(15 == step)
			{
				//显示遮罩
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("BuyCar"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("BuyCar"));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
			}else if(16 == step)
			{
				// The performance of one fixed car id is formatted into the step 16 message.
				int maxCarSpeed	= GarageManager.Instance().GetCarCurrPerformance(12001);
				mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
				tempStr = StringEx.ComposeString(GameMessageManager.Instance().GetString(1178),maxCarSpeed.ToString());
				mTalkTutorial.SetupPage(tempStr, 17);	
			}
			else if(17 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("SelectCar"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("SelectCar"));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();			
			}			
		}
    }

    //显示车
    public override void ShowCar(int carId)
    {
		// Stores the id and redraws with bars and score animated from zero.
		mSelectCarId = carId;
        UpdateIndex();
        ShowCarView(mSelectIndex, true, true);
    }
	
	/// <summary>
	/// With playMotion, the start and end values are recorded for Tick to lerp between, and the
	/// start is either 0, with the display also set to 0, or the value currently shown; without it
	/// the display jumps and both ends equal destVal so Tick does nothing.
	/// </summary>
	private void SetScoreValue(UiNumber scoreUI, int destVal, bool playMotion, bool motionFromZero)
	{
		if(scoreUI != null)
		{
			if(playMotion)
			{
				if(motionFromZero)
				{
					scoreUI.SetCurValue(0);
					mOrigScore = 0;
				}
				else
					mOrigScore = scoreUI.GetCurValue();
				
				mDestScore = destVal;
			}
			else
			{
				scoreUI.SetCurValue(destVal);
				mOrigScore = destVal;
				mDestScore = destVal;
			}
		}
	}
	
	/// <summary>
	/// With playMotion the target goes into mBarDest for Tick to reach step by step, optionally
	/// from 0; without it the bar is set at once. A negative destVal wraps to a large number in the
	/// uint cast, so callers pass non-negative values.
	/// </summary>
	private void SetProcessBarValue(UiProcessBar bar, int destVal, bool playMotion, bool motionFromZero)
	{
		if(bar != null)
		{	//是否过场动画
			if(playMotion)
			{
				//是否要切换车
				if(motionFromZero)
					bar.SetCurValue(0u);
				//动画后的值为目标值
				mBarDest[bar] = (uint)destVal;
			}
			else
			{
				bar.SetCurValue((uint)destVal);
			}
		}
	}
	//清理动画进度条
	private void ClearMotionBar()
	{
		if(mBarDest != null)
			mBarDest.Clear();
	}
	//销毁触发
	protected override void OnPageDestroy()
	{
		mCarView.Destroy();
	}
	//显示车数据
	private void ShowCarView(int index, bool playMotion, bool motionFromZero)
	{
		// index is not range-checked here; callers keep it inside mCraftDataList.
		if(mCraftDataList == null)
			return;
		
		mSelectIndex = index;
		
		CraftData data = mCraftDataList[mSelectIndex];
		if(data != null)
		{
			int carid = data.GetID();
			//价格显示
			int unit = data.GetMoneyUnit();
			if(unit == 1)
				mPriceBg.SetTexture(mMoneyUnit[0]);
			else if(unit == 2)
				mPriceBg.SetTexture(mMoneyUnit[1]);
			else
				mPriceBg.SetTexture(mMoneyUnit[0]);
			mCarLogo.SetTexture(data.GetLogo());				//logo图片
			mCarPrice.SetCurValue(data.mCarPrice);				//价格
			mCarName.SetText(data.mDisplayName);				//名
			mCarDesc.SetText(data.GetCarDesc());				//小字
			mCarView.ShowCraft(carid);							//展示模型
			if(data.mCarClass > 0 && mClassTexture.Length > 0)
				mCarClass.SetTexture(mClassTexture[data.mCarClass - 1]); 	//class
			
			int maxCarLevel = CarDataManager.Instance().GetCarMaxLevel(carid); //最大级别
			
			//是否拥有车
			bool isBuyThisCar = GarageManager.Instance().IsBuyCar(carid);
			if(isBuyThisCar)
			{
				//设置字的颜色
				mBaigongli.SetTextColor(Color.white);
				mDanqi.SetTextColor(Color.white);
				mZuigaosudu.SetTextColor(Color.white);
				mNxBaigongli.SetTextColor(Color.green);
				mNxDanqi.SetTextColor(Color.green);
				mNxZuigaosudu.SetTextColor(Color.green);
				mNextBaigongliBar.GetFillBox().SetTexture(mNextBarTexture);
				mNextDanqiBar.GetFillBox().SetTexture(mNextBarTexture);
				mNextZuigaosuduBar.GetFillBox().SetTexture(mNextBarTexture);
				mLock.Hide();
				mBuyBtn.Hide();
				mSelectBtn.Show();
				//刷新显示属性
				int	maxspeed = GarageManager.Instance().GetAttrLevel(carid,1);
				// An upgrade stays available while the current level is below the car's max level:
				// with max 10, level 9 is enabled and level 10 shows the max texture, hides the
				// arrow and clears the price.
				if(maxCarLevel > maxspeed)
				{
					mMaxSpeedUpgradeBtn.Enable(true);
					mMaxSpeedUpgradeBtn.mBox.SetAlpha(1);
					mArrow[0].Show();
					CarAttributeLvInfo	maxSpeedLvInfo	=	CarAttributeManager.Instance().GetCarAttributeLvInfo(carid,maxspeed);
					mMaxSpeedPrice.SetText(maxSpeedLvInfo.mMaxSpeedSpend.ToString());
				}
				else
				{	//达到最大
					mMaxSpeedUpgradeBtn.SetTextureDisable(mUpgradeMaxTexture);
					mMaxSpeedUpgradeBtn.Enable(false);
					mMaxSpeedUpgradeBtn.mBox.SetAlpha(0.4f);
					mArrow[0].Hide();
					mMaxSpeedPrice.SetText(string.Empty);
				}
				
				int	upengine = GarageManager.Instance().GetAttrLevel(carid,2);
				if(maxCarLevel > upengine)
				{
					mTurboUpgradeBtn.Enable(true);
					mTurboUpgradeBtn.mBox.SetAlpha(1);
					mArrow[1].Show();
					CarAttributeLvInfo	turboLvInfo	=	CarAttributeManager.Instance().GetCarAttributeLvInfo(carid,upengine);
					mTurboPrice.SetText(turboLvInfo.mTurboSpend.ToString());
				}
				else
				{	//达到最大
					mTurboUpgradeBtn.SetTextureDisable(mUpgradeMaxTexture);
					mTurboUpgradeBtn.Enable(false);
					mTurboUpgradeBtn.mBox.SetAlpha(0.4f);
					mArrow[1].Hide();
					mTurboPrice.SetText(string.Empty);
				}
				
				int	accSpeed = GarageManager.Instance().GetAttrLevel(carid,3);
				if(maxCarLevel > accSpeed)
				{
					mAccUpgradeBtn.Enable(true);
					mAccUpgradeBtn.mBox.SetAlpha(1);
					mArrow[2].Show();
					CarAttributeLvInfo	accLvInfo	=	CarAttributeManager.Instance().GetCarAttributeLvInfo(carid,accSpeed);
					mAccPrice.SetText(accLvInfo.mAccSpend.ToString());
				}
				else
				{	//达到最大
					mAccUpgradeBtn.SetTextureDisable(mUpgradeMaxTexture);
					mAccUpgradeBtn.Enable(false);
					mAccUpgradeBtn.mBox.SetAlpha(0.4f);
					mArrow[2].Hide();
					mAccPrice.SetText(string.Empty);
				}
			}
			else
			{
				//设置字的颜色
				mBaigongli.SetTextColor(Color.white);
				mDanqi.SetTextColor(Color.white);
				mZuigaosudu.SetTextColor(Color.white);
				mNxBaigongli.SetTextColor(Color.yellow);
				mNxDanqi.SetTextColor(Color.yellow);
				mNxZuigaosudu.SetTextColor(Color.yellow);
				mNextBaigongliBar.GetFillBox().SetTexture(mMaxBarTexture);
				mNextDanqiBar.GetFillBox().SetTexture(mMaxBarTexture);
				mNextZuigaosuduBar.GetFillBox().SetTexture(mMaxBarTexture);
				mLock.Show();
				mBuyBtn.Show();
				mSelectBtn.Hide();
				// 因为是没有车所以全部属性升级按钮禁用
				mMaxSpeedUpgradeBtn.SetTextureDisable(mUpgradeDisableTexture);
				mMaxSpeedUpgradeBtn.Enable(false);
				mMaxSpeedUpgradeBtn.mBox.SetAlpha(0.4f);
				mTurboUpgradeBtn.SetTextureDisable(mUpgradeDisableTexture);
				mTurboUpgradeBtn.Enable(false);
				mTurboUpgradeBtn.mBox.SetAlpha(0.4f);
				mAccUpgradeBtn.SetTextureDisable(mUpgradeDisableTexture);
				mAccUpgradeBtn.Enable(false);
				mAccUpgradeBtn.mBox.SetAlpha(0.4f);
				mArrow[0].Show();
				mArrow[1].Show();
				mArrow[2].Show();
				CarAttributeLvInfo	tempLvInfo	=	CarAttributeManager.Instance().GetCarAttributeLvInfo(carid,1);
				mMaxSpeedPrice.SetText(tempLvInfo.mMaxSpeedSpend.ToString());
				mTurboPrice.SetText(tempLvInfo.mTurboSpend.ToString());
				mAccPrice.SetText(tempLvInfo.mAccSpend.ToString());
			}
			
			//根据玩家升级状态显示当前车的数据
			CarAttrLevelInfo cara = GarageManager.Instance().GetCarAttrInfo(carid);
			if(cara != null)
			{
				CarDisplayBarParam carinfo = CarDataManager.Instance().GetCarDisplayData(carid, cara.mMaxSpeedLv);
				if(carinfo != null)
				{	//最高速度
					mZuigaosudu.SetText(Mathf.RoundToInt(carinfo.mMaxSpeed).ToString("0"));
					SetProcessBarValue(mCurrZuigaosuduBar, carinfo.mBarMaxSpeed + mBarGap, playMotion, motionFromZero);
				}
				
				CarDisplayBarParam carinfonow = CarDataManager.Instance().GetCarDisplayData(carid, isBuyThisCar?(cara.mMaxSpeedLv + 1):maxCarLevel);
				if(carinfonow != null)
				{	//下次属性
					mNxZuigaosudu.SetText(Mathf.RoundToInt(carinfonow.mMaxSpeed).ToString("0"));
					SetProcessBarValue(mNextZuigaosuduBar, carinfonow.mBarMaxSpeed, playMotion, motionFromZero);
				}
				else
				{
					// Without data for the next level, the label is cleared and the bar is set
					// straight to 0 without going through mBarDest.
					mNxZuigaosudu.SetText(string.Empty);
					mNextZuigaosuduBar.SetCurValue(0);
				}
				
				CarDisplayBarParam carinfoturbo = CarDataManager.Instance().GetCarDisplayData(carid, cara.mTurboLv);
				if(carinfoturbo != null)
				{	//涡轮
					mDanqi.SetText(Mathf.RoundToInt(carinfoturbo.mMaxSpeedUp).ToString("0"));
					SetProcessBarValue(mCurrDanqiBar, carinfoturbo.mBarMaxSpeedUp + mBarGap, playMotion, motionFromZero);
				}
				
				CarDisplayBarParam carinfoturbonow = CarDataManager.Instance().GetCarDisplayData(carid, isBuyThisCar?(cara.mTurboLv + 1):maxCarLevel);
				if(carinfoturbonow != null)
				{	//下次属性
					mNxDanqi.SetText(Mathf.RoundToInt(carinfoturbonow.mMaxSpeedUp).ToString("0"));
					SetProcessBarValue(mNextDanqiBar, carinfoturbonow.mBarMaxSpeedUp, playMotion, motionFromZero);
				}
				else
				{
					mNxDanqi.SetText(string.Empty);
					mNextDanqiBar.SetCurValue(0);
				}
				
				CarDisplayBarParam caracc = CarDataManager.Instance().GetCarDisplayData(carid, cara.mAccLv);
				if(caracc != null)
				{	//加速
					mBaigongli.SetText(caracc.mSpeedUpDelta.ToString("0"));
					SetProcessBarValue(mCurrBaigongliBar, caracc.mBarSpeedUpDelta + mBarGap, playMotion, motionFromZero);
				}
				
				CarDisplayBarParam caraccnow = CarDataManager.Instance().GetCarDisplayData(carid, isBuyThisCar?(cara.mAccLv + 1):maxCarLevel);
				if(caraccnow != null)
				{	//下次属性
					mNxBaigongli.SetText(caraccnow.mSpeedUpDelta.ToString("0"));
					SetProcessBarValue(mNextBaigongliBar, caraccnow.mBarSpeedUpDelta, playMotion, motionFromZero);
				}
				else
				{
					mNxBaigongli.SetText(string.Empty);
					mNextBaigongliBar.SetCurValue(0);
				}
				
				// Weighted sum of the three current-level stats, times 3: max speed 300, speed-up
				// delta 5 and turbo 100 give (210 + 0.5 + 20) * 3 = 691.5, which RoundToInt turns
				// into 692. It relies on all three current-level lookups above being non-null.
				int nowScore = Mathf.RoundToInt((carinfo.mMaxSpeed * 0.7f + caracc.mSpeedUpDelta * 0.1f + carinfoturbo.mMaxSpeedUp * 0.2f) * 3);
				mScore.SetCurValue(nowScore);
				SetScoreValue(mScore, nowScore, playMotion, motionFromZero);
			}
		}
	}
	
	private int transBarValue(int orgi)
	{
		int value = 0;
		if(orgi>=50)
		{
			value = 25 + (orgi - 50)*3;
		}else{
			value = orgi/2;
		}
		return value;
	}
	//车变化时更新索引
	private void UpdateIndex()
	{
		if(mCraftDataList == null)
			return;
		
		for(int i = 0; i < mCraftDataList.Length; i++)
		{
			if(mCraftDataList[i].GetID() == mSelectCarId)
			{
				mSelectIndex = i;
				break;
			}
		}
		
		CheckIndexForUI();
	}
	//按钮响应事件
	private bool DoButtonAction(UiControl button)
	{
		if(button == mLeftBtn)
		{	//展示上一个车模
			// Both arrow handlers check the bounds themselves, so a hidden arrow that still gets a
			// click cannot move the index past either end.
			if(mSelectIndex > 0)
			{
				mSelectIndex--;
				mCarView.InitMoveToLeft(false);
				CheckIndexForUI();
			}
		}
		else if(button == mRightBtn)
		{	//展示下一个车模
			if(mSelectIndex +1 < mCraftDataList.Length)
			{
				mSelectIndex++;
				mCarView.InitMoveToLeft(true);
				CheckIndexForUI();
			}
		}
		else if(button == mBuyBtn)
		{	//购买车辆
			doBuyCar(false);
		}
		else if(button == mSelectBtn)
		{	//选择当前车
			// Selecting saves the id to the garage, closes this page and returns to the previous
			// one; in the tutorial it also moves on to step 18.
			CraftData data = mCraftDataList[mSelectIndex];
			if(data != null)
			{
				GarageManager.Instance().SetSelectedCarId(data.GetID());
				mSelectCarId = data.GetID();
				Hide();
				Singleton<UiManager>.Instance().ShowPrePage();
				
				if(PlayerInfoManager.Instance().GetIsFirstInGame())
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					TutorialMaskManager.Instance().GoOnTutorial(18);
				}
			}
		}
		else if(button == mMaxSpeedUpgradeBtn)
		{	//升级最大速度
			doUpgradeCarAttr(1);
		}
		else if(button == mTurboUpgradeBtn)
		{	//升级涡轮
			doUpgradeCarAttr(2);
		}
		else if(button == mAccUpgradeBtn)
		{	//升级加速
			doUpgradeCarAttr(3);
		}
		// Always returns false, and OnButtonClick ignores the result.
		return false;
	}
	//升级车属性
	private void doUpgradeCarAttr(int attrId)
	{
		// Attribute ids are passed on unchanged: 1 max speed, 2 turbo, 3 acceleration.
		CraftData data = mCraftDataList[mSelectIndex];
		if (data != null)
		{
			int carId = data.GetID();
			RequestUpgradeCarAttrLevel(carId, attrId);
		}
	}
	
	public override void RequestUpgradeCarAttrLevel(int carId, int attrId)
	{
		// At max level only a toast is shown. Otherwise the garage is told which attribute is
		// upgrading, the level is read again after that call, and the cost listed for that level
		// is compared with current money.
		int nowAttrLevel = GarageManager.Instance().GetAttrLevel(carId,attrId);
		int maxCarLevel = CarDataManager.Instance().GetCarMaxLevel(carId);
		if(nowAttrLevel < maxCarLevel)
		{
			GarageManager.Instance().SetNowUpgradeAttr(carId, attrId);
			int	nextAttrLevel = GarageManager.Instance().GetAttrLevel(carId,attrId);
			CarAttributeLvInfo	tempLvInfo = CarAttributeManager.Instance().GetCarAttributeLvInfo(carId,nextAttrLevel);
			int needMoney = 0;
			// An attribute id outside 1 to 3 leaves needMoney at 0, which always passes the money
			// check below.
			switch(attrId)
			{
				case 1:	//最高速度
					{
						needMoney	=	tempLvInfo.mMaxSpeedSpend;
					}break;
				case 2:	//涡轮
					{
						needMoney	=	tempLvInfo.mTurboSpend;
					}break;
				case 3:
					{
						needMoney	=	tempLvInfo.mAccSpend;
					}break;
			}
			UipBuyItems coinScreen = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
            if((int)WalletManager.Instance().GetCurrMoney() >= needMoney)
            {
				// The cost is boxed as an object for ConfirmUpgradeCarAttrLevel.
				object delta = needMoney;
				GarageManager.Instance().ConfirmUpgradeCarAttrLevel(delta);
			}
			else
			{
				//否则记下来购车需求，保存ID
				mCarUpgradeInfo	=	new CarUpgradeInfo();
				mCarUpgradeInfo.carId	=	carId;
				mCarUpgradeInfo.attrId	=	attrId;
								
				string fistTimeDoubleEx = string.Empty;
				if(WalletManager.Instance().CanFristPurchase())
					fistTimeDoubleEx = GameMessageManager.Instance().GetString(1072); 
						
				int gDelta = GarageManager.Instance ().GetDeltaMoney(needMoney);
			}
		}
		else
		{
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1137));
		}
	}	
	//拥有车辆数目变化
	public override void OnChangeCarCount(int curValue)
	{
		if(GarageManager.Instance().IsBuyCar(12003))
			return;
		
		if(PlayerInfoManager.Instance().IsHighCarBag())
		{
		}
	}
	
	public override void OnUpgradeCarLevel(int newLevel, int attrId)
	{
		// Redraws with motion but not from zero, so bars and score start from what is shown and
		// rise to the new values.
		ShowCarView(mSelectIndex, true, false);
		switch(attrId)
		{
			case 1:	//最高速度
				{				
				}break;
			case 2:	//涡轮
				{					
				}break;
			case 3:
				{					
				}break;
		}
		// The level-up effect and toast run for every attribute id.
		mCarView.ShowLevelUp();
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1067));
	}
	//进行购买行为
	private void doBuyCar(bool IsConfirm)
	{
		// Already owned cars do nothing. Affordable cars are paid for at once when confirmed or at
		// tutorial step 15, and otherwise open a confirm dialog whose OK handler calls back here
		// with IsConfirm true. Unaffordable cars open a dialog for buying currency.
		CraftData data = mCraftDataList[mSelectIndex];
		if(data != null)
		{
			int carid = data.GetID();
			
			UipBuyItems coinScreen = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));	
			
			if(!GarageManager.Instance().IsBuyCar(carid))
			{
				bool cango = false;
				// Money unit 2 pays in gems; any other unit pays in money, which is compared as
				// long.
				if(2 == data.mMoneyUnit)
				{	//花钻石
					if((int)WalletManager.Instance().GetCurrentGem() >= data.mCarPrice)
						cango = true;
				}
				else
				{	//花现金
					if(((long)WalletManager.Instance().GetCurrMoney()) >= ((long)data.mCarPrice))
						cango = true;
				}
				
				if(cango)	//找到车象征交易
				{
					if(IsConfirm || (PlayerInfoManager.Instance().GetIsFirstInGame() &&
						15 == TutorialMaskManager.Instance().GetCurrStep()))
					{
						//直接購買或者隱士購買tips
						if(2 == data.mMoneyUnit)
						{	//钻石买车
							WalletManager.Instance().PurchaseOrderByGem(data.mCarPrice);//购买请求  -money
						}
						else
						{	//出现金买车					
							WalletManager.Instance().MoneyAddition(-data.mCarPrice);		//扣钱
						}
						// Stats are redrawn only when AddBuyCar reports success, with no motion,
						// so the owned-car values appear at once.
						if(GarageManager.Instance().AddBuyCar(carid))	
						{	//车子个数加一											
							ShowCarView(mSelectIndex, false, true);				//刷新当前车数据
							mCarView.ShowLevelUp();							//车开始舞动了
							//显示您已购买新车
							SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1068));	
							if(PlayerInfoManager.Instance().GetIsFirstInGame())
							{
								TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
								TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
								TutorialMaskManager.Instance().GoOnTutorial(16);
								PlayerInfoManager.Instance().SetIsFirstInGame(false, true);
								PlayerInfoManager.Instance().SetIsFirstInGame(true, false);
							}					
						}
					}
					else
					{	//买车TIPS
						// The confirm text lists the car name, its price, the player's balance in
						// that car's currency and the currency name.
						int curHaveValue = (int)WalletManager.Instance().GetCurrMoney();
						string UnitStr = GameMessageManager.Instance().GetString(1184);
						if(2 == data.mMoneyUnit)
						{
							curHaveValue = (int)WalletManager.Instance().GetCurrentGem ();
							UnitStr = GameMessageManager.Instance().GetString(1185);
						}
						
						CallSysDialog callCarBuy = new CallSysDialog();
						callCarBuy.mTitle = GameMessageManager.Instance().GetString(1069);
						callCarBuy.mText = StringEx.ComposeString(
													GameMessageManager.Instance().GetString(1070),
								                    data.mDisplayName,			
													data.mCarPrice,
													curHaveValue,
													UnitStr);
						callCarBuy.mOKText = GameMessageManager.Instance().GetString(1188);
						callCarBuy.mCancelText = GameMessageManager.Instance().GetString(1066);
						callCarBuy.mCancelCallBack = CancelBuyCar;
						callCarBuy.mOKCallBack = ConfirmBuyCar;
						//弹出购买模态窗体
						if(coinScreen && !coinScreen.IsVisible())
							coinScreen.CreateWindow(callCarBuy, false, 5);
					}
				}
				else
				{	//没找到钱，象征购买
					string gift = string.Empty;
					if(WalletManager.Instance().CanFristPurchase())
						gift = GameMessageManager.Instance().GetString(1072);
					
					
					//没钱留记录，之后点"是"再购买
					CallSysDialog callBiaoShi = new CallSysDialog();
					// A retry later shows and buys the car in mWannaBuyCarId. It is set before the IAP
					// lookup, so it stays set when that lookup returns null and no dialog opens.
					mWannaBuyCarId = carid;
					
					string coinName = GameMessageManager.Instance().GetString(1184);
					
					int needMoney;
					if(2 == data.mMoneyUnit)		//如果买车用是钻石
					{
						needMoney = data.mCarPrice;
						coinName = GameMessageManager.Instance().GetString(1185);
					}
					else													//如果买车用是金币
					{
						// mObject carries the amount to the OK callback, which converts it back
						// with Convert.ToInt32.
						needMoney = GarageManager.Instance ().GetDeltaMoney (data.mCarPrice);		//差价
					}
					callBiaoShi.mObject	=	 needMoney;
					
					callBiaoShi.mTitle = GameMessageManager.Instance().GetString(1069);
					callBiaoShi.mText = StringEx.ComposeString(
								GameMessageManager.Instance().GetString(1073),	//do
								data.mCarPrice,																	//price
								gift,																//double
								coinName);															//金币/钻石
					if(1 == data.mMoneyUnit)
					{									
						// The money path needs an IAP unit matching needMoney; without one, no
						// dialog is shown.
						IAPCodeUnit cash = PurchaseManager.Instance ().GetIAPUnit (needMoney);
						if(cash == null)
							return;
						callBiaoShi.mExText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1120),
								cash.mValue,
								cash.mDesc);
						callBiaoShi.mOKCallBack = GotoMoneyPurchase;
						
					}
					else
					{
						callBiaoShi.mOKCallBack = GotoGemPurchase;						//去商店买钻石
					}
					
					callBiaoShi.mOKText = GameMessageManager.Instance().GetString(1074);
					callBiaoShi.mCancelText = GameMessageManager.Instance().GetString(1066);
					
					//弹出购买模态窗体
					if( coinScreen && !coinScreen.IsVisible())
					{
						if(1 == data.mMoneyUnit)
							coinScreen.CreateWindow(callBiaoShi, false, 1);
						else
							coinScreen.CreateWindow(callBiaoShi, false, 7);
					}
				}
			}
		}
	}
	//去买钻石的回调
	private bool GotoGemPurchase(object obj)
	{
		// obj is the int boxed into mObject by doBuyCar.
		WalletManager.Instance().PurchaseOrderByGem(System.Convert.ToInt32(obj));
		return false;
	}
	//去买现金的回调
	private bool GotoMoneyPurchase(object obj)
	{		
		WalletManager.Instance().PurchaseOrderMoney(System.Convert.ToInt32(obj));
		return false;
	}
	//取消买车的回调
	private bool CancelBuyCar(object obj)
	{
		// Cancelling at tutorial step 15 removes the mask and goes on with step 15 again.
		if(PlayerInfoManager.Instance().GetIsFirstInGame() &&
						15 == TutorialMaskManager.Instance().GetCurrStep())
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
			TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
			TutorialMaskManager.Instance().GoOnTutorial(15);
		}		
		return true;
	}
	//确认买车的回调
	private bool ConfirmBuyCar(object obj)
	{
		// Re-entering doBuyCar with IsConfirm true checks ownership and funds again before paying.
		doBuyCar(true);		//购买
		return true;
	}
	//设置当前显示的car
	private void CheckIndexForUI()
	{
		// Pending bar targets belong to the previous car, so they are cleared before the new car
		// is drawn; arrows are hidden at the first and last index.
		ClearMotionBar();
		if(mSelectIndex <= 0)
		{	//显示车时第一辆左箭头不用显示
			mLeftBtn.Hide();
			mRightBtn.Show();
		}
		else if(mSelectIndex +1 >= mCraftDataList.Length)
		{	//最后一辆右箭头不用显示
			mRightBtn.Hide();
			mLeftBtn.Show();
		}
		else
		{	//显示上下箭头
			mLeftBtn.Show();
			mRightBtn.Show();
		}
		
		CraftData data = mCraftDataList[mSelectIndex];
		if(data != null)
		{	//显示车数据
			ShowCarView(mSelectIndex, true, true);
		}
	}
	//点击第二辆车的是的处理方法
	private void doCarAction()
	{
		if(PlayerInfoManager.Instance().IsHighCarBag())
		{
			if(CheatManager.Instance().IsNoConfirm(20003))
				PlayerInfoManager.Instance().OrderCarBag(false);
			else
				PlayerInfoManager.Instance().ShowCarPage();
		}
	}
	//按钮 处理回调
	public override void OnButtonClick(UiButton button, int type)
	{
		// Only type 0 clicks reach the button handlers.
		if(type == 0)
			DoButtonAction(button);
	}
	
	public override void OnChangeWallet(int curValue)
	{
	}

	public override void OnChangeGem(int curValue)
	{
	}

	//交易成功
	public override void OnExchangeGoldSuccess(int curValue)
	{
		// The waiting car is brought into view first so that doBuyCar buys the record at its
		// index, and then the waiting upgrade is sent again; each pending slot is cleared after
		// its replay.
		if(mWannaBuyCarId != 0)
		{
			ShowCar(mWannaBuyCarId);
			doBuyCar(true);
			mWannaBuyCarId = 0;
		}
		if(mCarUpgradeInfo != null)
		{
			RequestUpgradeCarAttrLevel(mCarUpgradeInfo.carId, mCarUpgradeInfo.attrId);
			mCarUpgradeInfo	=	null;
		}
	}
	//交易失败
	public override void OnExchangeGoldFail()
	{
		// A failed exchange drops both the waiting purchase and the waiting upgrade.
		mWannaBuyCarId = 0;
		mCarUpgradeInfo	= null;
	}
	
	public override void Main()
	{
	}
}
