/*
 * Game control for the logo screen: on load it switches the game mode to none, looks up the logo
 * UI page and records that page's life time per state, then shows the page on every update while
 * the state is None, while the other states return without doing anything.
 */
using System;

[Serializable]
public class GCLogo : GameCtrl
{
	[Serializable]
	public enum EState
	{
		None = 0,
		LogoFendaVex,
		LogoValteLin,
		End,
		Max
	};

	EState mState;	
	float[] mStateLiftTime;
	float mCurProcess;
	UipLogoFendaVex mUipLogoFendaVex;
	
	public GCLogo()
	{
		SetMode(EGameCtrlMode.NotPlaying);
		mState = EState.None;
		// One slot per state, indexed by the state's int value; Max gives 5 slots and any slot not
		// set stays 0.
		mStateLiftTime  = new float[(int)EState.Max];
		mCurProcess = 0;
		mUipLogoFendaVex = null;
	}
	private void SetState( EState state ){ mState = state;	}
	private EState GetState(){ return mState; 	}
	public override void OnGameLoaded ()
	{
		GameModeManager.Instance().ChangeMode(EGameMode.None);
		mUipLogoFendaVex = Singleton<UiManager>.Instance().GetUiPage(typeof(UipLogoFendaVex)) as UipLogoFendaVex;
		mStateLiftTime[(int)EState.None] = 0;
		mStateLiftTime[(int)EState.LogoFendaVex] = mUipLogoFendaVex.GetLifeTime();
		mStateLiftTime[(int)EState.End] = 0;
	}
	
	public override void OnGameDestroy ()
	{
	}
	
	public override void OnUpdate (float deltaTime)
	{
		if(GetState() == EState.None)
		{
			if(null != mUipLogoFendaVex )
			{
				mUipLogoFendaVex.Show();
			}
		}
		else if(GetState() == EState.LogoFendaVex)
		{
			return;
		}
		else if(GetState() == EState.LogoValteLin)
		{
			return;
		}
	}
	public override void OnLateUpdate (float deltaTime)
	{
	}
public override void Main() { }
}
