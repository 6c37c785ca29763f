/*
 * Keeps an ordered list of MsgItem entries cloned from a template and shows a window of mCount of
 * them side by side, starting at mStartIndex. Adding, removing, clearing and moving the window all
 * end in CalculatePos, which sets X only for the items inside the window; Draw renders the same
 * window inside a group at the control's rectangle. The Reset overloads clear the clicked state of
 * every item or of all but one, and MoveReset reports whether an item still lies in the window.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class UiTaskSelection : UiControl
{
	/// <summary>
	/// Template that every added item is copied from.
	/// </summary>
	public MsgItem msgItem;

	public MsgItem[] msgItems;

	/// <summary>
	/// Horizontal gap used by CalculatePos between visible items.
	/// </summary>
	public UiOffset mOffset;

	/// <summary>
	/// Number of items visible at once.
	/// </summary>
	public int mCount;

	private List<MsgItem> msgList = new List<MsgItem>();

	/// <summary>
	/// Next automatic id, used only by the AddItem overloads without an id.
	/// </summary>
	private int mIndex;

	private int mEndPos;

	/// <summary>
	/// Index of the first visible item; MoveLeft and MoveRight keep it within the list.
	/// </summary>
	private int mStartIndex;

	public override void CreateChild()
	{
	}

	/// <summary>
	/// Clones the template, starts it under the parent page, gives it the next automatic id and
	/// places the window again.
	/// </summary>
	public virtual MsgItem AddItem(string title)
	{
		MsgItem msgItem = new MsgItem(this.msgItem);
		msgItem.SetTitle(title);
		msgItem.Startup(GetParentPage());
		msgItem.SetId(mIndex);
		AddChild(msgItem);
		msgList.Add(msgItem);
		mIndex++;
		CalculatePos();
		return msgItem;
	}

	public virtual MsgItem AddItem(byte[] title)
	{
		MsgItem msgItem = new MsgItem(this.msgItem);
		msgItem.SetTitle(StringEx.FromUnicodeByte(title));
		msgItem.Startup(GetParentPage());
		msgItem.SetId(mIndex);
		AddChild(msgItem);
		msgList.Add(msgItem);
		mIndex++;
		CalculatePos();
		return msgItem;
	}

	/// <summary>
	/// An explicit id leaves the automatic counter unchanged; this overload also refreshes msgItems
	/// from the list.
	/// </summary>
	public virtual MsgItem AddItem(string title, int id)
	{
		MsgItem msgItem = new MsgItem(this.msgItem);
		msgItem.SetTitle(title);
		msgItem.Startup(GetParentPage());
		msgItem.SetId(id);
		AddChild(msgItem);
		msgList.Add(msgItem);
		CalculatePos();
		msgItems = msgList.ToArray();
		return msgItem;
	}

	public virtual MsgItem AddItem(byte[] title, int id)
	{
		MsgItem msgItem = new MsgItem(this.msgItem);
		msgItem.SetTitle(StringEx.FromUnicodeByte(title));
		msgItem.Startup(GetParentPage());
		msgItem.SetId(id);
		AddChild(msgItem);
		msgList.Add(msgItem);
		CalculatePos();
		return msgItem;
	}

	/// <summary>
	/// Removes the first item whose id matches, then lays out the window again.
	/// </summary>
	public virtual void Remove(int id)
	{
		MsgItem msgItem = null;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(msgList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			// Entries not already typed MsgItem are converted through the Boo runtime before their
			// id is read.
			MsgItem candidate = ((!(current is MsgItem)) ? ((MsgItem)RuntimeServices.Coerce(current, typeof(MsgItem))) : ((MsgItem)current));
			if (candidate.GetId() == id)
			{
				msgItem = candidate;
				UnityRuntimeServices.Update(enumerator, candidate);
				break;
			}
		}
		msgList.Remove(msgItem);
		DeleteChild(msgItem);
		CalculatePos();
	}

	public virtual void Remove(MsgItem item)
	{
		if (msgList.Contains(item))
		{
			msgList.Remove(item);
			DeleteChild(item);
		}
		CalculatePos();
	}

	public virtual void Clear()
	{
		msgList.Clear();
		ClearChild();
		// Ids restart from 0 and the window returns to the first item.
		mIndex = 0;
		mStartIndex = 0;
		CalculatePos();
	}

	/// <summary>
	/// Clears the clicked state of every item whose id differs from id.
	/// </summary>
	public virtual void Reset(int id)
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(msgList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			MsgItem msgItem = ((!(current is MsgItem)) ? ((MsgItem)RuntimeServices.Coerce(current, typeof(MsgItem))) : ((MsgItem)current));
			if (msgItem.GetId() != id)
			{
				msgItem.SetClick(false);
				UnityRuntimeServices.Update(enumerator, msgItem);
			}
		}
	}

	public virtual void Reset(MsgItem target)
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(msgList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			MsgItem msgItem = ((!(current is MsgItem)) ? ((MsgItem)RuntimeServices.Coerce(current, typeof(MsgItem))) : ((MsgItem)current));
			if (!RuntimeServices.EqualityOperator(msgItem, target))
			{
				msgItem.SetClick(false);
				UnityRuntimeServices.Update(enumerator, msgItem);
			}
		}
	}

	/// <summary>
	/// Example: with mStartIndex 2 and mCount 3, an item at index 4 returns its id; at index 5 it
	/// is unclicked and -1 is returned. An unknown id also returns -1.
	/// </summary>
	public virtual int MoveReset(int id)
	{
		int index;
		for (index = 0; index < msgList.Count && msgList[index].GetId() != id; index++)
		{
		}
		if (index >= msgList.Count)
		{
			return -1;
		}
		if (index < mStartIndex || index >= mStartIndex + mCount)
		{
			msgList[index].SetClick(false);
			return -1;
		}
		return id;
	}

	public virtual void Reset()
	{
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(msgList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			MsgItem msgItem = ((!(current is MsgItem)) ? ((MsgItem)RuntimeServices.Coerce(current, typeof(MsgItem))) : ((MsgItem)current));
			msgItem.SetClick(false);
			UnityRuntimeServices.Update(enumerator, msgItem);
		}
	}

	public virtual int GetCount()
	{
		return msgList.Count;
	}

	public virtual void MoveLeft()
	{
		// The window never starts before index 0.
		if ((mStartIndex = mStartIndex - 1) < 0)
		{
			mStartIndex = mStartIndex + 1;
		}
		CalculatePos();
	}

	public virtual void MoveRight()
	{
		// With 5 items and mCount 3 the start stops at 2; if the list is shorter than mCount it
		// stays at 0.
		if ((mStartIndex = mStartIndex + 1) + mCount > msgList.Count)
		{
			mStartIndex = mStartIndex - 1;
		}
		CalculatePos();
	}

	protected override void Draw(UiRenderState renderState)
	{
		GUI.BeginGroup(GetRect());
		int index = mStartIndex;
		int end = mStartIndex + mCount;
		// Stops at the list end when fewer than mCount items remain.
		while (index < end && index <= msgList.Count - 1)
		{
			msgList[index].Render(renderState);
			index++;
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Example with mOffset.x 10 and items 100 wide: X becomes 0, 120 and 240, since the running
	/// total and the index term both add the gap. Items outside the window keep their old X.
	/// </summary>
	private void CalculatePos()
	{
		int x = 0;
		int index = mStartIndex;
		int end = mStartIndex + mCount;
		while (index < end)
		{
			if (index > msgList.Count - 1)
			{
				break;
			}
			msgList[index].SetX(x + (index - mStartIndex) * mOffset.x);
			// The normal background width is used when present, the control width otherwise.
			if (msgList[index]._mBgNormal)
			{
				x += msgList[index]._mBgNormal.width + mOffset.x;
			}
			else
			{
				x += msgList[index].GetWidth() + mOffset.x;
			}
			index++;
		}
	}

	public override void Main()
	{
	}
}
