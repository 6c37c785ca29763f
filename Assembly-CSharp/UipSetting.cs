/*
 * Settings page that mirrors stored player options in check boxes and applies each change as soon
 * as a box is toggled. OnShow loads the current sound, music, gravity and vibration values into
 * the boxes, and OnCheckBoxChanged routes every toggle through DoCheckBoxChange to the matching
 * setter. The About and Help boxes act as navigation: they hide this page and open the named page.
 * Player settings are written out in OnHide, while gravity is saved by GravityManager at the
 * moment it changes.
 */
using System;
using UnityEngine;

[Serializable]
public class UipSetting : UiPageIReadyGo
{
	// Controls
public UiBox mBackground;
public UiBox mDecoration;
public UiBox mTitle;
public UiBox[] mBtnBg;
public UiCheckBox mSoundSetting;
public UiCheckBox mMusicSetting;
public UiCheckBox mGravitySetting;
public UiCheckBox mVibrateSetting;
public UiCheckBox mAbout;
public UiCheckBox mHelp;

public override void  CreateChild (){
		AddControl(mBackground);
		AddControl(mDecoration);
		AddControl(mTitle);
		AddControl(mBtnBg);
		AddControl(mSoundSetting);
		AddControl(mMusicSetting);
		AddControl(mGravitySetting);
		AddControl(mVibrateSetting);
		AddControl(mAbout);
		AddControl(mHelp);
	}
public override void  OnShow (){

		mSoundSetting.SetCheck(PlayerSetting.GetSoundOn());
		mMusicSetting.SetCheck(PlayerSetting.GetMusicOn());
		mGravitySetting.SetCheck(GravityManager.Instance().GetGravity());
		mVibrateSetting.SetCheck (PlayerSetting.GetVibrate());
	}
public override void  OnHide (){
		PlayerSettingsManager.Instance().Save();
	}
private void  DoCheckBoxChange (UiCheckBox checkBox){

		if(checkBox == null)
			return;
			
		if(checkBox == mSoundSetting) 
			DoChangeSoundSetting(checkBox.IsCheck());
		else if(checkBox == mMusicSetting)
			DoChangeMusicSetting(checkBox.IsCheck());
		else if(checkBox == mGravitySetting)
			DoChangeGravitySetting(checkBox.IsCheck());
		else if(checkBox == mVibrateSetting)
			DoChangeVibrateSetting(checkBox.IsCheck());
		else if(checkBox == mAbout)
		{
			Hide();
			Singleton<UiManager>.Instance().ShowNextPage(GetType(),"UipAbout");
		}
		else if(checkBox == mHelp)
		{
			Hide();
			Singleton<UiManager>.Instance().ShowNextPage(GetType(),"UipHelp");
		}
	}
private bool  ClearUp (object obj){
		// Only in debug mode does this wipe all stored settings and quit the application;
		// otherwise it does nothing, and it returns true in both cases.
		if(HotBloodRacing.Instance().IsDebug){
			PlayerSettingsManager.Instance().DeleteAll();
			
			Application.Quit();
		}
		return true;
	}
private void  DoChangeVibrateSetting (bool data){
		PlayerSetting.SetVibrate(data );
	    // Vibrate is called for both the checked and the unchecked state.
	    CarPhy.VibrateManager.Instance().Vibrate();
		
	}
private void  DoChangeGravitySetting (bool data){
		GravityManager.Instance().SetGravity(data);
		GravityManager.Instance().SaveGravity();
	}
private void  DoChangeMusicSetting (bool data){
		PlayerSetting.SetMusicOn(data);
		// Checked maps to 1 and unchecked to 0, and the same value goes to the music player, so
		// the volume changes at once.
		G.MusicMax = (data)? 1 : 0;
		Singleton<BgMusicPlayerManager>.Instance().SetVolume(G.MusicMax);
		
	}
private void  DoChangeSoundSetting (bool data){
		PlayerSetting.SetSoundOn(data);
		// Only the stored flag and G.SoundMax change here; no player is called directly.
		G.SoundMax = (data) ? 1 : 0;
		
	}
public override void  OnCheckBoxChanged (UiCheckBox checkbox){
		DoCheckBoxChange(checkbox);
	}
public override void  Main (){

	}
}
