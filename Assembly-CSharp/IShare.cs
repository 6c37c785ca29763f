/// <summary>
/// Listener of ShareManager: told when a share was rewarded.
/// </summary>
public interface IShare
{
	void OnShareSuccess();
}
