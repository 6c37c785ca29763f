/*
 * Lists the effect types in a fixed order. GetIndex maps a type's integer value to its position,
 * so SmallJet gives 2 and an unknown value gives -1.
 */
using System;

[System.Serializable]
public class CarEffectType
{
	public static ECAR_EFFECT_TYPE[] LIST = {
		ECAR_EFFECT_TYPE.SpeedUp,
		ECAR_EFFECT_TYPE.SceneSpeedUp,
		ECAR_EFFECT_TYPE.SmallJet
	};
	public static int GetCount()
	{
		return CarEffectType.LIST.Length;	
	}
	public static int GetIndex(int type)
	{
		for(int i=0;i<CarEffectType.LIST.Length;i++){
			if(type == (int)CarEffectType.LIST[i]){
				return i;
			}
		}
		return -1;
	}
}
