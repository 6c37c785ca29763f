/*
 * Toast request: the text, a display time in milliseconds (default 2000) and a position code
 * (default 2).
 */
using UnityEngine;

[System.Serializable]
public class CallSysToast
{
	public CallSysToast()
	{
		mText 	  = string.Empty;
		mTimes 	  = 2000;
		mShowPos  = 2;
	}
	public string 	mText;
	public int 		mTimes;
	public int 		mShowPos;
};
