/// <summary>
/// Listener of GarageManager: told when an attribute of a car was upgraded.
/// </summary>
public interface IUpgradeCar
{
	void OnUpgradeCarLevel(int newLevel, int attrId);
}
