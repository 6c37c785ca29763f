/// <summary>
/// How the cars' reflection cube maps are kept: None leaves them to the real-time updater
/// (RealTimeCubeMapManager), LOW_SPEC uses the fixed low-spec maps and the static reflection fades.
/// </summary>
public enum EUPDATE_CUBE_MAP_TYPE
{
	None,
	LOW_SPEC,
}
