/// <summary>
/// Key of the match counters that every mode adds to.
/// </summary>
public enum ETaskMatchType
{
	TMP_General = 15,
}
