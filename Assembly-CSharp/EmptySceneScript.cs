/*
 * A MonoBehaviour whose OnEnable and Main bodies are empty, so it adds no behaviour.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EmptySceneScript : MonoBehaviour  
{
	public EmptySceneScript() {
	}
	public virtual void OnEnable() {
	}
	public virtual void Main() {
	}
}
