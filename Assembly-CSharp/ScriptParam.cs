/*
 * Plain data rows: a ScriptParam names a template by source, type and id, and DirectorData groups
 * these under a script id.
 */
using UnityEngine;

[System.Serializable]
public class ScriptParam
{
    public int mSourceType = 0;
    public int mType = 0;
    public int mId = 0;
}

[System.Serializable]
public class DirectorData
{
    public string mName = null;
    public int mScriptId = 0;
    public ScriptParam[] mScriptArr = null;
}
