/// <summary>
/// The start countdown (UipGameCountDown) tells its listener when the race starts.
/// </summary>
public interface INotifyMatchBeginCountDown
{
	void OnMatchBeginCountDown();
}
