/*
 * Keeps nine tables of task progress counters, each mapping an int key to a uint count, with a
 * Get/Set pair per table over one shared private lookup. Setters overwrite the stored count, so
 * adding to a counter is up to the caller, who reads it, changes it and writes it back. Clear
 * empties all nine tables at once, after which every getter answers 0 again.
 */
using System.Collections.Generic;

/// <summary>
/// The task counters, one table per kind, each keyed by what is counted (a match mode, an item or a
/// currency id). A key never set reads 0.
/// </summary>
[System.Serializable]
public class TaskData
{
	public Dictionary<int, uint> mMatchVictor = new Dictionary<int, uint>();	// victor matches
	public Dictionary<int, uint> mMatchJoin = new Dictionary<int, uint>();	// matches joined
	public Dictionary<int, uint> mItemBuy = new Dictionary<int, uint>();	// items bought
	public Dictionary<int, uint> mItemUse = new Dictionary<int, uint>();	// items used
	public Dictionary<int, uint> mCarUpgrade = new Dictionary<int, uint>();	// car upgrades
	public Dictionary<int, uint> mSpecialTask = new Dictionary<int, uint>();	// finished tasks
	public Dictionary<int, uint> mCurrencyBuy = new Dictionary<int, uint>();	// currency bought
	public Dictionary<int, uint> mCurrencyUse = new Dictionary<int, uint>();	// currency spent
	public Dictionary<int, uint> mCurrencyGet = new Dictionary<int, uint>();	// currency earned

	/// <summary>
	/// Empties the tables but keeps the same dictionary objects, so anything holding a reference to
	/// one of them sees it emptied rather than replaced.
	/// </summary>
	public virtual void Clear()
	{
		mMatchVictor.Clear();
		mMatchJoin.Clear();
		mItemBuy.Clear();
		mItemUse.Clear();
		mCarUpgrade.Clear();
		mSpecialTask.Clear();
		mCurrencyBuy.Clear();
		mCurrencyUse.Clear();
		mCurrencyGet.Clear();
	}

	public virtual uint GetMatchVictor(int key)				{ return Get(mMatchVictor, key); }
	/// <summary>
	/// Indexer assignment adds the key or replaces its count, so setting the same key twice never
	/// throws, unlike Dictionary.Add.
	/// </summary>
	public virtual void SetMatchVictor(int key, uint data)	{ mMatchVictor[key] = data; }
	public virtual uint GetMatchJoin(int key)				{ return Get(mMatchJoin, key); }
	public virtual void SetMatchJoin(int key, uint data)	{ mMatchJoin[key] = data; }
	public virtual uint GetItemBuy(int key)				{ return Get(mItemBuy, key); }
	public virtual void SetItemBuy(int key, uint data)	{ mItemBuy[key] = data; }
	public virtual uint GetItemUse(int key)				{ return Get(mItemUse, key); }
	public virtual void SetItemUse(int key, uint data)	{ mItemUse[key] = data; }
	public virtual uint GetCarUpgrade(int key)				{ return Get(mCarUpgrade, key); }
	public virtual void SetCarUpgrade(int key, uint data)	{ mCarUpgrade[key] = data; }
	public virtual uint GetSpecialTask(int key)				{ return Get(mSpecialTask, key); }
	public virtual void SetSpecialTask(int key, uint data)	{ mSpecialTask[key] = data; }
	public virtual uint GetCurrencyBuy(int key)				{ return Get(mCurrencyBuy, key); }
	public virtual void SetCurrencyBuy(int key, uint data)	{ mCurrencyBuy[key] = data; }
	public virtual uint GetCurrencyUse(int key)				{ return Get(mCurrencyUse, key); }
	public virtual void SetCurrencyUse(int key, uint data)	{ mCurrencyUse[key] = data; }
	public virtual uint GetCurrencyGet(int key)				{ return Get(mCurrencyGet, key); }
	public virtual void SetCurrencyGet(int key, uint data)	{ mCurrencyGet[key] = data; }

	/// <summary>
	/// Two lookups, ContainsKey then the indexer; e.g. with the table {3: 5}, Get(dic, 3) gives 5
	/// and Get(dic, 4) gives 0 without throwing.
	/// </summary>
	private uint Get(Dictionary<int, uint> dic, int key)
	{
		return dic.ContainsKey(key) ? dic[key] : 0;
	}
}
