/// <summary>
/// Drives the in-race HUD page: it registers its serialized controls as children, then updates
/// rank, lap, time, gold, minimap and prop counts as outside race code calls its Update*, Set* and
/// Show* methods. OnShow subscribes to PlayerInfoManager property notifications and OnHide
/// unsubscribes, so OnChangeProperty only refreshes the four prop buttons while the page is shown.
/// Each Tick eases the speed readout toward the host player's shown speed and copies the current
/// lap time. A touch-down on a prop button spends that prop through PlayerInfoManager or opens a
/// buy prompt. On a first game in tutorial mode, OnTutorialAction freezes time at steps 5–9, and
/// only the matching button press (or any prop press at step 27) performs the action and restores
/// time.
/// </summary>
[System.Serializable]
public class UipInRace : UiPage, IPropertyUpdate, ITutorial
{
	public UiButton mBtnPause;
	public UiRound mRankNumber;
	public UiBox mRankText;
	public UiBox mItemBg;
	public UiTouchButton mUseItemTouch;
	public UiCheckBox mControlBox;
	public UiBox mKmpBg;
	public UiBox mPropBg;
	public UiPropButton mAccBtn;
	public UiPropButton mAttackBtn;
	public UiPropButton mShadowBtn;
	public UiPropButton mShieldBtn;
	public UiProcessBar mN2oBar;
	public UiBox mN2oFull;
	public UiBox mMapBG;
	public UiRenderBox mMapRender;
	public UiRound mRoundNumber;
	public UiBox mRoundText;
	public UiTimeCount mNowTime;
	public UiBox mNowTimeBg;
	public UiSpeedoMeter mSpeedoMeter;
	public UiRacingProgress mRacingPro;
	public UiRaceDataPad mRaceDataPad;
	public UnityEngine.Texture2D[] mItemPropPic;
	public UnityEngine.Texture2D mNoItemPropPic;
	/// <summary>
	/// Zero or less means no picked-up item; a positive id picks mItemPropPic[id - 1] and is the
	/// value passed to UseStoreProp. SetPickupProp sets it and OnShow resets it to 0.
	/// </summary>
	private int mPickupItemID;
	private bool mPlayN2oAnim;
	private float mPlayN2oTime;
	private float mPlayN2oCollect;
	private float mPlayN2oCurTime;
	private float mPlayN2ofeq;

	public UipInRace() : base()
	{
		// Defaults only; PlayN2oBarAnim overwrites the duration with its argument.
		this.mPlayN2oTime = 2.0f;
		this.mPlayN2ofeq = 0.1f;
	}

	public override void Init()
	{
		// Registers for tutorial callbacks only while the player's first-game flag is set when the
		// page is initialised.
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().RegisterNotify(this);
	}

	public override void CreateChild()
	{
		this.AddControl(mRankNumber);
		this.AddControl(mRankText);
		this.AddControl(mItemBg);
		this.AddControl(mUseItemTouch);
		this.AddControl(mControlBox);
		this.AddControl(mPropBg);
		this.AddControl(mAccBtn);
		this.AddControl(mAttackBtn);
		this.AddControl(mShadowBtn);
		this.AddControl(mShieldBtn);
		this.AddControl(mRoundNumber);
		this.AddControl(mRoundText);
		this.AddControl(mNowTimeBg);
		this.AddControl(mNowTime);
		this.AddControl(mKmpBg);
		this.AddControl(mBtnPause);
		this.AddControl(mRacingPro);
		this.AddControl(mRaceDataPad);
	}

	protected override void DrawPage(UiRenderState renderState)
	{
		base.DrawPage(renderState);
	}

	public override void OnShow()
	{
		this.mN2oFull.Hide();
		// Mirrors the stored gravity setting into the checkbox, so OnCheckBoxChanged later writes
		// back a value that started in sync.
		this.mControlBox.SetCheck(GravityManager.Instance().GetGravity());
		// Paired with UnRegisterNotify in OnHide.
		PlayerInfoManager.Instance().RegisterNotify(this);
		// Starts each showing with no picked-up item and an empty touch texture, then reloads all
		// four counts so changes made while hidden are shown.
		this.mPickupItemID = 0;
		this.mUseItemTouch.SetTextureNormal(null);
		this.ReFlashPropBar();
	}

	public override void OnHide()
	{
		PlayerInfoManager.Instance().UnRegisterNotify(this);
	}

