/*
 * Builds a CareerData for one career level from an XML file, with one CareerChildData per Level
 * node holding match, map, lap, AI and reward settings; lock flags come from the level index and
 * from saved player settings.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GameConfigHelper
{
	/// <summary>
	/// Returns null when the file is not valid. Index 0 is unlocked and any other index locked. A
	/// Level node lacking LevelData, LevelDetails, AI or RewardList is left out of the result after
	/// ResetPos.
	/// </summary>
	public static CareerData ReadConfigForGameMatch(string path, string key, int index)
	{
		ConfigXml xml = new ConfigXml(path);
		if(!xml.IsValid())
		{
			return null;
		}

		List<CareerChildData> list = new List<CareerChildData>();
		
		CareerData data = new CareerData();
		data.mLevel = index;
		data.mIsLock = (index == 0 ? false : true);
		
		if( xml.FindChildNode("LevelCount") )
			data.mChildCount = xml.GetChildData_Int();
		
		while( xml.FindChildNode("Level") )
		{
			if(!xml.IntoNode())
				continue;
			
			CareerChildData child_data = new CareerChildData();
			child_data.mCareerLevel = index;
			// The id attribute is 1-based and defaults to 1, so a missing id gives child 0, which
			// is always unlocked; other children read their lock flag under the key composed from
			// key, index and child id.
			child_data.mChildId = xml.GetAttrib_Int("id", 1)-1;
			child_data.mIsLock = child_data.mChildId != 0 ? LoadSubLevelIsLock(key, index, child_data.mChildId) : false;
			child_data.mMatchType = xml.GetAttrib_Int("matchType");
			// Any non-zero direction gives true.
			child_data.mIsForward = Convert.ToBoolean(xml.GetAttrib_Int("direction"));
			child_data.mDirectorId = xml.GetAttrib_Int("directorId");
			if(!xml.FindAndEnterNode("LevelData"))
			{
				xml.ResetPos();
				continue;
			}

			child_data.mRecommandScores = xml.GetAttrib_Int("recommandScore");

			child_data.mMapId = xml.GetAttrib_Int("mapId");
			child_data.mMapName = xml.GetAttrib_String("mapName");
			child_data.mMapDesc = xml.GetAttrib_String("desc");

			if(!xml.FindAndEnterNode("LevelDetails"))
			{
				xml.ResetPos();
				continue;
			}

			child_data.mLap = xml.GetAttrib_Int("lap");
			child_data.mTime = xml.GetAttrib_FloatArray("time", 0f);
			
			if(!xml.FindAndEnterNode("AI"))
			{
				xml.ResetPos();
				continue;
			}
			int index_ai = 0;
			CareerLevelData prop = new CareerLevelData();
			// count sizes the three AI arrays and each AIDetails child fills the next slot in
			// order, with backSpeedUp defaulting to 1.0; with count 0 the arrays stay unset.
			int count = xml.GetAttrib_Int("count");
			
			prop.mAiCount = count;
			if(count > 0)
			{
				prop.mAiSpeed = new float[count];
				prop.mAiCarList = new int[count];
				prop.mAiBehindAdd = new float[count];
				
				while( xml.FindChildNode("AIDetails") )
				{
					prop.mAiCarList[index_ai] = xml.GetChildAttrib_Int("id");
					prop.mAiSpeed[index_ai] = xml.GetChildAttrib_Float("speed");
					prop.mAiBehindAdd[index_ai] = xml.GetChildAttrib_Float("backSpeedUp", 1.0f);
					++index_ai;
				}		
			}
			// Leaves the AI node before RewardList is looked up.
			xml.OutNode();
			child_data.mCareerLevelData = prop;
			
			if(!xml.FindAndEnterNode("RewardList"))
			{
				xml.ResetPos();
				continue;
			}
			
			child_data.mRewardCount = xml.GetAttrib_Int("count");
			if(child_data.mRewardCount > 0)
			{
				index_ai = 0;
				child_data.mReward = new int[child_data.mRewardCount];
				while( xml.FindChildNode("Reward") )
				{
					child_data.mReward[index_ai] = xml.GetChildData_Int();
					++index_ai;
				}
			}			
			list.Add(child_data);
			// Four exits climb out of RewardList, LevelDetails, LevelData and Level, returning to
			// the depth where the next Level node is searched for.
			xml.OutNode();
			xml.OutNode();
			xml.OutNode();
			xml.OutNode();
		}
		
		data.mChildData = list.ToArray();
		return data;
	}

	private static bool LoadSubLevelIsLock(string keyWord, int levelId, int childId)
	{
		string key;
		key = StringEx.ComposeString(keyWord, levelId, childId);
		return PlayerSettingsManager.Instance().GetBoolean(key);
	}
public virtual void Main() { }
}
