/// <summary>
/// Keys of the match counters by play mode (normal speed counts under 9, survival 10, rank 13,
/// gold 14).
/// </summary>
public enum ETaskMatchPlayMode
{
	TMPM_Elimination = 11,
}
