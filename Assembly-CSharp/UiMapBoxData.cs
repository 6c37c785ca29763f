/*
 * Serializable data for one map box: level data, star count, best time, lock flag and name.
 */
using System;

[Serializable]
public class UiMapBoxData
{
    public const Int32 Total_Star = 3;

    public LevelData mLevelData;
    public Int32 mStarCount;
    public Single mBestTime;
    public Boolean mIsLock;
    public String mMapName;

    public UiMapBoxData()
    {
    }
}
