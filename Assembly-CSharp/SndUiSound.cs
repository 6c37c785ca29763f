/*
 * Serializable set of UI AudioClip fields for button clicks, selection, confirm, cancel, reward
 * and purchase feedback. The readonly None field stays null.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class SndUiSound : object {
	public readonly AudioClip None;

	public AudioClip ButtonClick;

	public AudioClip MainButtonClick;

	public AudioClip ReturnClick;

	public AudioClip Select;

	public AudioClip BeginMatch;

	public AudioClip Disable;

	public AudioClip OK;

	public AudioClip Cancel;

	public AudioClip GetReward;

	public AudioClip Purchase;

	public SndUiSound()
	{
	}
}
