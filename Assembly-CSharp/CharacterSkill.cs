/*
 * Holds one skill's id, type, level range, description strings and a list of ratios with one entry
 * per level. Level setters and ratio getters work together: the current level picks the entry to
 * read, and a missing entry reads as 0 rather than throwing. ConvertToRealRatio then turns a
 * stored ratio into the value used, scaling it only when the percent flag is set.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CharacterSkill  
{
	public CharacterSkill() {
		// A new skill starts at level 1 of 10 with an empty ratio list, so every ratio getter
		// returns 0 until ratios are added.
		mSkillType = ESkillType.ST_None;
		mCurLevel = 1;
		mMaxLevel = 10;
		mSkillDesc = string.Empty;
		mNextSkillDesc = string.Empty;
		mMaxSkillDesc = string.Empty;
		mAdditionRatioList = new List<float>();
	}
	public virtual uint GetSkillID() {
		return mID;
	}
	public virtual void SetSkillID(uint id) {
		mID = id;
	}
	public virtual ESkillType GetSkillType() {
		return mSkillType;
	}
	public virtual void SetSkillType(ESkillType type) {
		mSkillType = type;
	}
	public virtual bool IsPercentRatio() {
		return mPercentRatio;
	}
	public virtual void SetIsPercentRatio(bool isPerccent) {
		mPercentRatio = isPerccent;
	}
	public virtual int GetCurLevel() {
		return mCurLevel;
	}
	public virtual void SetCurLevel(int level) {
		// Only the top is capped: with max 10, SetCurLevel(12) stores 10, while 0 or negatives are
		// kept and make GetCurRatio return 0. SetMaxLevel does not re-cap a level already set.
		if (level > mMaxLevel)
			level = mMaxLevel;
		mCurLevel = level;
	}
	public virtual int GetMaxLevel() {
		return mMaxLevel;
	}
	public virtual void SetMaxLevel(int level) {
		mMaxLevel = level;
	}
	public virtual int GetSkillBarWidth() {
		return mSkillBarWidth;
	}
	public virtual void SetSkillBarWidth(int width) {
		mSkillBarWidth = width;
	}
	public virtual string GetSkillDesc() {
		return mSkillDesc;
	}
	public virtual void SetSkillDesc(string desc) {
		mSkillDesc = desc;
	}
	public virtual string GetNextSkillDesc() {
		return mNextSkillDesc;
	}
	public virtual void SetNextSkillDesc(string desc) {
		mNextSkillDesc = desc;
	}
	public virtual string GetMaxSkillDesc() {
		return mMaxSkillDesc;
	}
	public virtual void SetMaxSkillDesc(string desc) {
		mMaxSkillDesc = desc;
	}
	/// <summary>
	/// Ratios are stored per level starting at level 1, so level 3 reads entry [2]; out-of-range
	/// levels give 0.
	/// </summary>
	public virtual float GetCurRatio() {
		var index = checked(mCurLevel - 1);
		if (index >= 0 && index < mAdditionRatioList.Count)
			return mAdditionRatioList[index];
		return 0.0f;
	}
	/// <summary>
	/// The next level's ratio sits at index mCurLevel.
	/// </summary>
	public virtual float GetNextRatio() {
		// At the top level the next index is past the list: with 10 ratios at level 10, index 10
		// is out of range and 0 comes back.
		if (mCurLevel >= 0 && mCurLevel < mAdditionRatioList.Count)
			return mAdditionRatioList[mCurLevel];
		return 0.0f;
	}
	public virtual float GetFirstRatio() {
		if (0 < mAdditionRatioList.Count)
			return mAdditionRatioList[0];
		return 0.0f;
	}
	public virtual float GetLastRatio() {
		if (0 < mAdditionRatioList.Count)
			return mAdditionRatioList[checked(mAdditionRatioList.Count - 1)];
		return 0.0f;
	}
	/// <summary>
	/// Percent ratios are stored as whole numbers, so 15 becomes 0.15.
	/// </summary>
	public virtual float ConvertToRealRatio(float orgRatio) {
		if (IsPercentRatio())
			orgRatio /= 100;
		return orgRatio;
	}
	public virtual void AddRatio(float ratio) {
		mAdditionRatioList.Add(ratio);
	}
	public virtual void SetRatioList(List<float> ratioList) {
		// The caller's list object is kept as it is, so later changes to that list show up here.
		mAdditionRatioList = ratioList;
	}
	/// <summary>
	/// A driver's own copy of this skill, so that its level is set apart from other drivers' copies.
	/// </summary>
	public virtual CharacterSkill Clone() {
		// MemberwiseClone copies field values only, so the clone and the original share one ratio
		// list, and AddRatio on either is seen by both.
		return (CharacterSkill)MemberwiseClone();
	}
	public virtual void Main() {
	}
	public uint mID;
	public ESkillType mSkillType;
	public bool mPercentRatio;
	public int mCurLevel;
	public int mMaxLevel;
	public int mSkillBarWidth;
	public string mSkillDesc;
	public string mNextSkillDesc;
	public string mMaxSkillDesc;
	public List<float> mAdditionRatioList;
}
