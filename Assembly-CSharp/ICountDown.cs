/// <summary>
/// A time-limit page (UipSurvival, UipEliminate) tells its listener when its time has run out.
/// </summary>
public interface ICountDown
{
	void CountEnd();
}
