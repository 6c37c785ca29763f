/*
 * Serializable record holding two integers, mDeltaGold and mExchangeGem, with no behavior.
 */
using System;
	[System.Serializable]
	public class ExchangeDataUnit
	{
		public int mDeltaGold;
		public int mExchangeGem;
	}
