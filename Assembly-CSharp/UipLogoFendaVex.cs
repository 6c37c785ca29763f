using System;

/// <summary>
/// The maker's logo, shown by GCLogo while the game starts, for its life time.
/// </summary>
[Serializable]
public class UipLogoFendaVex : UiPage
{
	public UiBox		mBackground;
	public UiBox		mLogo;
	/// <summary>
	/// Seconds the logo stays.
	/// </summary>
	public float		mLifeTime = 2f;

	public override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mLogo);
	}

	public virtual float GetLifeTime()
	{
		return mLifeTime;
	}
}
