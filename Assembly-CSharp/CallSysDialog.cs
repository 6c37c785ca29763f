/*
 * Describes one dialog request: default texts set by the constructor, an item list for
 * single-choice dialogs, an opaque mObject passed to the callbacks, and callbacks whose true
 * result makes SystemCaller forget a natively shown request.
 */
using UnityEngine;

public delegate bool CallSysDialogCallBack(object obj);
public delegate bool SingleChoiceCallBack(string choice, object obj);
public delegate bool EditChangeCallBack(string str);

[System.Serializable]
public class CallSysDialog 
{
	public CallSysDialog()
	{
		mTitle = "你好";
		mText = "坑";
		mOKText = "好的";
		mCancelText = "不是";
		mExText = string.Empty;
	}
    public string            mTitle;
    public string            mText;
	public string[] 		 mItemList;
	public string			 mOKText;
	public string			 mCancelText;
	public string			 mExText;
	public object 			 mExOperatorType;
	public object			 mObject;
    public CallSysDialogCallBack    mOKCallBack;
    public CallSysDialogCallBack    mCancelCallBack;
    public SingleChoiceCallBack     mSingleChoiceCallBack;
    public EditChangeCallBack       mEditChangeCallBack;
}
