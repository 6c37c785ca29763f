/// <summary>
/// Shows a player name in a race room with a host icon whose right edge is kept at the end of the
/// drawn name text; both setters re-place the icon, so it follows name changes.
/// </summary>
[System.Serializable]
public class UiRaceRoomPlayerHead : UiControl {

	public UiLabel _PlayerName;
	public UiBox _RoomHost;
	
    public override void CreateChild()
    {
        AddChild(_PlayerName);
		AddChild(_RoomHost);
    }
	
	public virtual void SetPlayerName(string name)
	{
		_PlayerName.SetText(name);
		UpdateHostIconPos();
	}
	public virtual void SetHost(bool host)
	{
		_RoomHost.SetVisible(host);
		UpdateHostIconPos();
	}
	private void UpdateHostIconPos()
	{
		if(_RoomHost.IsVisible())
		{
			int textWidth = _PlayerName.GetTextDrawOffset();
			// E.g. a name at x 100 with a draw offset of 80 and an icon 20 wide puts the icon at x
			// 160.
			_RoomHost.SetX(_PlayerName.GetX()+textWidth-_RoomHost.GetWidth());
		}
	}
	
    public override void Main()
    {

    }
	
}
