/// <summary>
/// Ids of the camera parameter tables that AnimCameraManager hands out.
/// </summary>
public enum EParamTableType
{
	T_StartARoundCamera = 10001,
}
