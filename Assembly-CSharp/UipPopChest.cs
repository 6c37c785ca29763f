/*
 * Shows a short pop-up that fades and scales in, then closes itself after mTotalTime seconds, or
 * on any touch once mCanClickTime has passed. Tick advances the shared mTimePass timer while mPlay
 * is set. BeginHide starts the "Hide" animations. AnimCallBack finishes the close when an
 * animation named "Hide" reports back, by hiding the page and restoring full alpha.
 */
using System;
using UnityEngine;

[Serializable]
public class UipPopChest : UiDialogIReadyGo
{
	public UiBox mBox;
	public UiBox mChest;
	public UiLabel mLabel;
	public float mTotalTime;
	public float mCanClickTime;
	
	/// <summary>
	/// Seconds elapsed since play began, checked against both thresholds on every tick.
	/// </summary>
	private float  mTimePass;
	private bool   mCanClick;
	private bool mPlay;

    public UipPopChest() {
		// Defaults: touches are accepted from 1 s on, and the pop-up closes by itself at 2 s.
		this.mTotalTime = 2.0F;
		this.mCanClickTime = 1.0F;
		this.mPlay = true;
    }
    
    public override   void CreateChild()
    {
    	this.AddControl((UiControl)this.mBox);
    	this.AddControl((UiControl)this.mChest);
    	this.AddControl((UiControl)this.mLabel);
    }
    
    public override   void OnShow()
    {
    	UiPageAnimationManager.AnimInfo ani = null;		
    	ani = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn((UiPage)this,"Show",UiPageAnimationManager.EaseType.linear);
    	
    	ani = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup((UiPage)this,"Show",UiPageAnimationManager.EaseType.easeInQuad,UiPageAnimationManager.EaseType.easeOutQuad,30,30,80,60,0.2F,0.2F);
    	// Only the scale animation is marked time-independent here; the fade keeps its default.
    	ani.mDependsTime = false;
    	return;
    }
    
    protected override   void Tick( float deltaTime )
    {
		UipPopChest _self_ = this;
		
    	// mPlay is cleared on both close paths, so BeginHide starts once rather than on every
    	// later tick.
    	if(this.mPlay == true)
    	{
    		// The timer grows by Unity's fixed timestep on each tick.
    		_self_.mTimePass += UnityEngine.Time.fixedDeltaTime;
    		
    		if(_self_.mTimePass >= this.mCanClickTime)
    		_self_.mCanClick = true;
    			
    		if(_self_.mTimePass >= this.mTotalTime)
    		{
    			_self_.BeginHide();
    			_self_.mPlay = false;
    		}
    		
    		// With the defaults, a touch at 0.5 s is ignored, while a touch at 1.2 s closes the
    		// pop-up early.
    		if(_self_.mCanClick && InputManager.Instance().IsAnyTouch())
    		{
    			_self_.BeginHide();
    			_self_.mPlay = false;
    		}
    	}
    	
    	return;
    }
    
    public override   void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
    {
    	if(animInfo.mAnimName == "Hide")
    	{
    		((UiDialogIReadyGo)this).Hide();
    		// Restores the full opacity that the fade-out lowered.
    		SetAlpha(1.0F);
    	}
    }
    
    private   void BeginHide()
    {
    	UiPageAnimationManager.AnimInfo ani = null;
   		    	
    	ani = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut((UiPage)this,"Hide",UiPageAnimationManager.EaseType.linear);
    	ani.mDependsTime = false;
   	
    	ani = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup((UiPage)this,"Hide",UiPageAnimationManager.EaseType.easeInQuad,UiPageAnimationManager.EaseType.easeOutQuad,30,30,80,60,0.2F,0.2F);
    	ani.mDependsTime = false;
    }
    
    public override   void Main(  )
    {
    }
    
    
}
