/// <summary>
/// A game control (GameCtrl in IGameCtrl.cs): the main menu or one race mode, run by
/// GameCtrlManager from the load of its level to the load of the next control's.
/// </summary>
public interface IGameCtrl
{
}
