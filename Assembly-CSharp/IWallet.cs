/// <summary>
/// Listener of WalletManager: told when the coin or gem balance changes and how a gold exchange
/// ended.
/// </summary>
public interface IWallet
{
	void OnChangeWallet(int curValue);
	void OnChangeGem(int curValue);
	void OnExchangeGoldSuccess(int curValue);
	void OnExchangeGoldFail();
}
