using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Objects created ahead of their use in a scene. Cleared when a scene begins, since the previous
/// scene's objects went with it.
/// </summary>
[Serializable]
public class ObjectPreCreator
{
	private static List<GameObject> mObjects = new List<GameObject>();

	public static void Clear()
	{
		mObjects.Clear();
	}
}
