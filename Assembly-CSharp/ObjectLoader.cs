using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the game's assets from Resources/; UnLoad (a race's end) lets go of those no longer used.
/// LoadGameObject gives a new instance of a prefab. When a scene begins, the effect prefabs that
/// races create on the fly are loaded and one of each is made, so that their first use does not
/// stall the race; HidePreLoad removes those warm-up copies once the loading screen goes.
/// </summary>
[Serializable]
public class ObjectLoader
{
	private static readonly string[] STATIC_PRELOAD_PATHS = new string[]
	{
		"Effect/Craft/PengZhuang/PengZhuang",
		"Effect/Prop/BaoZha/BaoZha",
		"Effect/Prop/HuDun/HuDun",
		"CarEffect/jiasuweihuo",
	};

	private static List<GameObject> mPreLoadObjects = new List<GameObject>();

	public static void Initialize()
	{
		mPreLoadObjects.Clear();
	}

	public static void PreLoadStatic()
	{
		foreach (string path in STATIC_PRELOAD_PATHS)
		{
			GameObject obj = LoadGameObject(path);
			if (obj)
			{
				mPreLoadObjects.Add(obj);
			}
		}
	}

	public static void HidePreLoad()
	{
		foreach (GameObject obj in mPreLoadObjects)
		{
			if (obj)
			{
				UnityEngine.Object.Destroy(obj);
			}
		}
		mPreLoadObjects.Clear();
	}

	public static void UnLoad()
	{
		HidePreLoad();
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// A new instance of the prefab at path, or null when there is none.
	/// </summary>
	public static GameObject LoadGameObject(string path)
	{
		GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			return null;
		}
		return UnityEngine.Object.Instantiate(prefab) as GameObject;
	}

	public static Texture LoadTexture(string path)
	{
		return Resources.Load(path, typeof(Texture)) as Texture;
	}

	public static Texture2D LoadTexture2D(string path)
	{
		return Resources.Load(path, typeof(Texture2D)) as Texture2D;
	}

	public static Material LoadMaterial(string path)
	{
		return Resources.Load(path, typeof(Material)) as Material;
	}
}