	private void ReFlashPropBar()
	{
		// Prop type ids 1–4 map to the Acc, Attack, Shadow and Shield buttons; OnChangeProperty,
		// the DoAction methods and PopBuyPropInGame use the same mapping.
		this.mAccBtn.SetPropNumber(PlayerInfoManager.Instance().GetPropCount(1));
		this.mAttackBtn.SetPropNumber(PlayerInfoManager.Instance().GetPropCount(2));
		this.mShadowBtn.SetPropNumber(PlayerInfoManager.Instance().GetPropCount(3));
		this.mShieldBtn.SetPropNumber(PlayerInfoManager.Instance().GetPropCount(4));
	}

	public override void OnChangeProperty(int propType, int count)
	{
		// Types outside 1–4 are ignored.
		switch (propType)
		{
		case 1:
			this.mAccBtn.SetPropNumber(count);
			break;
		case 2:
			this.mAttackBtn.SetPropNumber(count);
			break;
		case 3:
			this.mShadowBtn.SetPropNumber(count);
			break;
		case 4:
			this.mShieldBtn.SetPropNumber(count);
			break;
		}
	}

	protected override void Tick(float deltaTime)
	{
		Player consoleHostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (consoleHostPlayer != null)
		{
			// The speed readout only moves while the accelerate panel manager exists and reports
			// itself active.
			if (Singleton<AcceleratePanelManager>.Instance() != null && Singleton<AcceleratePanelManager>.Instance().IsActivity())
			{
				float curSpeed = this.mRaceDataPad.GetSpeed();
				// Closes a fraction deltaTime*5 of the gap each frame: at 60 fps that is about
				// 0.083, so a readout of 100 chasing 200 shows about 108.3 after one frame.
				// Mathf.Lerp clamps t to 1, so frames of 0.2 s or longer jump straight to the
				// target.
				curSpeed = UnityEngine.Mathf.Lerp(curSpeed, consoleHostPlayer.GetCurShowSpeed(), deltaTime * 5.0f);
				this.mRaceDataPad.SetSpeed(curSpeed);
			}
			if (Singleton<MatchTimeManager>.Instance() != null && Singleton<MatchTimeManager>.Instance().IsActivity())
				this.mNowTime.SetTime(consoleHostPlayer.GetRaceInfo().mCurLapTime);
		}
	}

