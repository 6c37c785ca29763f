using System;
using System.Collections.Generic;

/// <summary>
/// What a co-effect is made from: the template to build and its run-time parameters, keyed by
/// name with the target's index at the end ("RTTI_EATargetID0" is the player id of target 0).
/// </summary>
[Serializable]
public class CoEffectDesc
{
	public int mTemplateID;
	public Dictionary<string, int> mRTParamInt = new Dictionary<string, int>();
	public Dictionary<string, uint> mRTParamUInt = new Dictionary<string, uint>();
}
