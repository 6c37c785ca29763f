/// <summary>
/// Listener of GarageManager: told when the number of owned cars changes.
/// </summary>
public interface IOwnCar
{
	void OnChangeCarCount(int curValue);
}
