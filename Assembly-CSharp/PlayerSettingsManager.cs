using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Typed settings that last, kept in the engine's PlayerPrefs. Booleans and uints are stored as
/// ints, byte arrays as Base64 text, and string dictionaries as "key=value;key=value" text.
/// </summary>
[Serializable]
public class PlayerSettingsManager : Singleton<PlayerSettingsManager>
{
	private const char DICT_ITEM_SEPARATOR = ';';

	private const char DICT_VALUE_SEPARATOR = '=';

	virtual public bool GetBoolean(string key)
	{
		return GetBoolean(key, false);
	}

	virtual public bool GetBoolean(string key, bool defaultVal)
	{
		return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) != 0;
	}

	virtual public void SetBoolean(string key, bool val)
	{
		PlayerPrefs.SetInt(key, val ? 1 : 0);
	}

	virtual public int GetInt(string key, int defaultVal)
	{
		return PlayerPrefs.GetInt(key, defaultVal);
	}

	virtual public void SetInt(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
	}

	virtual public uint GetUInt(string key)
	{
		return unchecked((uint)PlayerPrefs.GetInt(key, 0));
	}

	virtual public void SetUInt(string key, uint val)
	{
		PlayerPrefs.SetInt(key, unchecked((int)val));
	}

	virtual public string GetString(string key, string defaultVal)
	{
		return PlayerPrefs.GetString(key, defaultVal);
	}

	virtual public void SetString(string key, string val)
	{
		PlayerPrefs.SetString(key, val);
	}

	/// <summary>
	/// Null when nothing (or an empty array) was stored under the key.
	/// </summary>
	virtual public byte[] GetByteArray(string key)
	{
		string text = PlayerPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		return Convert.FromBase64String(text);
	}

	virtual public void SetByteArray(string key, byte[] val)
	{
		PlayerPrefs.SetString(key, Convert.ToBase64String(val));
	}

	/// <summary>
	/// The stored dictionary, or defaultDict when nothing was stored. With addMissing, keys of
	/// defaultDict that the stored one lacks are added with their default values.
	/// </summary>
	virtual public Dictionary<string, string> GetDictionary(string key, Dictionary<string, string> defaultDict, bool addMissing)
	{
		string text = PlayerPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(text))
		{
			return defaultDict;
		}
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string item in text.Split(DICT_ITEM_SEPARATOR))
		{
			int pos = item.IndexOf(DICT_VALUE_SEPARATOR);
			if (pos <= 0)
			{
				continue;
			}
			dict[item.Substring(0, pos)] = item.Substring(pos + 1);
		}
		if (addMissing && defaultDict != null)
		{
			foreach (KeyValuePair<string, string> pair in defaultDict)
			{
				if (!dict.ContainsKey(pair.Key))
				{
					dict.Add(pair.Key, pair.Value);
				}
			}
		}
		return dict;
	}

	virtual public void SetDictionary(string key, Dictionary<string, string> dict)
	{
		StringBuilder text = new StringBuilder();
		foreach (KeyValuePair<string, string> pair in dict)
		{
			if (text.Length > 0)
			{
				text.Append(DICT_ITEM_SEPARATOR);
			}
			text.Append(pair.Key).Append(DICT_VALUE_SEPARATOR).Append(pair.Value);
		}
		PlayerPrefs.SetString(key, text.ToString());
	}

	virtual public void Save()
	{
		PlayerPrefs.Save();
	}

	virtual public void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
}
