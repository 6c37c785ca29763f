using UnityEngine;

/// <summary>
/// Makes the objects that menu pages show in their previews (UiRenderTexture).
/// </summary>
public class UiObjectManager
{
	/// <summary>
	/// A car of that id for a preview, or null when no car has that id.
	/// </summary>
	public static CraftObject CreateCraft(int carId)
	{
		CraftData data = CraftDataManager.Instance().GetData(carId);
		if (data == null)
			return null;
		GameObject native = CraftObject.LoadNative(carId, false);
		return new CraftObject(native.transform, data);
	}
}
