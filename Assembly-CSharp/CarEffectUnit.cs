/*
 * Serializable wrapper around an array of EffectUnit groups.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CarEffectUnit
{
	public EffectUnit[] mUnits;
}
