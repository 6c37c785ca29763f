/*
 * Holds the game's playable characters and their skills. They are built from two XML configs and
 * overlaid with saved progress from PlayerSettingsManager. Initialize must run first. Skills load
 * before characters because each character copies its skills out of CharacterSkillList by ID.
 * Saved state and level are then applied on top of the config values, and the selection is
 * restored last because the fallback choice depends on unlock state. Selection is saved whenever
 * SetCurCharacter runs, while unlock and level progress persist only through an explicit
 * SaveCharacterData call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CharacterManager
{
	private static CharacterManager mInstance;

	private readonly string CHARACTER_CFG_PATH = "config/CharacterSys/Characters";

	private readonly string CHARACTER_SKILL_CFG_PATH = "config/CharacterSys/CharacterSkills";

	private readonly string CHARACTER_DATA_KEY = "CharacterData";

	private readonly string CUR_SELECT_CHARACTER_DATA_KEY = "CurSelectCharacter";

	/// <summary>
	/// Keyed by character ID. The index-based lookups below count through its Values enumeration
	/// order, so they agree with each other only while the dictionary is unchanged.
	/// </summary>
	private Dictionary<int, Character> CharacterList = new Dictionary<int, Character>();

	private Dictionary<int, CharacterSkill> CharacterSkillList = new Dictionary<int, CharacterSkill>();

	/// <summary>
	/// The selected character. It stays null when no saved ID matches and no character is owned.
	/// </summary>
	private Character mCurCharacter;

	/// <summary>
	/// The instance is created on the first call and reused afterwards. No locking is done.
	/// </summary>
	public static CharacterManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new CharacterManager();
		}
		return mInstance;
	}

	public virtual void Initialize()
	{
		LoadCharacterSkillCfg();
		LoadCharacterCfg();
		LoadCharacterData();
		LoadSelectCharacter();
		// Runs after saved states are applied, so the achievement gets the restored unlocked count
		// rather than the config defaults.
		AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockRoleCnt, (uint)GetUnlockCharacterCount());
	}

	public virtual Character GetCharacter(int characterID)
	{
		Character result;
		if (!CharacterList.ContainsKey(characterID))
		{
			result = null;
		}
		else
		{
			result = CharacterList[characterID];
		}
		return result;
	}

	/// <summary>
	/// Counts index down to zero while walking Values, so index 2 returns the third enumerated
	/// character. Negative or too-large indexes run off the end and return null.
	/// </summary>
	public virtual Character GetCharacterByIndex(int index)
	{
		foreach (Character value in CharacterList.Values)
		{
			if (index == 0)
			{
				return value;
			}
			index--;
		}
		return null;
	}

	/// <summary>
	/// Mirrors GetCharacterByIndex over the same enumeration, comparing by reference. A character
	/// not in the list also returns 0, the same as the first entry.
	/// </summary>
	public virtual int GetCharacterIndex(Character selCharacter)
	{
		int num = 0;
		foreach (Character value in CharacterList.Values)
		{
			if (value == selCharacter)
			{
				return num;
			}
			num++;
		}
		return 0;
	}

	public virtual CharacterSkill GetCharacterSkill(int skillID)
	{
		CharacterSkill result;
		if (!CharacterSkillList.ContainsKey(skillID))
		{
			result = null;
		}
		else
		{
			result = CharacterSkillList[skillID];
		}
		return result;
	}

	public virtual int GetCharacterCount()
	{
		return CharacterList.Count;
	}

	/// <summary>
	/// Counts only CS_Unlock characters. This is the figure sent to the unlocked-count achievement.
	/// </summary>
	public virtual int GetUnlockCharacterCount()
	{
		int num = 0;
		foreach (Character value in CharacterList.Values)
		{
			if (value.GetCharacterState() == ECharacterState.CS_Unlock)
			{
				num++;
			}
		}
		return num;
	}

	public virtual bool IsOwnedCharacter(int characterID)
	{
		Character character = GetCharacter(characterID);
		return IsOwnedCharacter(character);
	}

	public virtual bool IsOwnedCharacter(Character character)
	{
		return character != null && character.GetCharacterState() == ECharacterState.CS_Unlock;
	}

	public virtual void UnlockCharacter(int characterID)
	{
		Character character = GetCharacter(characterID);
		UnlockCharacter(character);
	}

	/// <summary>
	/// A null character is ignored. The new state lives in memory only and survives a restart only
	/// after SaveCharacterData runs.
	/// </summary>
	public virtual void UnlockCharacter(Character character)
	{
		if (character != null)
		{
			character.SetCharacterState(ECharacterState.CS_Unlock);
			AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockRoleCnt, (uint)GetUnlockCharacterCount());
		}
	}

	/// <summary>
	/// Saves immediately through SaveSelectCharacter. Passing null clears the in-memory selection
	/// but leaves the stored ID as it was.
	/// </summary>
	public virtual void SetCurCharacter(Character character)
	{
		mCurCharacter = character;
		SaveSelectCharacter();
	}

	public virtual Character GetCurCharacter()
	{
		return mCurCharacter;
	}

	public virtual float GetCurCharacterSkillRatio(ESkillType skillType)
	{
		// Returns 0 when no character is selected.
		return (mCurCharacter == null) ? 0f : mCurCharacter.GetCurSkillRatio(skillType);
	}

	/// <summary>
	/// Writes each character as id,state,level joined by '|'. For example, ID 3 (state 1, level 2)
	/// and ID 7 (state 0, level 1) give "3,1,2|7,0,1". The trailing '|' is trimmed.
	/// </summary>
	public virtual void SaveCharacterData()
	{
		string text = string.Empty;
		foreach (Character value in CharacterList.Values)
		{
			if (value != null)
			{
				uint num = (uint)value.GetCharacterState();
				text = text + value.GetCharacterID() + ",";
				text = text + num + ",";
				text = text + value.GetCurLevel() + "|";
			}
		}
		if (text.Length > 0)
		{
			text = text.Remove(text.Length - 1);
		}
		// Encoding.Default is used both here and in LoadCharacterData, so the two must stay in
		// step.
		PlayerSettingsManager.Instance().SetByteArray(CHARACTER_DATA_KEY, System.Text.Encoding.Default.GetBytes(text));
	}

	/// <summary>
	/// Only overrides characters already created by LoadCharacterCfg, so it must run after it.
	/// Unknown IDs are ignored, and characters absent from the save keep their config values.
	/// </summary>
	public virtual void LoadCharacterData()
	{
		byte[] byteArray = PlayerSettingsManager.Instance().GetByteArray(CHARACTER_DATA_KEY);
		if (byteArray == null)
		{
			return;
		}
		string saved = System.Text.Encoding.Default.GetString(byteArray);
		string[] records = saved.Split('|');
		foreach (string text in records)
		{
			string[] fields = text.Split(',');
			// Skips short records, such as the single empty string an empty save splits into. A
			// non-numeric field makes Convert.ToUInt32 throw.
			if (fields.Length < 3)
			{
				continue;
			}
			uint id = Convert.ToUInt32(fields[0]);
			uint state = Convert.ToUInt32(fields[1]);
			uint level = Convert.ToUInt32(fields[2]);
			Character character = GetCharacter((int)id);
			if (character != null)
			{
				character.SetCharacterState((ECharacterState)state);
				character.SetCurLevel((int)level);
			}
		}
	}

	public virtual void SaveSelectCharacter()
	{
		if (mCurCharacter != null)
		{
			PlayerSettingsManager.Instance().SetUInt(CUR_SELECT_CHARACTER_DATA_KEY, mCurCharacter.GetCharacterID());
		}
	}

	public virtual void LoadSelectCharacter()
	{
		// A stored 0, and any value above int.MaxValue (which turns negative in the int cast),
		// falls back to InitDefaultCharacter.
		uint uInt = PlayerSettingsManager.Instance().GetUInt(CUR_SELECT_CHARACTER_DATA_KEY);
		if ((int)uInt <= 0)
		{
			InitDefaultCharacter();
		}
		else
		{
			// If the saved ID is no longer in the config, this selects null and
			// SaveSelectCharacter then writes nothing.
			SetCurCharacter(GetCharacter((int)uInt));
		}
	}

	/// <summary>
	/// Each ELEM's attributes are read before IntoNode moves into its children, and OutNode after
	/// the add returns to the ELEM level for the next FindNode. An ELEM whose IntoNode fails is
	/// skipped.
	/// </summary>
	private void LoadCharacterSkillCfg()
	{
		// Clearing first means a repeated call rebuilds the list instead of appending. A missing
		// or invalid file leaves it empty.
		CharacterSkillList.Clear();
		ConfigXml configXml = new ConfigXml(CHARACTER_SKILL_CFG_PATH);
		if (!configXml.IsValid())
		{
			return;
		}
		if (!configXml.FindNode("SKILLS"))
		{
			return;
		}
		if (!configXml.IntoNode())
		{
			return;
		}
		while (configXml.FindNode("ELEM"))
		{
			uint id = configXml.GetAttrib_UInt("id", 0u);
			uint type = configXml.GetAttrib_UInt("type", 0u);
			int percentRatio = (int)configXml.GetAttrib_UInt("percentRatio", 0u);
			if (!configXml.IntoNode())
			{
				continue;
			}
			CharacterSkill characterSkill = new CharacterSkill();
			characterSkill.SetSkillID(id);
			characterSkill.SetSkillType((ESkillType)type);
			// Any nonzero percentRatio marks the skill as percentage-based. A missing attribute
			// reads as 0.
			characterSkill.SetIsPercentRatio(percentRatio != 0);
			if (configXml.FindNode("CurLevel"))
			{
				characterSkill.SetCurLevel(configXml.GetData_Int(0));
			}
			if (configXml.FindNode("MaxLevel"))
			{
				characterSkill.SetMaxLevel(configXml.GetData_Int(0));
			}
			if (configXml.FindNode("SkillBarWidth"))
			{
				characterSkill.SetSkillBarWidth(configXml.GetData_Int(0));
			}
			if (configXml.FindNode("SkillDesc"))
			{
				characterSkill.SetSkillDesc(configXml.GetData());
			}
			if (configXml.FindNode("SkillNextDesc"))
			{
				characterSkill.SetNextSkillDesc(configXml.GetData());
			}
			if (configXml.FindNode("SkillMaxDesc"))
			{
				characterSkill.SetMaxSkillDesc(configXml.GetData());
			}
			if (configXml.FindNode("AdditionRatioList"))
			{
				characterSkill.SetRatioList(Convert2FloatList(configXml.GetData(), ","));
			}
			// Dictionary.Add throws on a skill ID that appears twice in the config.
			CharacterSkillList.Add((int)characterSkill.GetSkillID(), characterSkill);
			configXml.OutNode();
		}
	}

	private void LoadCharacterCfg()
	{
		CharacterList.Clear();
		ConfigXml configXml = new ConfigXml(CHARACTER_CFG_PATH);
		if (!configXml.IsValid())
		{
			return;
		}
		if (!configXml.FindNode("CHARACTERS"))
		{
			return;
		}
		if (!configXml.IntoNode())
		{
			return;
		}
		while (configXml.FindNode("ELEM"))
		{
			uint id = configXml.GetAttrib_UInt("id", 0u);
			if (!configXml.IntoNode())
			{
				continue;
			}
			Character character = new Character();
			character.SetCharacterID(id);
			if (configXml.FindNode("Name"))
			{
				character.SetCharacterName(configXml.GetData());
			}
			if (configXml.FindNode("State"))
			{
				// This is only the starting state. LoadCharacterData later overwrites it with
				// saved progress.
				character.SetCharacterState((ECharacterState)configXml.GetData_Int(0));
			}
			if (configXml.FindNode("TexturePath"))
			{
				character.SetTexturePath(configXml.GetData());
			}
			if (configXml.FindNode("HeadPicPath"))
			{
				character.SetHeadPicPath(configXml.GetData());
			}
			if (configXml.FindNode("Describe"))
			{
				character.SetCharacterDescribe(configXml.GetData());
			}
			if (configXml.FindNode("GoldPrice"))
			{
				character.SetGoldPrice(configXml.GetData_Int(0));
			}
			if (configXml.FindNode("GemPrice"))
			{
				character.SetGemPrice(configXml.GetData_Int(0));
			}
			if (configXml.FindNode("CurLevel"))
			{
				character.SetCurLevel(configXml.GetData_Int(0));
			}
			if (configXml.FindNode("MaxLevel"))
			{
				character.SetMaxLevel(configXml.GetData_Int(0));
			}
			if (configXml.FindNode("UpgradeGoldPriceList"))
			{
				character.SetUpgradeGoldPriceList(Convert2IntList(configXml.GetData(), ","));
			}
			if (configXml.FindNode("UpgradeGemPriceList"))
			{
				character.SetUpgradeGemPriceList(Convert2IntList(configXml.GetData(), ","));
			}
			if (configXml.FindNode("SkillList"))
			{
				List<int> list = Convert2IntList(configXml.GetData(), ",");
				foreach (int item in list)
				{
					if (CharacterSkillList.ContainsKey(item))
					{
						// Each character receives a Clone instead of the entry held in
						// CharacterSkillList. Skill IDs absent from the skill config are dropped
						// without notice.
						character.AddSkill(CharacterSkillList[item].Clone());
					}
				}
			}
			if (configXml.FindNode("SoundID"))
			{
				character.SetSoundID(configXml.GetData_Int(0));
			}
			// A character ID repeated in the config makes Dictionary.Add throw.
			CharacterList.Add((int)character.GetCharacterID(), character);
			configXml.OutNode();
		}
	}

	/// <summary>
	/// Selects the first owned character in enumeration order. If none is unlocked, mCurCharacter
	/// stays null.
	/// </summary>
	private void InitDefaultCharacter()
	{
		foreach (Character value in CharacterList.Values)
		{
			if (IsOwnedCharacter(value))
			{
				SetCurCharacter(value);
				break;
			}
		}
	}

	/// <summary>
	/// Every character in splitChar acts as a separator and empty pieces are skipped, so "1.5,,2,"
	/// yields [1.5, 2]. InvariantCulture keeps '.' as the decimal point whatever the device locale.
	/// </summary>
	private List<float> Convert2FloatList(string floatStr, string splitChar)
	{
		List<float> list = new List<float>();
		string[] array = floatStr.Split(splitChar.ToCharArray());
		foreach (string text in array)
		{
			if (!string.IsNullOrEmpty(text))
			{
				list.Add(Convert.ToSingle(text, System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		return list;
	}

	/// <summary>
	/// Splits the same way as Convert2FloatList, so "10,20," gives [10, 20], but parses with the
	/// current culture. A non-numeric piece throws.
	/// </summary>
	private List<int> Convert2IntList(string intStr, string splitChar)
	{
		List<int> list = new List<int>();
		string[] array = intStr.Split(splitChar.ToCharArray());
		foreach (string text in array)
		{
			if (!string.IsNullOrEmpty(text))
			{
				list.Add(Convert.ToInt32(text));
			}
		}
		return list;
	}

	public virtual void Main()
	{
	}
}
