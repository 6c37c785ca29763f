/// <summary>
/// Keys of the currency counters (coins 1, diamonds 2).
/// </summary>
public enum ETaskVirtualCurrencyPort
{
	TVC_GoldCoin = 1,
}
