/*
 * Reads three CSV tables at construction into effect templates and director scripts. Static and
 * activity rows become skybox, ambient, fog or weather objects according to type 10001 to 10004.
 * CreateLevelDirector finds the director row whose script id matches the career data, copies each
 * template it names into mCurrentSceneEffectList, and leaves the shared templates untouched. The
 * public lifecycle calls (scene init, LateUpdate, Start, Stop, Suspend, Resume and Terminate) are
 * each forwarded to every current copy. Only Terminate empties that list, so creating a director
 * twice without it adds both sets. On low quality, fog is turned off after creation and after
 * scene init.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SceneDirectorManager : Singleton<SceneDirectorManager> {

    /// <summary>
    /// Each row in these two tables holds type, id and a semicolon-separated key=value parameter
    /// string.
    /// </summary>
    private const string mStaticEffect_Path = "config/Environment/StaticTable.csv";
    private const string mActivityEffect_Path = "config/Environment/ActivityTable.csv";
    /// <summary>
    /// Each row holds a name, a script id and a semicolon-separated list of name=source,type,id
    /// entries.
    /// </summary>
    private const string mDirectorEffect_Path = "config/Environment/DirectorTable.csv";

    /// <summary>
    /// Templates read from the tables; they are only looked up and copied, never run.
    /// </summary>
    private List<SceneDirectorObject> mStaticSceneEffectList = new List<SceneDirectorObject> ();
    private List<SceneDirectorObject> mActivitySceneEffectList = new List<SceneDirectorObject>();

    private List<DirectorData> mDirectorDataList = new List<DirectorData>();
    /// <summary>
    /// Per-level copies that receive all lifecycle calls until Terminate clears them.
    /// </summary>
    private List<SceneDirectorObject> mCurrentSceneEffectList = new List<SceneDirectorObject> ();

    public SceneDirectorManager()
    {
        // Loads the tables in the order static, activity, director; templates are in place before
        // any director is used.
        LoadEffects();
    }

    /// <summary>
    /// Uses only the first director whose script id matches. With no match the current list is
    /// unchanged, but the fog check still runs; null data returns before that check.
    /// </summary>
    public virtual void CreateLevelDirector (CareerChildData data)
    {
        if (null == data)
            return;

        for (int i = 0; i < mDirectorDataList.Count; i++) {
            if (data.mDirectorId == mDirectorDataList [i].mScriptId) {
                CreateLevelDirector (mDirectorDataList [i]);
                break;
            }
        }

        DetectMobileState ();
    }

    /// <summary>
    /// Type 1 searches the static templates and type 2 the activity templates; any other value
    /// returns null. This is the mSourceType of a ScriptParam.
    /// </summary>
    public virtual SceneDirectorObject GetSceneEffect (int type, int effectType, int id)
    {
        switch (type) {
        case 1:
            return FindSceneEffect (effectType, id, mStaticSceneEffectList);
        case 2:
            return FindSceneEffect (effectType, id, mActivitySceneEffectList);
        default:
            return null;
        }

    }

    /// <summary>
    /// Searches the per-level copies, not the templates, and returns the first one matching type
    /// and id.
    /// </summary>
    public virtual SceneDirectorObject GetSceneEffectInCurrent (int type, int id)
    {
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++) {
            if (id == mCurrentSceneEffectList [i].mId &&
                type == mCurrentSceneEffectList [i].mType) {
                return mCurrentSceneEffectList[i];
            }
        }

        return null;
    }

    public virtual void OnScenceInit ()
    {
        // Each copy sets itself up for the loaded scene. DetectMobileState runs afterwards, so its
        // fog setting is the last one applied.
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++) {
            mCurrentSceneEffectList [i].OnScenceInit ();
        }
        DetectMobileState ();
    }

    public virtual void LateUpdate (float deltaTime)
    {
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++) {
            mCurrentSceneEffectList [i].LateUpdate (deltaTime);
        }
    }

    public virtual void Terminate ()
    {
        // Each copy is terminated before the list is cleared, so no copy is left without its
        // Terminate call.
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++) {
            mCurrentSceneEffectList [i].Terminate ();
        }

        mCurrentSceneEffectList.Clear ();
    }

    public virtual void Start (ESCENE_EFFECT_CONTROL_TYPE type)
    {
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++) {
            mCurrentSceneEffectList [i].Start (type);
        }
    }

    public virtual void Stop (ESCENE_EFFECT_CONTROL_TYPE type)
    {
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++) {
            mCurrentSceneEffectList [i].Stop (type);
        }
    }

    public virtual void Suspend (ESCENE_EFFECT_CONTROL_TYPE type)
    {
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++) {
            mCurrentSceneEffectList [i].Suspend (type);
        }
    }

    public virtual void Resume (ESCENE_EFFECT_CONTROL_TYPE type)
    {
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++) {
            mCurrentSceneEffectList [i].Resume (type);
        }
    }

    private void LoadEffects()
    {
        LoadStaticEffects ();
        LoadActivityEffects ();
        LoadDirectorTables ();
    }


    private void LoadActivityEffects()
    {
        Csv csv = new Csv (mActivityEffect_Path);
        // A row is dropped when its type is not 10001 to 10004 or its parameter string yields no
        // table. Every path calls NextLine before continuing, so the reader moves past the
        // rejected row.
        while (csv.CanRead ()) {
            int type = csv.ReadInt ();
            int id = csv.ReadInt ();
            string param = csv.ReadString ();

            SceneDirectorObject sdo = null;
            PDTable paramTable = null;

            switch (type) {
            case 10001:
                sdo = new SceneDirectorObject_SkyBox_Activity();
                sdo.mType = type;
                sdo.mId = id;
                break;
            case 10002:
                sdo = new SceneDirectorObject_Ambient_Activity();
                sdo.mType = type;
                sdo.mId = id;
                break;
            case 10003:
                sdo = new SceneDirectorObject_Fog_Activity();
                sdo.mType = type;
                sdo.mId = id;
                break;
            case 10004:
                sdo = new SceneDirectorObject_Weather_Activity ();
                sdo.mType = type;
                sdo.mId = id;
                break;
            default:
                csv.NextLine ();
                continue;
            }

            // Example: "TintColor=255,255,255,255;StartTime=2" gives a Color under TintColor and
            // the string "2" under StartTime. An empty string returns null.
            paramTable = CreateParamTable (param);

            if (null == paramTable) {
                csv.NextLine ();
                continue;
            }
            
            sdo.SetParam(paramTable);
            mActivitySceneEffectList.Add(sdo);
            csv.NextLine ();
        }

        csv.Close ();
        csv = null;
    }

    private void LoadDirectorTables ()
    {
        Csv csv = new Csv (mDirectorEffect_Path);
        while(csv.CanRead())
        {
            string name = csv.ReadString ();
            int scriptID = csv.ReadInt ();
            // Null only when the column is empty. Entries that fail to parse are dropped, so the
            // array can be empty.
            ScriptParam[] paramArr = GetScriptParam(csv.ReadString());

            if(null == paramArr)
            {
                DebugLog.Log("Missing Data");
                csv.NextLine();
                continue;
            }

            DirectorData dd = new DirectorData();
            dd.mName = name;
            dd.mScriptId = scriptID;
            dd.mScriptArr = paramArr;

            mDirectorDataList.Add(dd);
            csv.NextLine();
        }

        csv.Close ();
        csv = null;
    }

    private void LoadStaticEffects ()
    {
        Csv csv = new Csv (mStaticEffect_Path);
        while (csv.CanRead ()) {
            int type = csv.ReadInt ();
            int id = csv.ReadInt ();
            string param = csv.ReadString ();

            SceneDirectorObject sdo = null;
            PDTable paramTable = null;

            switch (type) {
            case 10001:
                sdo = new SceneDirectorObject_SkyBox_Static();
                sdo.mType = type;
                sdo.mId = id;
                break;
            case 10002:
                sdo = new SceneDirectorObject_Ambient_Static();
                sdo.mType = type;
                sdo.mId = id;
                break;
            case 10003:
                sdo = new SceneDirectorObject_Fog_Static ();
                sdo.mType = type;
                sdo.mId = id;
                break;
            case 10004:
                sdo = new SceneDirectorObject_Weather_Static();
                sdo.mType = type;
                sdo.mId = id;
                break;
            default:
                csv.NextLine ();
                continue;
            }


            paramTable = CreateParamTable (param);

            if (null == paramTable) {
                csv.NextLine ();
                continue;
            }

            sdo.SetParam(paramTable);
            mStaticSceneEffectList.Add(sdo);
            csv.NextLine ();
        }

        csv.Close ();
        csv = null;
    }

    private ScriptParam[] GetScriptParam(string param)
    {
        if(string.IsNullOrEmpty(param))
            return null;

        List<ScriptParam> list = new List<ScriptParam>();
        
        // Entries that don't parse are left out rather than failing the whole row.
        string[] paramArr = param.Split(";"[0]);

        if(null == paramArr)
            return null;

        for(int i = 0; i < paramArr.Length; i++)
        {
            ScriptParam scriptParam = GetScriptParamFromString(paramArr[i]);

            if(null != scriptParam)
                list.Add(scriptParam);
        }

        return list.ToArray();
    }

    /// <summary>
    /// Each non-empty entry must contain '=', because set[1] is read without a length check. Keys
    /// containing "Color" are stored as Color objects, and all other keys as strings.
    /// </summary>
    private PDTable CreateParamTable (string param)
    {
        if(string.IsNullOrEmpty(param))
            return null;

        string[] paramArr = param.Split (";"[0]);

        if (null == paramArr)
            return null;

        PDTable pdt = new PDTable ();
        for (int i = 0; i < paramArr.Length; i++) {
            if(string.IsNullOrEmpty(paramArr[i])) {
                continue; }

            string[] set = paramArr [i].Split ("="[0]);
            if(set[0].Contains("Color"))
            {
                Color c = GetColorFromString(set[0], set[1]);
                pdt.SetObject (set [0], c);
            } else {
                pdt.SetString (set [0], set [1]);
            }
        }

        return pdt;
    }

    /// <summary>
    /// Example: "Sky=1,10001,5" gives source 1 (static), type 10001 (skybox) and id 5. The value
    /// needs at least three numbers, and the name before '=' is only used in the warning.
    /// </summary>
    private ScriptParam GetScriptParamFromString(string paramString)
    {
        if(string.IsNullOrEmpty(paramString))
            return null;

        string[] value = paramString.Split("="[0]);
        if(value.Length != 2) {
            DebugLog.Warning(value[0] + " not match 2 now is " + value.Length);
            return null;
        }

        int[] paramArr = ConvertHelper.StringToIntArray (value[1], 0, ","[0]);
        ScriptParam sp = new ScriptParam ();

        sp.mSourceType = paramArr [0];
        sp.mType = paramArr [1];
        sp.mId = paramArr [2];

        return sp;
    }

    /// <summary>
    /// Components are 0 to 255 and are divided by 255. Example: "255,0,0,128" gives (1, 0, 0, about
    /// 0.502). Fewer than four values logs a warning but index 3 is still read, so four are
    /// required.
    /// </summary>
    private Color GetColorFromString(string headStr, string colorString)
    {
        if(string.IsNullOrEmpty(colorString))
            return Color.clear;

        float[] value = ConvertHelper.StringToFloatArray (colorString, 0, ","[0]);
        if(value.Length != 4)
            DebugLog.Warning(headStr + " is not match 4 now is " + value.Length);

        return new Color (value [0] / 255, value [1] / 255, value [2] / 255, value [3] / 255);
    }

    /// <summary>
    /// A linear search that returns the first entry matching both type and id, or null.
    /// </summary>
    private SceneDirectorObject FindSceneEffect (int type, int id, List<SceneDirectorObject> list)
    {
        if (null == list)
            return null;

        for (int i = 0; i < list.Count; i++) {
            if(id == list[i].mId && type == list[i].mType)
            {
                return list[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Each referenced template is copied with the copy constructor of its own class. Source 1
    /// builds the Static class and any other source builds the Activity class. Because
    /// GetSceneEffect returns null for sources other than 1 and 2, only source 2 reaches the
    /// Activity branch. The casts hold because the loaders create that class for that type in each
    /// list.
    /// </summary>
    private void CreateLevelDirector(DirectorData dd)
    {
        if(null == dd || null == dd.mScriptArr)
            return;

        for(int i = 0; i < dd.mScriptArr.Length; i++)
        {
            // The shared table entry is found by source type, effect type and id.
            SceneDirectorObject sdo = GetSceneEffect(dd.mScriptArr[i].mSourceType, dd.mScriptArr[i].mType, dd.mScriptArr[i].mId);
            if(null == sdo)
                continue;

            if(10001 == dd.mScriptArr[i].mType) {
                if(1 == dd.mScriptArr[i].mSourceType) {
                    sdo = new SceneDirectorObject_SkyBox_Static((SceneDirectorObject_SkyBox_Static)sdo);
                } else {
                    sdo = new SceneDirectorObject_SkyBox_Activity((SceneDirectorObject_SkyBox_Activity)sdo);
                }
            } else if(10002 == dd.mScriptArr[i].mType) {
                if(1 == dd.mScriptArr[i].mSourceType) {
                    sdo = new SceneDirectorObject_Ambient_Static((SceneDirectorObject_Ambient_Static)sdo);
                } else {
                    sdo = new SceneDirectorObject_Ambient_Activity((SceneDirectorObject_Ambient_Activity)sdo);
                }
            } else if(10003 == dd.mScriptArr[i].mType) {
                if(1 == dd.mScriptArr[i].mSourceType) {
                    sdo = new SceneDirectorObject_Fog_Static((SceneDirectorObject_Fog_Static)sdo);
                } else {
                    sdo = new SceneDirectorObject_Fog_Activity((SceneDirectorObject_Fog_Activity)sdo);
                }
            } else if(10004 == dd.mScriptArr[i].mType) {
                if(1 == dd.mScriptArr[i].mSourceType) {
                    sdo = new SceneDirectorObject_Weather_Static((SceneDirectorObject_Weather_Static)sdo);
                } else {
                    sdo = new SceneDirectorObject_Weather_Activity((SceneDirectorObject_Weather_Activity)sdo);
                }
            } else {
                continue;
            }

            mCurrentSceneEffectList.Add(sdo);
        }
    }

    private void DetectMobileState()
    {
        // Only switches fog off at LOW quality; at other levels the fog setting is left as it is.
        if(CarPhy.EGAME_QUALITY.LOW == QualitySettingManager.Instance().GetCurrentQuailty())
        {
            RenderSettings.fog = false;
        }
    }


    public virtual void Main ()
    {
        
    }
}
