/*
 * Shows a modal ranking-tips dialog whose text comes from PlayerRankerManager. OnShow starts a
 * fade-in and a scale popup, both named "Show", raises a warning dialog if ranking info has not
 * arrived yet, and fills the content label either way. Pressing the OK button starts the matching
 * "Hide" animations, and AnimCallBack closes the modal only when the "Hide" animation reports
 * back, so the dialog stays up until that animation has run.
 */
using System;

[Serializable]
public class UipRankTips : UiDialogIReadyGo
{
public UiBox mBg;
public UiLabel mTitle;
public UiLabel mContent;
public UiBoxButton mOKBtn;
public override void  CreateChild (){
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mContent);
		AddControl(mOKBtn);
	}
public override void  Init (){
	}
public override void  OnShow (){

		UiPageAnimationManager.AnimInfo info = null;
	    info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;
		// Scale runs from the 80, 60 pair to the 30, 30 pair; BeginHide passes the same pairs in
		// reverse order to mirror it.
		info = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		info.mDependsTime = false;
		
		if(!PlayerRankerManager.Instance().IsGotRankingInfo())
		{
			CallSysDialog callSysDialog = new CallSysDialog();
			callSysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
			callSysDialog.mText = GameMessageManager.Instance().GetString(1202);
			callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
			
			SystemCaller.Instance().CreateWarningDialog(callSysDialog);
		}
		// Content is the rank info content, a blank line, then the rank info title; it is set even
		// when the warning above was raised.
		mContent.SetText(PlayerRankerManager.Instance().GetRankInfoContent() +"\n\n"+PlayerRankerManager.Instance().GetRankInfoTitle());
	}
public override void  AnimCallBack (UiPageAnimationManager.AnimInfo animInfo){
		if (animInfo.mAnimName == "Hide") {
			CloseModal();
			// Alpha is put back to 1 after the modal closes, so the fade-out does not carry into
			// the next showing.
			SetAlpha(1f);
		}
	}
public override void  OnHide (){

	}
private bool  DoButtonAction (UiControl button){
		if(button == mOKBtn)
			BeginHide();
		return false;
	}
private void  BeginHide (){

		UiPageAnimationManager.AnimInfo info = null;
		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut (this, "Hide", UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;
		info = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		info.mDependsTime = false;
	}
public override void  OnButtonClick (UiButton button,int type ){
		if(type == 0)
			DoButtonAction(button);
	}
public override void  Main (){

	}
}
