/*
 * Holds environment presets and drives the ones active for a level. The constructor fills two
 * template lists: hard-coded local reflection fades, and sky box and blended sky box entries read
 * from CSV tables. GetLocalStaticEnvironmentEffectData hands out local templates, while
 * CreateLevelEnvironment turns table ids into new objects, initialises them and queues them in the
 * runtime list. StartRuntimeEnvironment, LateUpdate and StopRuntimEnvironment then call Play,
 * LateUpdate and Stop on every queued entry in list order, and OnBeforeDestory stops and empties
 * that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CarPhy;

[Serializable]
public class EnvironmentEffectManager : Singleton<EnvironmentEffectManager>
{
	/// <summary>
	/// Type codes written to mEnviromentType; lookups match on the code first and then on the
	/// entry's id.
	/// </summary>
	const int LOCAL_REFLECT = 1001;
	const int LOCAL_REVERT_REFLECT = 1002;
	const int GLOBAL_SKYBOX = 1003;
	const int GLOBAL_BLEND_SKYBOX = 1004;
	const int GLOBAL_AMBIENT = 1005;
	const int GLOBAL_FOG = 1006;

	string ENVIRONMENT_TABLE_PATH;
	string SKY_BOX;
	string BLEND_SKY_BOX;
	string Fog;
	string Ambient;
	
	/// <summary>
	/// Local templates built in code, read only through GetLocalStaticEnvironmentEffectData.
	/// </summary>
	List<LocalEnvironmentData> mStaticEnvironmentList;
	/// <summary>
	/// Global templates from the CSV tables; GetTableEnvironment returns new objects built from
	/// these, never the entries themselves.
	/// </summary>
	List<EnvironmentData> mTableEnvironmentList;
	/// <summary>
	/// Objects created for the current level; they get Play, LateUpdate and Stop calls until
	/// OnBeforeDestory clears them.
	/// </summary>
	List<EnvironmentData> mRuntimeEnvironmentList;
	
	public EnvironmentEffectManager()
	{
		ENVIRONMENT_TABLE_PATH = "config/Environment/";
		SKY_BOX = "SkyBox.csv";
		BLEND_SKY_BOX = "Blend_SkyBox.csv";
		Fog = "Fog.csv";
		Ambient = "Ambient.csv";

		mStaticEnvironmentList = new List<LocalEnvironmentData>();
		mTableEnvironmentList = new List<EnvironmentData>();
		mRuntimeEnvironmentList = new List<EnvironmentData>();	
		// Runs last so that all three lists exist before the loaders add to them.
		LoadTable();
	}
	
	public virtual LocalEnvironmentData GetLocalStaticEnvironmentEffectData(int effectType)
	{
		// When the quality settings turn cube map updates off, no local effect is given out, even
		// for a known type.
		EUPDATE_CUBE_MAP_TYPE mapType = QualitySettingManager.Instance().GetCubemapUpdateType();
		if(EUPDATE_CUBE_MAP_TYPE.None == mapType)
		{
			return null;
		}

		for(int i = 0; i < mStaticEnvironmentList.Count; ++i)
		{
			if(mStaticEnvironmentList[i].mEnviromentType == effectType)
			{
				// The first entry with the matching type wins, and its Clone result is returned.
				return mStaticEnvironmentList[i].Clone();
			}
		}
		return null;
	}

	/// <summary>
	/// Each argument is a table id, and 0 skips that kind. Kinds are handled in the order sky box,
	/// blend, ambient, fog; a missing id logs an error and returns at once, so later kinds are not
	/// created while earlier ones stay queued. Calling again appends more entries. For example, (3,
	/// 0, 7, 0) with ambient id 7 absent queues only sky box 3.
	/// </summary>
	public virtual void CreateLevelEnvironment(int normalSkyBox, int blendSkyBox, int ambientColor, int fogColor)
	{
		if(normalSkyBox != 0)
		{
			GlobalEnvironmentData_SkyBox skyBox = GetTableEnvironment(GLOBAL_SKYBOX, normalSkyBox) as GlobalEnvironmentData_SkyBox;

			if(null == skyBox)
			{
				DebugLog.Error("Missing SkyBox-" + normalSkyBox);
				return;
			}
			// Init gets a fresh empty PDTable for each entry.
			skyBox.Init(new PDTable());
			mRuntimeEnvironmentList.Add(skyBox);
		}

		if(blendSkyBox != 0)
		{
			GlobalEnvironmentData_BlendSkyBox blendSkyBox_noparam = GetTableEnvironment(GLOBAL_BLEND_SKYBOX, blendSkyBox) as GlobalEnvironmentData_BlendSkyBox;

			if(null == blendSkyBox_noparam)
			{
				DebugLog.Error("Missing BlendSkyBox-" + blendSkyBox);
				return;
			}
			blendSkyBox_noparam.Init(new PDTable());
			mRuntimeEnvironmentList.Add(blendSkyBox_noparam);
		}

		if(ambientColor != 0)
		{
			GlobalEnvironmentData_Ambient ambient = GetTableEnvironment(GLOBAL_AMBIENT, ambientColor) as GlobalEnvironmentData_Ambient;
			
			if(null == ambient)
			{
				DebugLog.Error("Missing Ambient-" + ambientColor);
				return;
			}
			ambient.Init(new PDTable());
			mRuntimeEnvironmentList.Add(ambient);
		}

		if(fogColor != 0)
		{
			GlobalEnvironmentData_Fog fog = GetTableEnvironment(GLOBAL_FOG, fogColor) as GlobalEnvironmentData_Fog;
			
			if(null == fog)
			{
				DebugLog.Error("Missing Fog-" + fogColor);
				return;
			}
			fog.Init(new PDTable());
			mRuntimeEnvironmentList.Add(fog);
		}
	}

	public virtual void StartRuntimeEnvironment()
	{
		for(int i = 0; i < mRuntimeEnvironmentList.Count; ++i)
		{
			mRuntimeEnvironmentList[i].Play();
		}
	}
	
	public virtual void StopRuntimEnvironment()
	{
		for(int i = 0; i < mRuntimeEnvironmentList.Count; ++i)
		{
			mRuntimeEnvironmentList[i].Stop();
		}
	}
	
	/// <summary>
	/// Scans in list order and, for the first entry matching both type and id, returns a new object
	/// of the matching subclass built from it, so the template object never enters the runtime
	/// list. A type outside the four global codes reaches the default branch, the scan goes on, and
	/// the result is null.
	/// </summary>
	public virtual GlobalEnvironmentData GetTableEnvironment( int type ,int id)
	{
		for(int i =0;i < mTableEnvironmentList.Count;++i)
		{
			if(mTableEnvironmentList[i].mEnviromentType == type && mTableEnvironmentList[i].mID == id)
			{
				switch(type)
				{
				case GLOBAL_BLEND_SKYBOX:
				{
					GlobalEnvironmentData_BlendSkyBox _data = mTableEnvironmentList[i] as GlobalEnvironmentData_BlendSkyBox;
					return new GlobalEnvironmentData_BlendSkyBox(_data);
				}
				case GLOBAL_FOG:
				{
					GlobalEnvironmentData_Fog _data = mTableEnvironmentList[i] as GlobalEnvironmentData_Fog;
					return new GlobalEnvironmentData_Fog(_data);
				}	
				case GLOBAL_AMBIENT:
				{
					GlobalEnvironmentData_Ambient _data = mTableEnvironmentList[i] as GlobalEnvironmentData_Ambient;
					return new GlobalEnvironmentData_Ambient(_data);
				}
				case GLOBAL_SKYBOX:
				{
					GlobalEnvironmentData_SkyBox _data = mTableEnvironmentList[i] as GlobalEnvironmentData_SkyBox;
					return new GlobalEnvironmentData_SkyBox(_data);
				}
				default:
					break;
				}
			}
		}
		return null;
	}
	
	public virtual void LateUpdate(float deltaTime)
	{
		for(int i = 0; i < mRuntimeEnvironmentList.Count; ++i)
		{
			mRuntimeEnvironmentList[i].LateUpdate(deltaTime);
		}
	}
	
	public virtual void OnBeforeDestory()
	{
		StopRuntimEnvironment();
		mRuntimeEnvironmentList.Clear();
	}
	
	void LoadTable()
	{
		// Local presets are added before the tables are read.
		CreateStaticEnv();
		CreateEnvFromParam();
	}
	
	void CreateStaticEnv()
	{
		Create_Local_Reflect();
		Create_Revert_Local_Reflect();
	}
	
	void Create_Local_Reflect()
	{
		// Fades from grey 0.188 to 0.45 with a change time of 0.5; mCurrentColor begins at the
		// start colour.
		LocalEnvironmentData data = new LocalEnvironmentData();
		data.mChangeTime = 0.5f;
		data.mID = 1;
		data.mEnviromentType = LOCAL_REFLECT;
		data.mStartColor = new Color(0.188f,0.188f,0.188f,1);
		data.mCurrentColor = data.mStartColor;
		data.mEndColor = new Color(0.45f,0.45f,0.45f,1);
		mStaticEnvironmentList.Add(data);
	}
	
	void Create_Revert_Local_Reflect()
	{
		// Mirror of the reflect preset: from 0.45 back to 0.188 with the same change time.
		LocalEnvironmentData data = new LocalEnvironmentData();
		data.mChangeTime = 0.5f;
		data.mID = 2;
		data.mEnviromentType = LOCAL_REVERT_REFLECT;
		data.mStartColor = new Color(0.45f,0.45f,0.45f,1);
		data.mCurrentColor = data.mStartColor;
		data.mEndColor = new Color(0.188f,0.188f,0.188f,1);
		mStaticEnvironmentList.Add(data);
	}
	
	void CreateEnvFromParam()
	{
		// Each table is opened, read to the end and closed before the next one is opened.
		Csv csv = new Csv(ENVIRONMENT_TABLE_PATH + SKY_BOX);
		ReadNormalSkyBox(csv);
		csv.Close();
		csv = null;
		
		
		csv = new Csv(ENVIRONMENT_TABLE_PATH + BLEND_SKY_BOX);
		ReadBlendSkyBox(csv);
		csv.Close();
		csv = null;
	}
	
	void ReadNormalSkyBox(Csv csv)
	{
		if(null == csv)
			return;
		while(csv.CanRead())
		{
			// One row per sky box: an int id then the sky path, after which NextLine moves on.
			// Rows with the same id are all kept, and GetTableEnvironment returns the first.
			var id = csv.ReadInt();
			var state1 = csv.ReadString();
			GlobalEnvironmentData_SkyBox data = new GlobalEnvironmentData_SkyBox();
			data.mID = id;
			data.mEnviromentType = GLOBAL_SKYBOX;
			data.mSkyPath = state1;
			mTableEnvironmentList.Add(data);
			csv.NextLine();
		}
	}
	
	void ReadBlendSkyBox(Csv csv)
	{
		if(null == csv)
			return;
		while(csv.CanRead())
		{
			// Row layout is id, sky path, change time, then end blend factor, read in that order.
			var id = csv.ReadInt();
			var path = csv.ReadString();
			var time = csv.ReadFloat();
			var factor = csv.ReadFloat();
			
			GlobalEnvironmentData_BlendSkyBox data = new GlobalEnvironmentData_BlendSkyBox();
			data.mID = id;
			data.mEnviromentType = GLOBAL_BLEND_SKYBOX;
			data.mSkyPath = path;
			data.mChangeTime = time;
			data.mEndBlend = factor;
			mTableEnvironmentList.Add(data);
			csv.NextLine();
		}
	}

public virtual void Main() { }
}
