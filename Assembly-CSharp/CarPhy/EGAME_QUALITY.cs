namespace CarPhy
{
	/// <summary>
	/// Graphics quality levels of the device.
	/// </summary>
	public enum EGAME_QUALITY
	{
		LOW,
		MEDIUM,
		HIGH,
	}
}
