/*
 * Serializable set of background-music AudioClip fields, filled through Unity serialization. The
 * readonly None field is never assigned and stays null.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class SndBgMusic : object {
	public readonly AudioClip None;

	public AudioClip MainMenu;

	public AudioClip Music1;

	public AudioClip Music2;

	public AudioClip Music3;

	public AudioClip Boss;

	public SndBgMusic()
	{
	}
}
