/*
 * Holds one playable character's data: id, state, display strings, prices, its level within a cap
 * and its skills. Setting the level also pushes it to every skill. Upgrade prices come from
 * per-level lists, and skill queries find the first skill of a given type.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Character  
{
	public Character() {
		mState = ECharacterState.CS_None;
		mName = string.Empty;
		mTexturePath = string.Empty;
		mHeadPicPath = string.Empty;
		mDescribe = string.Empty;
		mCurLevel = 1;
		mMaxLevel = 10;
		mUpgradeGoldPriceList = new List<int>();
		mUpgradeGemPriceList = new List<int>();
		mSkillList = new List<CharacterSkill>();
	}
	public virtual uint GetCharacterID() {
		return mID;
	}
	public virtual void SetCharacterID(uint id) {
		mID = id;
	}
	public virtual ECharacterState GetCharacterState() {
		return mState;
	}
	public virtual void SetCharacterState(ECharacterState state) {
		mState = state;
	}
	public virtual string GetCharacterName() {
		return mName;
	}
	public virtual void SetCharacterName(string name) {
		mName = name;
	}
	public virtual string GetTexturePath() {
		return mTexturePath;
	}
	public virtual void SetTexturePath(string path) {
		mTexturePath = path;
	}
	public virtual string GetHeadPicPath() {
		return mHeadPicPath;
	}
	public virtual void SetHeadPicPath(string path) {
		mHeadPicPath = path;
	}
	public virtual string GetCharacterDescribe() {
		return mDescribe;
	}
	public virtual void SetCharacterDescribe(string describe) {
		mDescribe = describe;
	}
	public virtual int GetGoldPrice() {
		return mGoldPrice;
	}
	public virtual void SetGoldPrice(int price) {
		mGoldPrice = price;
	}
	public virtual int GetGemPrice() {
		return mGemPrice;
	}
	public virtual void SetGemPrice(int price) {
		mGemPrice = price;
	}
	public virtual int GetCurLevel() {
		return mCurLevel;
	}
	/// <summary>
	/// Clamps only from above, so a value of 12 with a cap of 10 becomes 10; the result is also
	/// applied to each skill in the list.
	/// </summary>
	public virtual void SetCurLevel(int level) {
		if (level > mMaxLevel)
			level = mMaxLevel;
		mCurLevel = level;
		var skill = default(CharacterSkill);
		var enumerator = UnityRuntimeServices.GetEnumerator(mSkillList);
		while (enumerator.MoveNext()) {
			skill = ((enumerator.Current) as CharacterSkill);
			skill.SetCurLevel(mCurLevel);
			UnityRuntimeServices.Update(enumerator, skill);
		}
	}
	public virtual int GetMaxLevel() {
		return mMaxLevel;
	}
	public virtual void SetMaxLevel(int level) {
		mMaxLevel = level;
	}
	public virtual int GetSoundID() {
		return mSoundID;
	}
	public virtual void SetSoundID(int id) {
		mSoundID = id;
	}
	public virtual void SetUpgradeGoldPriceList(List<int> priceList) {
		mUpgradeGoldPriceList = priceList;
	}
	public virtual void SetUpgradeGemPriceList(List<int> priceList) {
		mUpgradeGemPriceList = priceList;
	}
	/// <summary>
	/// Returns null for an index at or past the skill count.
	/// </summary>
	public virtual CharacterSkill GetSkillByIndex(int index) {
		if (index < mSkillList.Count)
			return mSkillList[index];
		return null;
	}
	public virtual int GetSkillCount() {
		return mSkillList.Count;
	}
	/// <summary>
	/// Indexes the price list by the current level, so at level 1 it returns element 1. A level
	/// outside the list gives 999999999.
	/// </summary>
	public virtual int GetNextLevelGoldPrice() {
		if (mCurLevel >= 0 && mCurLevel < mUpgradeGoldPriceList.Count)
			return mUpgradeGoldPriceList[mCurLevel];
		return 999999999;
	}
	public virtual int GetNextLevelGemPrice() {
		if (mCurLevel >= 0 && mCurLevel < mUpgradeGemPriceList.Count)
			return mUpgradeGemPriceList[mCurLevel];
		return 999999999;
	}
	public virtual void AddSkill(CharacterSkill skill) {
		mSkillList.Add(skill);
	}
	public virtual bool ReachMaxLevel() {
		// Uses equality rather than comparison, so it is true only at exactly mMaxLevel.
		return mCurLevel == mMaxLevel;
	}
	/// <summary>
	/// True if any skill in the list has the requested type.
	/// </summary>
	public virtual bool CanTriggerSkill(ESkillType skillType) {
		var skill = default(CharacterSkill);
		var enumerator = UnityRuntimeServices.GetEnumerator(mSkillList);
		while (enumerator.MoveNext()) {
			skill = ((enumerator.Current) as CharacterSkill);
			if (skillType == skill.GetSkillType())
				return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the converted current ratio of the first skill of that type, or 0 when the character
	/// has none.
	/// </summary>
	public virtual float GetCurSkillRatio(ESkillType skillType) {
		var skill = default(CharacterSkill);
		var enumerator = UnityRuntimeServices.GetEnumerator(mSkillList);
		while (enumerator.MoveNext()) {
			skill = ((enumerator.Current) as CharacterSkill);
			if (skillType == skill.GetSkillType())
				return skill.ConvertToRealRatio(skill.GetCurRatio());
		}
		return 0;
	}
	public virtual void Main() {
	}
	public uint mID;
	public ECharacterState mState;
	public string mName;
	public string mTexturePath;
	public string mHeadPicPath;
	public string mDescribe;
	public int mGoldPrice;
	public int mGemPrice;
	public int mCurLevel;
	public int mMaxLevel;
	public int mSoundID;
	public List<int> mUpgradeGoldPriceList;
	public List<int> mUpgradeGemPriceList;
	public List<CharacterSkill> mSkillList;
}
