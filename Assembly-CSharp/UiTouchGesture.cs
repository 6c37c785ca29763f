using System;
using UnityEngine;

/// <summary>
/// Listens for touches on an area of the screen (GUI points) given by the owning control.
/// </summary>
[Serializable]
public class UiTouchGesture
{
    private UiRect mListenRect;
    private bool mIsListen;

    public virtual void StartListen(UiRect rect)
    {
        mListenRect = rect;
        mIsListen = true;
    }
}
