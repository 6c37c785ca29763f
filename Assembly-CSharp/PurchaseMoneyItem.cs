/*
 * Serializable entry pairing a display string mText with an integer mAction.
 */
using System;
	[System.Serializable]
	public class PurchaseMoneyItem
	{
		public string mText;
		public int mAction;
		
		public PurchaseMoneyItem() { }
	}
