using System;

/// <summary>
/// The name the game controls and cameras use for a typed key/value table: PDTable's storage and
/// accessors, plus the flag reader the cameras call. A flag is kept as an int entry (0 is false).
/// </summary>
[Serializable]
public class ParamTable : PDTable
{
	virtual public bool GetBool(string key)
	{
		return GetInt(key) != 0;
	}
}
