using System;
using UnityEngine;

/// <summary>
/// One item RandomSceneItemManager laid on the track (boost, coin, chest) and its spinner.
/// </summary>
[Serializable]
public class SceneItem
{
	public GameObject mGameObject;
	public autoRotate mAutoRotate;
}
