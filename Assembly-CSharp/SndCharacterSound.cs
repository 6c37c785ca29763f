/*
 * Serializable set of character AudioClip fields, filled through Unity serialization. The readonly
 * None field is never assigned and stays null.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class SndCharacterSound : object {
	public readonly AudioClip None;

	public AudioClip Gin;

	public AudioClip Lize;

	public AudioClip Sin;

	public AudioClip Bing;

	public AudioClip Wolf;

	public AudioClip Bugdy;

	public SndCharacterSound()
	{
	}
}