	public override void OnTutorialAction(int step)
	{
		// Each handled step sets timeScale to 0. Within this class, only DoButtonDown sets it back
		// to 1, and only for steps 6–9 and 27. Step 5 shows the direction tutorial with no
		// highlighted control.
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			if (5 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowCtrlDirectionTutorial();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				UnityEngine.Time.timeScale = 0.0f;
			}
			else if (6 == step)
			{
				// Steps 6–9 share one pattern: let the named control through the mask, point the
				// arrow at it with offset (0, 22), show the tip string for that step, then refresh
				// and show the mask.
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(this.GetControl("Acc"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("Acc"), 0, 22);
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowTips(GameMessageManager.Instance().GetString(1111));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				UnityEngine.Time.timeScale = 0.0f;
			}
			else if (7 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(this.GetControl("Attack"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("Attack"), 0, 22);
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowTips(GameMessageManager.Instance().GetString(1112));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				UnityEngine.Time.timeScale = 0.0f;
			}
			else if (8 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(this.GetControl("Shadow"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("Shadow"), 0, 22);
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowTips(GameMessageManager.Instance().GetString(1113));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				UnityEngine.Time.timeScale = 0.0f;
			}
			else if (9 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(this.GetControl("Shield"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("Shield"), 0, 22);
				TutorialMaskManager.Instance().GetUipTutorialMask().ShowTips(GameMessageManager.Instance().GetString(1114));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
				UnityEngine.Time.timeScale = 0.0f;
			}
		}
	}

	public override void SetN2oBarMaxValue(int maxValue)
	{
		// The checked cast throws OverflowException on a negative value instead of wrapping it to
		// a large uint. The lap and rank setters below behave the same way.
		this.mN2oBar.SetMaxValue(checked((uint)(maxValue)));
	}

	public override void SetN2oBarCurValue(int curValue)
	{
		this.mN2oBar.SetCurValue(checked((uint)(curValue)));
	}

	public override void OnCheckBoxChanged(UiCheckBox checkbox)
	{
		if (checkbox == mControlBox)
		{
			GravityManager.Instance().SetGravity(checkbox.IsCheck());
			// Screen controls are active exactly when gravity control is off, using the value read
			// back from GravityManager after it is set.
			ScreenControlManager.Instance().SetActivity(!GravityManager.Instance().GetGravity());
		}
	}

	public override void PlayN2oBarAnim(float time)
	{
		// Records the duration and resets the elapsed and collected counters; EndN2oBarAnim clears
		// the flag and hides mN2oFull.
		this.mPlayN2oAnim = true;
		this.mPlayN2oTime = time;
		this.mPlayN2oCurTime = 0.0f;
		this.mPlayN2oCollect = 0.0f;
	}

	private void EndN2oBarAnim()
	{
		this.mPlayN2oAnim = false;
		this.mN2oFull.Hide();
	}

	public override void SetPropIcon(int i, string path)
	{
		// Only slot 0 is handled; other indices do nothing. A null path shows the no-item picture;
		// otherwise the "_64" variant is loaded, e.g. "icons/p" becomes "icons/p_64".
		if (i == 0)
		{
			if (path == null)
			{
				this.mItemBg.SetTexture(this.mNoItemPropPic);
			}
			else
			{
				UnityEngine.Texture2D tex = ObjectLoader.LoadTexture2D(path + "_64");
				this.mItemBg.SetTexture(tex);
			}
		}
	}

	public override void ClearUi()
	{
		// Resets the bar, the N2o animation and both item images (background and touch button).
		this.mN2oBar.SetCurValue(0);
		this.EndN2oBarAnim();
		this.mItemBg.SetTexture(this.mNoItemPropPic);
		this.mUseItemTouch.SetTextureNormal(null);
	}

	public override void UpdateLap(int curLap)
	{
		this.mRoundNumber.SetCurRound(checked((uint)curLap));
	}

	public override void UpdateTotalLap(int totalLap)
	{
		this.mRoundNumber.SetTotalRound(checked((uint)totalLap));
	}

	public override void UpdateRank(int rank)
	{
		this.mRankNumber.SetCurRound(checked((uint)rank));
	}

	public override void UpdateRank(int rank, int totalNum)
	{
		this.mRankNumber.SetCurRound(checked((uint)rank));
		this.mRankNumber.SetTotalRound(checked((uint)totalNum));
	}

	public override void SetSmallMapTexture(UnityEngine.RenderTexture renderTexture)
	{
		this.mMapRender.SetTexture(renderTexture);
	}

	public override void SetGoldCoinNumber(int goldCnt)
	{
		this.mRaceDataPad.SetGold(goldCnt);
	}

	public override void AdditionGoldNumber(int addition)
	{
		// Read-modify-write on the displayed total, so a negative addition lowers it.
		this.mRaceDataPad.SetGold(this.mRaceDataPad.GetGold() + addition);
	}

	public override void ShowItemBox(bool show)
	{
		if (show)
		{
			// Id 3 shows mItemPropPic[2]; an id larger than the array length throws
			// IndexOutOfRangeException.
			if (this.mPickupItemID > 0)
				this.mItemBg.SetTexture(this.mItemPropPic[this.mPickupItemID - 1]);
			else
				this.mItemBg.SetTexture(this.mNoItemPropPic);
			this.mItemBg.Show();
			this.mAccBtn.Show();
			this.mAttackBtn.Show();
			this.mShadowBtn.Show();
			this.mShieldBtn.Show();
		}
		else
		{
			this.mItemBg.Hide();
			this.mAccBtn.Hide();
			this.mAttackBtn.Hide();
			this.mShadowBtn.Hide();
			this.mShieldBtn.Hide();
		}
	}

	public override void ShowAcceleratePanel(bool show)
	{
		if (show)
		{
			this.mKmpBg.Show();
			this.mRaceDataPad.Show();
		}
		else
		{
			this.mKmpBg.Hide();
			this.mRaceDataPad.Hide();
		}
	}

	public override void ShowN2OBar(bool show)
	{
		if (show)
			this.mN2oBar.Show();
		else
			this.mN2oBar.Hide();
	}

	public override void ShowRank(bool show)
	{
		if (show)
			this.mRankNumber.Show();
		else
			this.mRankNumber.Hide();
	}

	public override void ShowSmallMap(bool show)
	{
		if (show)
		{
			this.mMapBG.Show();
			this.mMapRender.Show();
		}
		else
		{
			this.mMapBG.Hide();
			this.mMapRender.Hide();
		}
	}

	public override void ShowMatchTime(bool show)
	{
		if (show)
			this.mNowTime.Show();
		else
			this.mNowTime.Hide();
	}

	public override void ShowLap(bool show)
	{
		if (show)
		{
			this.mRoundNumber.Show();
			this.mRoundText.Show();
		}
		else
		{
			this.mRoundNumber.Hide();
			this.mRoundText.Hide();
		}
	}

	public override void ShowPause(bool show)
	{
		if (show)
		{
			// The visibility check makes repeated calls harmless. Without it the item controls
			// would be shifted by the pause width on every call.
			if (!this.mBtnPause.IsVisible())
			{
				this.mBtnPause.Show();
				// Item controls move right by the pause button width while it is shown, e.g. width
				// 80 moves x from 10 to 90, and hiding moves them back to 10.
				this.mItemBg.SetX(this.mItemBg.GetX() + this.mBtnPause.GetWidth());
				this.mUseItemTouch.SetX(this.mUseItemTouch.GetX() + this.mBtnPause.GetWidth());
			}
		}
		else if (this.mBtnPause.IsVisible())
		{
			this.mBtnPause.Hide();
			this.mItemBg.SetX(this.mItemBg.GetX() - this.mBtnPause.GetWidth());
			this.mUseItemTouch.SetX(this.mUseItemTouch.GetX() - this.mBtnPause.GetWidth());
		}
	}

	public override void ShowRacingProgress(bool show)
	{
		this.mRacingPro.SetVisible(show);
	}

	public override void SetRaceLength(float raceLength)
	{
		this.mRacingPro.SetRaceLength(raceLength);
	}

	public override void RegisterRacePlayer(Player player)
	{
		this.mRacingPro.RegisterPlayer(player);
	}

	public override void UnregisterRacePlayer(Player player)
	{
		this.mRacingPro.UnregisterPlayer(player);
	}

	private bool DoButtonDown(UiControl button)
	{
		// The item is used only when the host player has a craft with an AI. The picture clears
		// only when UseStoreProp reports success, and mPickupItemID stays until SetPickupProp
		// changes it.
		if (button == mUseItemTouch)
		{
			Player player = Singleton<PlayerManager>.Instance().GetHostPlayer();
			if (player != null)
			{
				CraftBase car = player.GetPlayerCraft();
				if (car != null && car.GetCarAi() != null)
				{
					bool ok = player.UseStoreProp(this.mPickupItemID);
					if (ok)
						this.mItemBg.SetTexture(this.mNoItemPropPic);
				}
			}
		}
		else if (button == this.mAccBtn)
		{
			// On a first game in tutorial mode, a press only acts at step 27, or while the mask is
			// visible at this button's own step (6 here, 7–9 below). Any other press is ignored.
			// When it acts, the mask is cleared and hidden, the action runs and time resumes.
			if (PlayerInfoManager.Instance().GetIsFirstInGame() && Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				if (27 == TutorialMaskManager.Instance().GetCurrStep() || (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible() && 6 == TutorialMaskManager.Instance().GetCurrStep()))
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					this.DoActionAcc();
					UnityEngine.Time.timeScale = 1.0f;
				}
			}
			else
				this.DoActionAcc();
		}
		else if (button == this.mAttackBtn)
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame() && Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				if (27 == TutorialMaskManager.Instance().GetCurrStep() || (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible() && 7 == TutorialMaskManager.Instance().GetCurrStep()))
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					this.DoActionAttack();
					UnityEngine.Time.timeScale = 1.0f;
				}
			}
			else
				this.DoActionAttack();
		}
		else if (button == this.mShadowBtn)
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame() && Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				if (27 == TutorialMaskManager.Instance().GetCurrStep() || (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible() && 8 == TutorialMaskManager.Instance().GetCurrStep()))
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					this.DoActionShadow();
					UnityEngine.Time.timeScale = 1.0f;
				}
			}
			else
				this.DoActionShadow();
		}
		else if (button == this.mShieldBtn)
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame() && Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				if (27 == TutorialMaskManager.Instance().GetCurrStep() || (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible() && 9 == TutorialMaskManager.Instance().GetCurrStep()))
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					this.DoActionShield();
					UnityEngine.Time.timeScale = 1.0f;
				}
			}
			else
				this.DoActionShield();
		}
		// Always false; OnTouchCtrlDown ignores the result.
		return false;
	}

	private bool DoButtonUp(UiControl button)
	{
		if (button == mUseItemTouch)
			return true;
		return false;
	}

	private void DoActionAcc()
	{
		Player player = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (player != null)
		{
			CraftBase car = player.GetPlayerCraft();
			// Acc adds two gates the other props lack: no HasWorldGreatMule and not
			// IsForbidPickUp.
			if (car != null && car.GetCarAi() != null && !car.GetCarAi().HasWorldGreatMule() && car.GetCarAi().CanControled() && !car.GetCarAi().IsForbidPickUp())
			{
				// Both the button's displayed count and the stored count must be positive;
				// otherwise the buy prompt opens for type 1. Acc and Shadow spend the prop first
				// and apply the effect only if spending succeeded.
				if (this.mAccBtn.GetPropNumber() > 0 && PlayerInfoManager.Instance().GetPropCount(1) > 0)
				{
					bool sucess = PlayerInfoManager.Instance().PropAddition(1, -1);
					if (sucess)
					{
						car.SpeedUp();
						// Each use records two DT_Item_Use increments: one keyed by the prop type
						// (1–4) and one keyed 6, which all four prop actions share.
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 1, 1);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1);
					}
				}
				else
				{
					PlayerInfoManager.Instance().PopBuyPropInGame(1);
				}
			}
		}
	}

	private void DoActionAttack()
	{
		Player player = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (player != null)
		{
			CraftBase car = player.GetPlayerCraft();
			if (car != null && car.GetCarAi() != null && car.GetCarAi().CanControled())
			{
				if (this.mAttackBtn.GetPropNumber() > 0 && PlayerInfoManager.Instance().GetPropCount(2) > 0)
				{
					// Attack and Shield apply the effect first and spend the prop only if it
					// succeeded; the PropAddition result is not checked here.
					bool sucess = player.CreateMissile();
					if (sucess)
					{
						PlayerInfoManager.Instance().PropAddition(2, -1);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 2, 1);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1);
					}
				}
				else
				{
					PlayerInfoManager.Instance().PopBuyPropInGame(2);
				}
			}
		}
	}

	private void DoActionShadow()
	{
		Player player = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (player != null)
		{
			CraftBase car = player.GetPlayerCraft();
			// Requires collision to be on, so a Shadow cannot be spent while collision is already
			// off; on success it turns collision off.
			if (car != null && car.GetCarAi() != null && car.GetCarAi().CanControled() && car.CanCollision())
			{
				if (this.mShadowBtn.GetPropNumber() > 0 && PlayerInfoManager.Instance().GetPropCount(3) > 0)
				{
					bool sucess = PlayerInfoManager.Instance().PropAddition(3, -1);
					if (sucess)
					{
						car.SetCanCollision(false);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 3, 1);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1);
					}
				}
				else
				{
					PlayerInfoManager.Instance().PopBuyPropInGame(3);
				}
			}
		}
	}

	private void DoActionShield()
	{
		Player player = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (player != null)
		{
			CraftBase car = player.GetPlayerCraft();
			if (car != null && car.GetCarAi() != null && car.GetCarAi().CanControled())
			{
				if (this.mShieldBtn.GetPropNumber() > 0 && PlayerInfoManager.Instance().GetPropCount(4) > 0)
				{
					bool sucess = player.CreateInvincibleEffect();
					if (sucess)
					{
						PlayerInfoManager.Instance().PropAddition(4, -1);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 4, 1);
						TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Use, 6, 1);
					}
				}
				else
				{
					PlayerInfoManager.Instance().PopBuyPropInGame(4);
				}
			}
		}
	}

	private bool DoButtonAction(UiControl button)
	{
		if (button == this.mBtnPause)
		{
			// The pause button is forwarded as a "BACK" system key press and not handled directly.
			UiCommunicator.Instance().OnSystemKeyPress("BACK");
		}
		return false;
	}

	public override void SetPickupProp(int mId)
	{
		this.mPickupItemID = mId;
		// Uses the same id-to-picture mapping as ShowItemBox.
		if (this.mPickupItemID > 0)
			this.mItemBg.SetTexture(this.mItemPropPic[this.mPickupItemID - 1]);
		else
			this.mItemBg.SetTexture(this.mNoItemPropPic);
	}

	public override void OnTouchCtrlDown(UiControl button)
	{
		this.DoButtonDown(button);
	}

	public override void OnTouchCtrlUp(UiControl button)
	{
		this.DoButtonUp(button);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// Only click type 0 is acted on.
		if (type == 0)
			this.DoButtonAction(button);
	}

	public override void Main()
	{
	}
}
