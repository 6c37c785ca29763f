using System;
using UnityEngine;

/// <summary>
/// A car in the scene: its root object (the native), its data, the model nodes the code looks up
/// (car node, model node, body node), its tail, boost-tail and wind effects, and where it stands.
/// Car models are not shipped: the placeholder prefab holds only the nodes and the collider.
/// </summary>
[Serializable]
public class CraftObject
{
	public const string CRAFT_PREFAB = "Prefabs/Craft";
	protected const string CAR_NODE = "Scene Root/ROOT/carbone";
	protected const string CAR_MAIN = "Scene Root/ROOT/carbone/MODE";
	protected const string CAR_BODY = "Scene Root/ROOT/carbone/MODE/carmode/carbody";
	protected const string EFFECT_WEIYAN = "Effect/Craft/WeiYan/WeiYan";
	protected const string EFFECT_JIASUWEIBU = "Effect/Craft/JiaSuWeiBu/JiaSuWeiBu";
	protected const string EFFECT_ZHUANGFENG = "Effect/Craft/ZhuangFeng/ZhuangFeng";

	protected Transform mNative;
	protected CraftData mNativeData;
	protected Transform mCarNode;
	protected Transform mCarMain;
	protected Transform mCarBody;
	protected float mCenterOffset;
	protected GameObject mEffectWeiYan;
	protected GameObject mEffectJiaSuWeiBu;
	protected GameObject mEffectZhuangFeng;

	public CraftObject(Transform native, CraftData craftData)
	{
		mNative = native;
		mNativeData = craftData;
		mCarNode = FindNode(CAR_NODE);
		mCarMain = FindNode(CAR_MAIN);
		mCarBody = FindNode(CAR_BODY);
	}

	/// <summary>
	/// Makes the root object of a car from the placeholder prefab, named after the car id; kept
	/// across level loads when asked.
	/// </summary>
	public static GameObject LoadNative(int carId, bool dontDestroyOnLoad)
	{
		GameObject go = ObjectLoader.LoadGameObject(CRAFT_PREFAB);
		go.name = "Craft" + carId;
		if (dontDestroyOnLoad)
			UnityEngine.Object.DontDestroyOnLoad(go);
		return go;
	}

	public virtual Transform GetNative()
	{
		return mNative;
	}

	public virtual GameObject GetNativeObj()
	{
		return mNative.gameObject;
	}

	public virtual CraftData GetNativeData()
	{
		return mNativeData;
	}

	public virtual Transform FindNode(string path)
	{
		return mNative.Find(path);
	}

	public virtual Transform GetCarNode()
	{
		return mCarNode;
	}

	public virtual Transform GetCarMain()
	{
		return mCarMain;
	}

	public virtual Transform GetCarBodyNode()
	{
		return mCarBody;
	}

	/// <summary>
	/// Raises the model node by the offset above the car's root.
	/// </summary>
	public virtual void SetCenterOffset(float offset)
	{
		mCenterOffset = offset;
		if (mCarMain != null)
		{
			Vector3 pos = mCarMain.localPosition;
			pos.y = offset;
			mCarMain.localPosition = pos;
		}
	}

	/// <summary>
	/// Shows or hides the car in the race: every renderer and collider under it, and its tail
	/// effect.
	/// </summary>
	public virtual void ShowFeature(bool show)
	{
		Renderer[] renderers = mNative.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; ++i)
			renderers[i].enabled = show;
		Collider[] colliders = mNative.GetComponentsInChildren<Collider>(true);
		for (int i = 0; i < colliders.Length; ++i)
			colliders[i].enabled = show;
		if (!show)
			DeleteEffectWeiYan();
	}

	public virtual void ResetModelDirection(Vector3 dir)
	{
		mNative.rotation = Quaternion.LookRotation(dir);
	}

	public virtual void ResetModelDirection(Quaternion dir)
	{
		mNative.rotation = dir;
	}

	public virtual void CreateEffectWeiYan()
	{
		if (mEffectWeiYan == null)
			mEffectWeiYan = AttachEffect(EFFECT_WEIYAN);
	}

	public virtual void DeleteEffectWeiYan()
	{
		DeleteEffect(ref mEffectWeiYan);
	}

	public virtual void CreateEffectJiaSuWeiBu()
	{
		if (mEffectJiaSuWeiBu == null)
			mEffectJiaSuWeiBu = AttachEffect(EFFECT_JIASUWEIBU);
	}

	public virtual void DeleteEffectJiaSuWeiBu()
	{
		DeleteEffect(ref mEffectJiaSuWeiBu);
	}

	public virtual void CreateEffectZhuangFeng()
	{
		if (mEffectZhuangFeng == null)
			mEffectZhuangFeng = AttachEffect(EFFECT_ZHUANGFENG);
	}

	public virtual void DeleteEffectZhuangFeng()
	{
		DeleteEffect(ref mEffectZhuangFeng);
	}

	public virtual void SetActive(bool active)
	{
		mNative.gameObject.SetActive(active);
	}

	public virtual void SetParent(Transform parent)
	{
		mNative.parent = parent;
	}

	public virtual Vector3 GetPosition()
	{
		return mNative.position;
	}

	public virtual void SetPosition(Vector3 pos)
	{
		mNative.position = pos;
	}

	public virtual Quaternion GetRotation()
	{
		return mNative.rotation;
	}

	public virtual void SetRotation(Quaternion rotation)
	{
		mNative.rotation = rotation;
	}

	/// <summary>
	/// Sets the height of the car within its parent.
	/// </summary>
	public virtual void SetYPos(float y)
	{
		Vector3 pos = mNative.localPosition;
		pos.y = y;
		mNative.localPosition = pos;
	}

	public virtual Vector3 InverseTransformPoint(Vector3 point)
	{
		return mNative.InverseTransformPoint(point);
	}

	public virtual void Destroy()
	{
		DeleteEffectWeiYan();
		DeleteEffectJiaSuWeiBu();
		DeleteEffectZhuangFeng();
		if (mNative)
			UnityEngine.Object.Destroy(mNative.gameObject);
	}

	/// <summary>
	/// An effect prefab placed on the car node; null when the effect is not shipped.
	/// </summary>
	protected GameObject AttachEffect(string path)
	{
		GameObject effect = ObjectLoader.LoadGameObject(path);
		if (effect != null)
		{
			effect.transform.parent = mCarNode != null ? mCarNode : mNative;
			effect.transform.localPosition = Vector3.zero;
			effect.transform.localRotation = Quaternion.identity;
		}
		return effect;
	}

	protected void DeleteEffect(ref GameObject effect)
	{
		if (effect != null)
			UnityEngine.Object.Destroy(effect);
		effect = null;
	}

	public virtual void Main()
	{
	}
}
