/*
 * Shows a player row with a background, a ping value rendered as a number, and the player's name.
 * The setters pass values to the child controls, and Draw renders all three inside a group placed
 * at this control's rect.
 */
using UnityEngine;

  /// <summary>
/// 玩家信息
/// </summary>
[System.Serializable]
public class UiPlayerRank : UiControl {
	public UiBox _backgroundImage;  //背景图
	public UiNumber  _pingImage;   //显示延迟的数字
	public UiLabel _playerName;//玩家名字

	//------------------UiControl---------------------------
	public UiPlayerRank()
	{
	}
	//------------------------------------------------------
	//-----------------UiRankInterface----------------------
	virtual public void SetPingValue(int val) { _pingImage.SetCurValue(val); }
	virtual public void SetPlayerName(string name) {  _playerName.SetText(name); }
	//------------------------------------------------------ 
	//--------------- GUI -------------------------        
  
	protected override void Draw(UiRenderState renderState)
	{
		// Draws only during the repaint event, so layout and input events produce no output here.
		if(Event.current.type != EventType.Repaint)
			return;

		// Children are drawn in the group's local coordinates, with the background first so the
		// number and name appear over it.
		GUI.BeginGroup(this.GetRect());
		_backgroundImage.Render(renderState);
		_pingImage.Render(renderState);
		_playerName.Render(renderState);                                                       
	
		GUI.EndGroup();									
	}
	public override void Main()
	{
	}
}
