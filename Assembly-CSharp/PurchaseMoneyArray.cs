/*
 * Serializable list of PurchaseMoneyItem entries that exposes their texts as a cached string array
 * and looks up each entry's mAction by index.
 */
using System.Collections.Generic;
using System;

	[System.Serializable]
	public class PurchaseMoneyArray
	{
		public PurchaseMoneyItem[] arrItem;
		public string[] mItemStr;
		public virtual string[] GetItemList()
		{
			if (arrItem == null)
				return null;
			// Built once and cached in mItemStr; null entries are left out, so after a null the
			// list positions no longer match arrItem indexes.
			if (mItemStr == null) {
				List<string> list = new List<string> ();
				for (int i = 0; i < arrItem.Length; i++) {
					if (arrItem [i] != null)
						list.Add (arrItem [i].mText);
				}
				mItemStr = list.ToArray ();
			}
			return mItemStr;
		}
		
		public virtual int GetAction(int index)
		{
			// Returns -1 for a null array or an index outside 0..Length-1.
			return arrItem != null && index >= 0 && index <= arrItem.Length-1 ? arrItem[index].mAction : -1;
		}

	}
