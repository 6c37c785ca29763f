using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes, times and deletes the scene's effects. A life-time effect is the prefab
/// Effect/LifeTime/&lt;name&gt; placed at a point for a given time; a co-effect is built from a template
/// of config/Effect/CoEffect.csv (template id, prefab, life; a negative life lasts until deleted)
/// and sits on the car of its target player. Ids start at 1: 0 means no effect was made.
/// </summary>
[Serializable]
public class EffectManager : Singleton<EffectManager>
{
	private const string LIFE_TIME_EFFECT_PATH = "Effect/LifeTime/";
	private const string CO_EFFECT_TABLE_PATH = "config/Effect/CoEffect.csv";
	private const string TARGET_ID_0 = "RTTI_EATargetID0";

	private Dictionary<int, string> mCoEffectPaths = new Dictionary<int, string>();
	private Dictionary<int, float> mCoEffectLifeTimes = new Dictionary<int, float>();
	private Dictionary<int, Effect> mEffects = new Dictionary<int, Effect>();
	private List<int> mDeadEffects = new List<int>();
	private int mLastId;

	public EffectManager()
	{
		Csv csv = new Csv(CO_EFFECT_TABLE_PATH);
		while (csv.CanRead())
		{
			int templateId = csv.ReadInt();
			mCoEffectPaths[templateId] = csv.ReadString();
			mCoEffectLifeTimes[templateId] = csv.ReadFloat();
			csv.NextLine();
		}
		csv.Close();
	}

	/// <summary>
	/// The effect stands at pos with its up along normal (when one is given) and is deleted once
	/// life seconds have passed.
	/// </summary>
	virtual public int CreateLifeTimeEffect(string name, Vector3 pos, Vector3 normal, float life)
	{
		GameObject go = ObjectLoader.LoadGameObject(LIFE_TIME_EFFECT_PATH + name);
		if (go == null)
			return 0;
		go.transform.position = pos;
		if (normal != Vector3.zero)
			go.transform.up = normal;
		return AddEffect(go, life, null);
	}

	/// <summary>
	/// An unknown template makes nothing. The effect goes on the car of target 0 when that player
	/// is in the race.
	/// </summary>
	virtual public int CreateCoEffect(CoEffectDesc desc)
	{
		string path;
		if (!mCoEffectPaths.TryGetValue(desc.mTemplateID, out path))
			return 0;
		GameObject go = ObjectLoader.LoadGameObject(path);
		if (go == null)
			return 0;
		int id = AddEffect(go, mCoEffectLifeTimes[desc.mTemplateID], desc);
		uint targetId;
		if (desc.mRTParamUInt.TryGetValue(TARGET_ID_0, out targetId))
		{
			Player player = Singleton<PlayerManager>.Instance().GetPlayer((int)targetId);
			if (player != null && player.GetPlayerCraft() != null)
				mEffects[id].AttachTo(player.GetPlayerCraft().GetCarNode());
		}
		return id;
	}

	/// <summary>
	/// Whether a co-effect of this template aimed at this player is still alive.
	/// </summary>
	virtual public bool IsCoEffectKindExist(int templateId, uint playerId)
	{
		foreach (Effect effect in mEffects.Values)
		{
			CoEffectDesc desc = effect.GetDesc();
			uint targetId;
			if (desc != null && desc.mTemplateID == templateId
				&& desc.mRTParamUInt.TryGetValue(TARGET_ID_0, out targetId) && targetId == playerId)
			{
				return true;
			}
		}
		return false;
	}

	virtual public Effect GetEffect(int id)
	{
		Effect effect = null;
		mEffects.TryGetValue(id, out effect);
		return effect;
	}

	virtual public void DeleteEffect(int id)
	{
		Effect effect = null;
		if (mEffects.TryGetValue(id, out effect))
		{
			effect.Destroy();
			mEffects.Remove(id);
		}
	}

	virtual public void Update(float deltaTime)
	{
		foreach (KeyValuePair<int, Effect> pair in mEffects)
		{
			if (!pair.Value.Update(deltaTime))
				mDeadEffects.Add(pair.Key);
		}
		foreach (int id in mDeadEffects)
			DeleteEffect(id);
		mDeadEffects.Clear();
	}

	/// <summary>
	/// Effects belong to the scene they were made in.
	/// </summary>
	virtual public void OnChangeScene()
	{
		foreach (Effect effect in mEffects.Values)
			effect.Destroy();
		mEffects.Clear();
	}

	private int AddEffect(GameObject go, float life, CoEffectDesc desc)
	{
		int id = ++mLastId;
		mEffects.Add(id, new Effect(go, life, desc));
		return id;
	}
}
