/// <summary>
/// Listener of PlayerInfoManager: told when the count of an item (prop, chest) changes.
/// </summary>
public interface IPropertyUpdate
{
	void OnChangeProperty(int propType, int count);
}
