/*
 * Keeps per-player car exhaust effects in a table keyed by player id. InitEffects asks the player
 * manager for all players and builds a set of effect units for each one; only the host player gets
 * units. It then plays and stops every unit once, and loads and destroys two prop effects.
 * PlayEffect, PlayEffectByTime and StopEffect map an effect type to an index in a player's unit
 * array. Update ticks every individual effect each frame while a game mode is active, and Clear
 * terminates all units and empties the table.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarEffectManager  
{
	public CarEffectManager() {
		mDictCarEffect = new Dictionary<int, CarEffectUnit>();
	}
	static CarEffectManager() {
		mInstance = null;
	}
	/// <summary>
	/// Creates the shared instance on the first call and returns that same object on every later
	/// call.
	/// </summary>
	public static CarEffectManager Instance() {
		if (mInstance == null)
			mInstance = new CarEffectManager();
		return mInstance;
	}
	/// <summary>
	/// Calls Terminate on each unit of every stored set before dropping all entries, so InitEffects
	/// has to run again before any effect can play.
	/// </summary>
	public virtual void Clear() {
		var playerId = default(int);
		var enumerator = UnityRuntimeServices.GetEnumerator(mDictCarEffect.Keys);
		while (enumerator.MoveNext()) {
			playerId = RuntimeServices.UnboxInt32(enumerator.Current);
			if (mDictCarEffect[playerId] != null && mDictCarEffect[playerId].mUnits != null) {
				for (var i = 0; i < mDictCarEffect[playerId].mUnits.Length; i = checked(i + 1)) {
					mDictCarEffect[playerId].mUnits[i].Terminate();
					UnityRuntimeServices.Update(enumerator, playerId);
				}
			}
		}
		mDictCarEffect.Clear();
	}
	/// <summary>
	/// Does nothing for an unknown player, for a set with no unit array, or when
	/// CarEffectType.GetIndex gives an index outside that array.
	/// </summary>
	public virtual void PlayEffect(int playerId, int effectType) {
		if (mDictCarEffect.ContainsKey(playerId)) {
			if (mDictCarEffect[playerId].mUnits == null)
				return;
			// Units are stored in creation order (speed-up, small jet, scene speed-up), so if an
			// earlier creator returned null the later units shift down and the index points at a
			// different unit.
			var idx = CarEffectType.GetIndex(effectType);
			if (idx < 0 || idx >= mDictCarEffect[playerId].mUnits.Length)
				return;
			mDictCarEffect[playerId].mUnits[idx].Play();
		}
	}
	public virtual void PlayEffectByTime(int playerId, int effectType, float time) {
		if (mDictCarEffect.ContainsKey(playerId)) {
			if (mDictCarEffect[playerId].mUnits == null)
				return;
			var idx = CarEffectType.GetIndex(effectType);
			if (idx < 0 || idx >= mDictCarEffect[playerId].mUnits.Length)
				return;
			// The new duration is set before Play so that this play uses it.
			mDictCarEffect[playerId].mUnits[idx].UpdateEffectTime(time);
			mDictCarEffect[playerId].mUnits[idx].Play();
		}
	}
	public virtual void StopEffect(int playerId, int effectType) {
		if (mDictCarEffect.ContainsKey(playerId)) {
			if (mDictCarEffect[playerId].mUnits == null)
				return;
			var idx = CarEffectType.GetIndex(effectType);
			if (idx < 0 || idx >= mDictCarEffect[playerId].mUnits.Length)
				return;
			mDictCarEffect[playerId].mUnits[idx].Stop();
		}
	}
	/// <summary>
	/// Precreated only walks the table, so it must run after every player has had
	/// CreateEffectToPlayer applied.
	/// </summary>
	public virtual void InitEffects() {
		var plrs = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		if (null == plrs)
			return;
		for (var i = 0; i < plrs.Length; i = checked(i + 1))
			CreateEffectToPlayer(plrs[i]);
		Precreated();
	}
	public virtual void Update(float deltaTime) {
		// While the control mode is NotPlaying the whole pass is skipped, so effect timers do not
		// advance.
		if (EGameCtrlMode.NotPlaying == Singleton<GameCtrlManager>.Instance().GetCurMode())
			return;
		var playerId = default(int);
		var j = default(int);
		var enumerator = UnityRuntimeServices.GetEnumerator(mDictCarEffect.Keys);
		while (enumerator.MoveNext()) {
			playerId = RuntimeServices.UnboxInt32(enumerator.Current);
			if (mDictCarEffect[playerId] != null && mDictCarEffect[playerId].mUnits != null) {
				for (var i = 0; i < mDictCarEffect[playerId].mUnits.Length; i = checked(i + 1))
					if (mDictCarEffect[playerId].mUnits[i].mEffects != null) {
						for (j = 0; j < mDictCarEffect[playerId].mUnits[i].mEffects.Length; j = checked(j + 1))
							if (mDictCarEffect[playerId].mUnits[i].mEffects[j] != null) {
								mDictCarEffect[playerId].mUnits[i].mEffects[j].Update(deltaTime);
								UnityRuntimeServices.Update(enumerator, playerId);
							}
					}
			}
		}
	}
	/// <summary>
	/// Plays and then stops each unit that has an effect array, one unit at a time. It then loads
	/// the two prop effects by path and destroys each loaded object straight away.
	/// </summary>
	private void Precreated() {
		var playerId = default(int);
		var enumerator = UnityRuntimeServices.GetEnumerator(mDictCarEffect.Keys);
		while (enumerator.MoveNext()) {
			playerId = RuntimeServices.UnboxInt32(enumerator.Current);
			if (mDictCarEffect[playerId] != null && mDictCarEffect[playerId].mUnits != null)
				for (var i = 0; i < mDictCarEffect[playerId].mUnits.Length; i = checked(i + 1))
					if (mDictCarEffect[playerId].mUnits[i].mEffects != null) {
						mDictCarEffect[playerId].mUnits[i].Play();
						UnityRuntimeServices.Update(enumerator, playerId);
						mDictCarEffect[playerId].mUnits[i].Stop();
						UnityRuntimeServices.Update(enumerator, playerId);
					}
		}
		var bzGo = ObjectLoader.LoadGameObject("Effect/Prop/BaoZha/BaoZha");
		if (bzGo)
			UnityEngine.Object.Destroy(bzGo);
		var hhGo = ObjectLoader.LoadGameObject("Effect/Prop/HuDun/HuDun");
		if (hhGo)
			UnityEngine.Object.Destroy(hhGo);
	}
	/// <summary>
	/// Non-host players get no units. When the list stays empty, the method returns without adding
	/// or replacing anything, so any earlier entry for that id is kept.
	/// </summary>
	private void CreateEffectToPlayer(Player player) {
		if (null == player)
			return;
		var playerCraftObject = player.GetPlayerCraft();
		if (null == playerCraftObject)
			return;
		var units = new System.Collections.Generic.List<EffectUnit>();
		var tempUnit = default(EffectUnit);
		if (player.IsHost()) {
			tempUnit = CreateSpeedUpEffect(playerCraftObject);
			if (null != tempUnit)
				units.Add(tempUnit);
			tempUnit = CreateSmallJetEffect(playerCraftObject);
			if (null != tempUnit)
				units.Add(tempUnit);
			tempUnit = CreateSceneSpeedUpEffect(playerCraftObject);
			if (null != tempUnit)
				units.Add(tempUnit);
		}
		var carEffectUnit = default(CarEffectUnit);
		if (0 < units.Count) {
			carEffectUnit = new CarEffectUnit();
			carEffectUnit.mUnits = units.ToArray();
		} else
			return;
		var playerId = player.GetPlayerId();
		// A repeated player id replaces the stored set, because Add would throw on a duplicate
		// key.
		if (mDictCarEffect.ContainsKey(playerId))
			mDictCarEffect[playerId] = carEffectUnit;
		else
			mDictCarEffect.Add(playerId, carEffectUnit);
	}
	/// <summary>
	/// Makes one slot per child of the TailPipe node and fills slot i from the child named
	/// Pipe(i+1); with three children, Pipe1 to Pipe3 fill slots 0 to 2. A child with any other
	/// name leaves its slot null. Logs and returns null when TailPipe is not found.
	/// </summary>
	private EffectUnit CreateSpeedUpEffect(CraftObject craftObject) {
		if (null == craftObject)
			return null;
		var newUnit = new EffectUnit();
		newUnit.mEffectType = 1;
		var bindNode = craftObject.FindNode(mEffectRootStr + "TailPipe");
		if (!bindNode) {
			DebugLog.Error(mEffectRootStr + "TailPipe");
			return null;
		}
		var effectUnit = new SpeedUpEffect[bindNode.childCount];
		for (var i = 0; i < bindNode.childCount; i = checked(i + 1)) {
			// 设置特效
			var effectTranObj = bindNode.Find("Pipe" + (i + 1));
			if (!effectTranObj) {
				continue;
			}
			var newEffectGo = ObjectLoader.LoadGameObject("CarEffect/jiasuweihuo");
			if (newEffectGo) {
				effectUnit[i] = new SpeedUpEffect();
				effectUnit[i].SetNative(newEffectGo);
				effectUnit[i].SetShow(false);
				effectUnit[i].AttachTo(effectTranObj);
			}
		}
		newUnit.mEffects = effectUnit;
		return newUnit;
	}
	/// <summary>
	/// Builds the same layout as CreateSpeedUpEffect, but gives each effect a 2-second mLifeTime.
	/// </summary>
	private EffectUnit CreateSceneSpeedUpEffect(CraftObject craftObject) {
		if (null == craftObject)
			return null;
		var newUnit = new EffectUnit();
		newUnit.mEffectType = 1;
		var bindNode = craftObject.FindNode(mEffectRootStr + "TailPipe");
		if (!bindNode) {
			DebugLog.Error(mEffectRootStr + "TailPipe");
			return null;
		}
		var effectUnit = new SpeedUpEffect[bindNode.childCount];
		for (var i = 0; i < bindNode.childCount; i = checked(i + 1)) {
			// 设置特效
			var effectTranObj = bindNode.Find("Pipe" + (i + 1));
			if (!effectTranObj) {
				continue;
			}
			var newEffectGo = ObjectLoader.LoadGameObject("CarEffect/jiasuweihuo");
			if (newEffectGo) {
				effectUnit[i] = new SpeedUpEffect();
				effectUnit[i].SetNative(newEffectGo);
				effectUnit[i].SetShow(false);
				effectUnit[i].mLifeTime = 2f;
				effectUnit[i].AttachTo(effectTranObj);
			}
		}
		newUnit.mEffects = effectUnit;
		return newUnit;
	}
	/// <summary>
	/// Builds the same layout again, with a 0.5-second mLifeTime on each effect.
	/// </summary>
	private EffectUnit CreateSmallJetEffect(CraftObject craftObject) {
		if (null == craftObject)
			return null;
		var newUnit = new EffectUnit();
		newUnit.mEffectType = 1;
		var bindNode = craftObject.FindNode(mEffectRootStr + "TailPipe");
		if (!bindNode) {
			DebugLog.Error(mEffectRootStr + "TailPipe");
			return null;
		}
		var effectUnit = new SpeedUpEffect[bindNode.childCount];
		for (var i = 0; i < bindNode.childCount; i = checked(i + 1)) {
			// 设置特效
			var effectTranObj = bindNode.Find("Pipe" + (i + 1));
			if (!effectTranObj) {
				continue;
			}
			var newEffectGo = ObjectLoader.LoadGameObject("CarEffect/jiasuweihuo");
			if (newEffectGo) {
				effectUnit[i] = new SpeedUpEffect();
				effectUnit[i].SetNative(newEffectGo);
				effectUnit[i].SetShow(false);
				effectUnit[i].mLifeTime = 0.5f;
				effectUnit[i].AttachTo(effectTranObj);
			}
		}
		newUnit.mEffects = effectUnit;
		return newUnit;
	}
	public virtual void Main() {
	}
	/// <summary>
	/// Path prefix searched on the craft; appending TailPipe gives the bind node for every effect.
	/// </summary>
	public const string mEffectRootStr = "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/";
	private static CarEffectManager mInstance;
	/// <summary>
	/// Maps player id to that player's effect set; only players that received at least one unit
	/// have an entry.
	/// </summary>
	private Dictionary<int, CarEffectUnit> mDictCarEffect;
}
