/*
 * Modal message dialog. CreateChild adds the logo before the text, and ShowMsg sets the label text
 * before showing the dialog modally.
 */
using UnityEngine;
using System;

//UI子系统－UIP－屏蔽消息对话框
[System.Serializable]
public class UipBlockDialog : UiDialog  {
	//Public:
	public UiLabel		mText;
	public UiBox 		mLogo;
	
	//Public:
	
	//Private:
	//Private:
	
	//Begin 公共接口
	
	public override void CreateChild()
	{
		AddControl( mLogo );
		AddControl( mText );
	}
	
	public override void ShowMsg( String text )
	{
		mText.SetText( text );
		ShowModal();
	}
	
	public override void Main()
	{
	}
} // Class:UipBlockDialog
