/// <summary>
/// Listener of PrivilegeManager: told when the double reward was bought.
/// </summary>
public interface IDoubleReward
{
	void OnPurchaseDoubleReward(bool isFinished);
}
