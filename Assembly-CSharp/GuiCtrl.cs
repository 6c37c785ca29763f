using UnityEngine;

/// <summary>
/// Helpers of the GUI drawing.
/// </summary>
public class GuiCtrl
{
	/// <summary>
	/// Whether the texture's format carries an alpha channel, so that it is drawn alpha-blended.
	/// </summary>
	public static bool HasAlpha(Texture2D texture)
	{
		switch (texture.format)
		{
		case TextureFormat.Alpha8:
		case TextureFormat.ARGB4444:
		case TextureFormat.RGBA32:
		case TextureFormat.ARGB32:
			return true;
		}
		return false;
	}
}
