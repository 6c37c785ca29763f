/*
 * Loads two CSV tables of text tips once, when the single shared instance is first created, and
 * hands out a random tip on request. Loading tips are kept twice: in one flat list used for type
 * 0, and in per-type arrays keyed 1 to 3, while lose tips sit in a single list. Each getter draws
 * an index with Unity's integer Random.Range, whose upper bound is exclusive, and returns an empty
 * string instead of throwing when nothing was loaded.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


[Serializable]
public class HelpTipsManager
{
    private readonly string LOADING_TIPS_CONFIG = "config/loading.csv";

    private readonly string LOSE_TIPS_CONFIG = "config/lose.csv";

    private static HelpTipsManager mInstance;

    /// <summary>
    /// Filled only by LoadLoadingTips, and only when the loading file can be read; if it cannot,
    /// the dictionary stays empty and every typed request returns an empty string.
    /// </summary>
    private Dictionary<int, string[]> mLoadingTips;

    private List<string> mAllLoadingTips;

    private List<string> mLoseTips;

    public static HelpTipsManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new HelpTipsManager();
        }

        return mInstance;
    }

    public HelpTipsManager()
    {
        mLoadingTips = new Dictionary<int, string[]>();

        mAllLoadingTips = new List<string>();

        mLoseTips = new List<string>();

        // Loading runs inside the constructor, so the files are read on the first Instance call
        // and never again; the three collections above must already exist when it runs.
        LoadConfig();
    }
    
    virtual public string GetLoadingTips(int type)
    {
        // This first draw is used only for type 0; typed requests draw again against their own
        // array length.
        int iRandomIndex = UnityEngine.Random.Range(0, mAllLoadingTips.Count);
        string content;
        // Type 0 picks from every loading tip; an empty list gives an empty string, since
        // Range(0,0) returns 0.
        if (type == 0)
            content = mAllLoadingTips.Count == 0 || iRandomIndex > mAllLoadingTips.Count - 1 ? string.Empty : mAllLoadingTips[iRandomIndex];
        else
            if (mLoadingTips.ContainsKey(type))
            {
                // Types 1 to 3 pick only from that type's array; other types give an empty string.
                iRandomIndex = UnityEngine.Random.Range(0, mLoadingTips[type].Length);

                content = mLoadingTips.Count == 0 || iRandomIndex > mLoadingTips[type].Length - 1 ? string.Empty : mLoadingTips[type][iRandomIndex];
            }
            else
                content = string.Empty;
        return content;
    }

    virtual public string GetLoseTips()
    {
        // With three lose tips Range(0,3) yields 0, 1 or 2, so each tip is equally likely; with
        // none it yields 0 and the count check returns an empty string.
        int iRandomIndex = UnityEngine.Random.Range(0, mLoseTips.Count);
        return mLoseTips.Count == 0 || iRandomIndex > mLoseTips.Count - 1 ? string.Empty : mLoseTips[iRandomIndex];
    }

    private void LoadConfig()
    {
        Csv csv = new Csv(LOADING_TIPS_CONFIG);
        LoadLoadingTips(csv);
        csv.Close();
        csv = null;

        csv = new Csv(LOSE_TIPS_CONFIG);
        LoadLoseTips(csv);
        csv.Close();
        csv = null;
    }

    private void LoadLoseTips(Csv csv)
    {
        if (csv == null) return;

        if (!csv.CanRead()) return;

        while (csv.CanRead())
        {
            mLoseTips.Add(csv.ReadString());
            csv.NextLine();
        }
    }

    private void LoadLoadingTips(Csv csv)
    {
        if (csv == null) return;

        if (!csv.CanRead()) return;

        List<string> easyTips = new List<string>();
        List<string> commonTips = new List<string>();
        List<string> completeTips = new List<string>();

        while (csv.CanRead())
        {
            string tips = csv.ReadString();
            // Each row holds the tip text first and then its type number; the next-line call drops
            // anything after them.
            int type = csv.ReadInt();
            // Rows with a type outside 1 to 3 still join the full list but no typed array.
            switch (type)
            {
                case 1:
                    easyTips.Add(tips);
                    break;

                case 2:
                    commonTips.Add(tips);
                    break;

                case 3:
                    completeTips.Add(tips);
                    break;
            }
            mAllLoadingTips.Add(tips);

            csv.NextLine();
        }

        // All three types are always added, even if empty, so lookups for them succeed once a file
        // was read.
        mLoadingTips.Add(1, easyTips.ToArray());
        mLoadingTips.Add(2, commonTips.ToArray());
        mLoadingTips.Add(3, completeTips.ToArray());
    }

	virtual public void Main()
	{
	}
}
