/*
 * Holds the GUI Sound objects passed to SetSound. Each frame it clears the ones that are marked
 * for auto-delete and have stopped playing, then removes them from the list.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GUISoundBehaviour : MonoBehaviour {
	private List<Sound> mCurrentGUISound;

	private List<Sound> mPendingDelGUISound;

	public GUISoundBehaviour()
	{
		mCurrentGUISound = new List<Sound>();
		mPendingDelGUISound = new List<Sound>();
	}

	public virtual void SetSound(Sound sound)
	{
		this.mCurrentGUISound.Add(sound);
	}

	public new void Update()
	{
		if (this.mCurrentGUISound.Count == 0)
		{
			return;
		}
		for (int i = 0; i < this.mCurrentGUISound.Count; i++)
		{
			if (this.mCurrentGUISound[i].IsAutoDelete() && !this.mCurrentGUISound[i].IsPlaying())
			{
				this.mCurrentGUISound[i].ClearSound();
				this.mPendingDelGUISound.Add(this.mCurrentGUISound[i]);
			}
		}
		// Removal happens in a second pass, so the index loop above never sees the list shrink
		// under it. The pending list is then emptied for the next frame.
		if (this.mPendingDelGUISound.Count > 0)
		{
			for (int j = 0; j < this.mPendingDelGUISound.Count; j++)
			{
				if (this.mCurrentGUISound.Contains(this.mPendingDelGUISound[j]))
				{
					this.mCurrentGUISound.Remove(this.mPendingDelGUISound[j]);
				}
			}
			this.mPendingDelGUISound.Clear();
		}
	}

	public virtual void Main()
	{
	}
}
