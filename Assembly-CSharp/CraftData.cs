using System;
using UnityEngine;

/// <summary>
/// One car as config/Craft/CraftData describes it: its id, name and text, its logo, its class
/// (1 to 4) and its price with the currency it is paid in (1 coins, 2 gems).
/// </summary>
[Serializable]
public class CraftData
{
	public int		mID;
	public string	mDisplayName;
	public string	mCarDesc;
	public string	mLogo;
	public int		mMoneyUnit;
	public int		mCarPrice;
	public int		mCarClass;

	public virtual int GetID()
	{
		return mID;
	}

	public virtual string GetDisplayName()
	{
		return mDisplayName;
	}

	public virtual string GetCarDesc()
	{
		return mCarDesc;
	}

	public virtual Texture2D GetLogo()
	{
		return ObjectLoader.LoadTexture2D(mLogo);
	}

	public virtual int GetMoneyUnit()
	{
		return mMoneyUnit;
	}
}
