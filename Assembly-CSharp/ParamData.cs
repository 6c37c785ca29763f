/*
 * Stores loosely typed parameters as a tree of ParamData objects: leaf classes each wrap one
 * value, PDTable maps string keys to child entries, and PDArray keeps an indexed list of them.
 * Every container reads through a private TryGetValue<T> that casts an entry with "as", so asking
 * for the wrong kind acts like a missing entry and gives back a default. PDTable setters create or
 * replace entries on demand, while PDArray setters only change slots that already hold the same
 * kind. Nested containers come from AddTable and AddArray, which return the new child so callers
 * can fill it in place. AddFromHashtable fills a table from a Hashtable by choosing a setter from
 * each value's runtime type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 动态参数
/// </summary>
public class ParamData
{
    /// <summary>
    /// Tag that lets callers check the concrete subclass without a type test. Each subclass sets it
    /// in its constructor.
    /// </summary>
    protected EPDType mDataType;

    protected ParamData()
    {
        // Unknow is the tag only until the subclass constructor runs, because this base
        // constructor always runs first and the subclass then overwrites the tag through
        // SetDataType.
        mDataType = EPDType.Unknow;
    }

    public EPDType GetDataType()
    {
        // The tag is set by the constructor of the concrete class, so a PDTable reports Table and
        // a PDArray reports Array for their whole lifetime.
        return mDataType;
    }
    protected void SetDataType(EPDType type)
    {
        mDataType = type;
    }

}

public class PDInt : ParamData
{
    int mData;
    public PDInt()
    {
        this.SetDataType(EPDType.Int);
        mData = 0;
    }

    public int Get()
    {
        return mData;
    }
    public void Set(int data)
    {
        mData = data;
    }
}

public class PDUInt : ParamData
{
    uint mData;
    public PDUInt()
    {
        this.SetDataType(EPDType.UInt);
        mData = 0;
    }

    public uint Get()
    {
        return mData;
    }
    public void Set(uint data)
    {
        mData = data;
    }
}

public class PDInt16 : ParamData
{
    Int16 mData;
    public PDInt16()
    {
        this.SetDataType(EPDType.Int16);
        mData = 0;
    }

    public Int16 Get()
    {
        return mData;
    }
    public void Set(Int16 data)
    {
        mData = data;
    }
}

public class PDUInt16 : ParamData
{
    UInt16 mData;
    public PDUInt16()
    {
        this.SetDataType(EPDType.UInt16);
        mData = 0;
    }

    public UInt16 Get()
    {
        return mData;
    }
    public void Set(UInt16 data)
    {
        mData = data;
    }
}

public class PDSByte : ParamData
{
    SByte mData;
    public PDSByte()
    {
        this.SetDataType(EPDType.SByte);
        mData = 0;
    }

    public SByte Get()
    {
        return mData;
    }
    public void Set(SByte data)
    {
        mData = data;
    }
}

public class PDByte : ParamData
{
    Byte mData;
    public PDByte()
    {
        this.SetDataType(EPDType.Byte);
        mData = 0;
    }

    public Byte Get()
    {
        return mData;
    }
    public void Set(Byte data)
    {
        mData = data;
    }
}

public class PDFloat : ParamData
{
    float mData;
    public PDFloat()
    {
        this.SetDataType(EPDType.Float);
        mData = 0;
    }

    public float Get()
    {
        return mData;
    }
    public void Set(float data)
    {
        mData = data;
    }
}

public class PDDouble : ParamData
{
    double mData;
    public PDDouble()
    {
        this.SetDataType(EPDType.Double);
        mData = 0;

    }

    public double Get()
    {
        return mData;
    }
    public void Set(double data)
    {
        mData = data;
    }
}

public class PDString : ParamData
{
    string mData;
    public PDString()
    {
        this.SetDataType(EPDType.String);
        mData = String.Empty;
    }

    public string Get()
    {
        return mData;
    }
    public void Set(string data)
    {
        mData = data;
    }
}

public class PDObject : ParamData
{
    /// <summary>
    /// Object here is System.Object, because this file does not import UnityEngine.
    /// </summary>
    Object mData;
    public PDObject()
    {
        this.SetDataType(EPDType.Object);
        mData = null;
    }

    public Object Get()
    {
        return mData;
    }
    public void Set(object data)
    {
        mData = data;
    }
}

public class PDTable : ParamData
{
    /// <summary>
    /// Keys are case-sensitive. Null or empty keys are rejected by the public accessors.
    /// </summary>
    Dictionary<string, ParamData> mData;
    public PDTable()
    {
        this.SetDataType(EPDType.Table);
        // The dictionary is created here and never reassigned, so every method below can use it
        // without a null check.
        mData = new Dictionary<string, ParamData>();
    }

    public void Clear()
    {
        // Only this table's entries are dropped; a child table or array already handed out by
        // GetTable or AddTable stays usable by whoever holds it.
        mData.Clear();
    }

    public bool HasValue(string key)
    {
        // This is true for an entry of any kind, including a null stored through SetTable or
        // SetArray. The key skips IsKeyValid here, so a null key makes ContainsKey throw.
        if (mData.ContainsKey(key))
        {
            return true;
        }
        return false;
    }

    //把另一张表的所有项加入本表
    public void CloneTable(PDTable data)
    {
        // Entries are shared, not copied, so later changes through either table show in both. A
        // key already in this table makes Add throw, after earlier entries have already been
        // added.
        var enumer = data.mData.GetEnumerator();
        while (enumer.MoveNext())
        {
            mData.Add(enumer.Current.Key, enumer.Current.Value);
        }
    }
    //----------------------

    private bool IsKeyValid(string key)
    {
        // Both the getters and the setters treat a failed check as a quiet no-op: getters return
        // their default and setters store nothing.
        if (string.IsNullOrEmpty(key))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns false when the key holds a different ParamData type. Setters rely on this to replace
    /// such an entry.
    /// </summary>
    private bool TryGetValue<T>(string key, out T paramT) where T : ParamData
    {
        // paramT starts as null so that every false return leaves the out value empty. For
        // example, if "hp" holds a PDFloat, TryGetValue<PDInt>("hp") gets null from the "as" cast
        // and returns false.
        paramT = null;
        if (this.IsKeyValid(key))
        {
            ParamData data = null;
            if (mData.TryGetValue(key, out data))
            {
                paramT = data as T;
                if (paramT != null)
                {
                    return true;
                }
            }
        }
        return false;
    }


    private void DelValue(string key)
    {
        mData.Remove(key);
    }
    private bool AddValue<T>(string key, T paramT) where T : ParamData
    {
        // Callers reach this only after TryGetValue failed, so the key is either absent or holds
        // another kind; the indexer branch replaces that other entry.
        if (mData.ContainsKey(key))
        {
            mData[key] = paramT;
        }
        else
        {
            mData.Add(key, paramT);
        }

        return true;
    }

    /// <summary>
    /// An existing entry under the key is replaced. SetTable, AddTable and SetArray therefore
    /// overwrite an existing key, as AddArray does through AddValue.
    /// </summary>
    private bool SetValue<T>(string key, T paramT) where T : ParamData
    {
        mData[key] = paramT;
        return true;
    }


    //---------------------------
    public void AddFromHashtable(Hashtable table)
    {
        // Entries are visited in the Hashtable's own order, and a key that appears again through a
        // later setter call simply overwrites the earlier value.
        var enumer = table.GetEnumerator();
        while (enumer.MoveNext())
        {
            DictionaryEntry entry = (DictionaryEntry)enumer.Current;
            // A key that is not a string becomes null here, so the setter it reaches rejects it in
            // IsKeyValid and the entry is silently skipped.
            string key = entry.Key as string;
            object value = entry.Value;
            // A null value throws here.
            Type type = value.GetType();
            //目前只支持基础类型和object的记录
            if (type == typeof(int))
            {
                // The value's runtime type is already int, so Convert only unboxes it; the same
                // holds for each typed branch below.
                this.SetInt(key, Convert.ToInt32(value));
            }
            else if (type == typeof(uint))
            {
                this.SetUInt(key, Convert.ToUInt32(value));
            }
            else if (type == typeof(Int16))
            {
                this.SetInt16(key, Convert.ToInt16(value));
            }
            else if (type == typeof(UInt16))
            {
                this.SetUInt16(key, Convert.ToUInt16(value));
            }
            else if (type == typeof(float))
            {
                this.SetFloat(key, Convert.ToSingle(value));
            }
            else if (type == typeof(string))
            {
                this.SetString(key, Convert.ToString(value));
            }
            else if (type == typeof(object))
            {
                // Only a plain object instance has exactly this type; every other reference or
                // value type goes to the next branch.
                this.SetObject(key, value);
            }
            else if (type.IsSubclassOf(typeof(object)))
            {
                // Every runtime type except object itself derives from object, so values such as a
                // double or a byte land here and are stored boxed in a PDObject. They then read
                // back through GetObject, not a typed getter.
                this.SetObject(key, value);
            }
            else
            {
                DebugLog.Error("can not add param from hashtable. type: " + type);
            }


        }
    }

    //get
    public int GetInt(string key)
    {
        // A missing key and a key holding another kind both give 0, so a stored 0 cannot be told
        // apart from an absent one.
        return GetInt(key, 0);
    }
    public int GetInt(string key, int defaultVal)
    {
        // TryGetValue repeats this key check, so this outer check only saves the lookup. For
        // example, after SetFloat("x", 1.5f), GetInt("x") returns the default because no
        // conversion between kinds is ever tried.
        if (this.IsKeyValid(key))
        {
            PDInt paramT = null;
            if (TryGetValue<PDInt>(key, out paramT))
            {
                return paramT.Get();
            }
        }

        return defaultVal;
    }

    //set
    public void SetInt(string key, int data)
    {
        if (this.IsKeyValid(key))
        {
            PDInt paramT = null;
            // If the key holds another kind of value, it is replaced by a new entry of this kind.
            if (!TryGetValue<PDInt>(key, out paramT))
            {
                paramT = new PDInt();
                AddValue<PDInt>(key, paramT);
            }
            // An existing PDInt is changed in place rather than replaced, so only one entry object
            // exists per key for as long as its kind stays the same.
            paramT.Set(data);
        }
    }
    //====
    //get
    public uint GetUInt(string key)
    {
        // Unsigned, Int16 and UInt16 entries are separate kinds. A value stored with SetInt is not
        // found by GetUInt even when it is non-negative.
        return GetUInt(key, 0);
    }
    public uint GetUInt(string key, uint defaultVal)
    {
        if (this.IsKeyValid(key))
        {
            PDUInt paramT = null;
            if (TryGetValue<PDUInt>(key, out paramT))
            {
                return paramT.Get();
            }
        }

        return defaultVal;
    }

    //set
    public void SetUInt(string key, uint data)
    {
        if (this.IsKeyValid(key))
        {
            PDUInt paramT = null;
            if (!TryGetValue<PDUInt>(key, out paramT))
            {
                paramT = new PDUInt();
                AddValue<PDUInt>(key, paramT);
            }
            paramT.Set(data);
        }
    }
    //====
    //get
    public Int16 GetInt16(string key)
    {
        return GetInt16(key, 0);
    }
    public Int16 GetInt16(string key, Int16 defaultVal)
    {
        if (this.IsKeyValid(key))
        {
            PDInt16 paramT = null;
            if (TryGetValue<PDInt16>(key, out paramT))
            {
                return paramT.Get();
            }
        }

        return defaultVal;
    }

    //set
    public void SetInt16(string key, Int16 data)
    {
        if (this.IsKeyValid(key))
        {
            PDInt16 paramT = null;
            if (!TryGetValue<PDInt16>(key, out paramT))
            {
                paramT = new PDInt16();
                AddValue<PDInt16>(key, paramT);
            }
            paramT.Set(data);
        }
    }
    //====
    //get
    public UInt16 GetUInt16(string key)
    {
        return GetUInt16(key, 0);
    }
    public UInt16 GetUInt16(string key, UInt16 defaultVal)
    {
        if (this.IsKeyValid(key))
        {
            PDUInt16 paramT = null;
            if (TryGetValue<PDUInt16>(key, out paramT))
            {
                return paramT.Get();
            }
        }

        return defaultVal;
    }

    //set
    public void SetUInt16(string key, UInt16 data)
    {
        if (this.IsKeyValid(key))
        {
            PDUInt16 paramT = null;
            if (!TryGetValue<PDUInt16>(key, out paramT))
            {
                paramT = new PDUInt16();
                AddValue<PDUInt16>(key, paramT);
            }
            paramT.Set(data);
        }
    }
    //====
    //get
    public float GetFloat(string key)
    {
        // The int literal 0 is widened to a float default of 0.0.
        return GetFloat(key, 0);
    }
    public float GetFloat(string key, float defaultVal)
    {
        if (this.IsKeyValid(key))
        {
            PDFloat paramT = null;
            if (TryGetValue<PDFloat>(key, out paramT))
            {
                return paramT.Get();
            }
        }

        return defaultVal;
    }

    //set
    public void SetFloat(string key, float data)
    {
        if (this.IsKeyValid(key))
        {
            PDFloat paramT = null;
            if (!TryGetValue<PDFloat>(key, out paramT))
            {
                paramT = new PDFloat();
                AddValue<PDFloat>(key, paramT);
            }
            paramT.Set(data);
        }
    }
    //====
    //get
    public string GetString(string key)
    {
        // The default is an empty string, but a null saved through SetString is returned as null,
        // since the entry exists and is a PDString.
        return GetString(key, String.Empty);
    }
    public string GetString(string key, string defaultVal)
    {
        if (this.IsKeyValid(key))
        {
            PDString paramT = null;
            if (TryGetValue<PDString>(key, out paramT))
            {
                return paramT.Get();
            }
        }

        return defaultVal;
    }

    //set
    public void SetString(string key, string data)
    {
        if (this.IsKeyValid(key))
        {
            PDString paramT = null;
            if (!TryGetValue<PDString>(key, out paramT))
            {
                paramT = new PDString();
                AddValue<PDString>(key, paramT);
            }
            // Unlike the key, data is not checked, so a null string is stored as is.
            paramT.Set(data);
        }
    }
    //====
    //get
    public Object GetObject(string key)
    {
        // Entries stored through the typed setters are not PDObject, so reading them here gives
        // null; only SetObject or the object branches of AddFromHashtable make readable entries.
        return GetObject(key, null);
    }
    public Object GetObject(string key, Object defaultVal)
    {
        if (this.IsKeyValid(key))
        {
            PDObject paramT = null;
            if (TryGetValue<PDObject>(key, out paramT))
            {
                return paramT.Get();
            }
        }

        return defaultVal;
    }
    public T GetObject<T>(string key) where T : class
    {
        // The "as" cast gives null both for a missing key and for a stored object of another
        // class, so callers cannot tell these two cases apart.
        T t = GetObject(key) as T;
        return t;
    }

    //set
    public void SetObject(string key, object data)
    {
        if (this.IsKeyValid(key))
        {
            PDObject paramT = null;
            if (!TryGetValue<PDObject>(key, out paramT))
            {
                paramT = new PDObject();
                AddValue<PDObject>(key, paramT);
            }
            // Passing null stores an entry whose value is null, which GetObject then returns in
            // place of its default.
            paramT.Set(data);
        }
    }
    //-------数据表--------
    //get
    public PDTable GetTable(string key)
    {
        if (this.IsKeyValid(key))
        {
            PDTable data = null;
            if (this.TryGetValue<PDTable>(key, out data))
            {
                // The returned table is the stored instance, so changes made through it show up in
                // this table without any further set call.
                return data;
            }
        }
        // Missing keys and keys holding a different type both log an error and return null.
        DebugLog.Error("PDTable can not get:" + key);
        return null;
    }

    //set
    public void SetTable(string key, PDTable data)
    {
        if (this.IsKeyValid(key))
        {
            // data is not checked, so null can be stored; HasValue then reports the key, yet
            // GetTable logs an error and returns null, because the "as" cast of null fails.
            this.SetValue<PDTable>(key, data);
        }
    }

    public PDTable AddTable(string key)
    {
        if (this.IsKeyValid(key))
        {
            // A fresh empty table is made on every call, so calling AddTable on a key that already
            // holds a table drops that table's contents from this one.
            PDTable data = new PDTable();
            this.SetValue<PDTable>(key, data);
            return data;
        }
        // A null or empty key gives null and stores nothing, so callers that chain calls on the
        // result need a valid key.
        return null;
    }
    //-------数据表--------
    //get
    public PDArray GetArray(string key)
    {
        if (this.IsKeyValid(key))
        {
            PDArray data = null;
            if (this.TryGetValue<PDArray>(key, out data))
            {
                return data;
            }
        }
        // The message names PDTable for array lookups as well, so the log text alone does not show
        // which kind was requested.
        DebugLog.Error("PDTable can not get:" + key);
        return null;
    }

    //set
    public void SetArray(string key, PDArray data)
    {
        if (this.IsKeyValid(key))
        {
            this.SetValue<PDArray>(key, data);
        }
    }

    public PDArray AddArray(string key)
    {
        if (this.IsKeyValid(key))
        {
            PDArray data = new PDArray();
            // AddValue overwrites the same way SetValue does, so an existing array under this key
            // is replaced by the new empty one.
            this.AddValue<PDArray>(key, data);
            return data;
        }
        return null;
    }

}

/// <summary>
/// Unlike PDTable, the setters here only change an existing element of the same kind. New elements
/// can be added only through AddTable and AddArray.
/// </summary>
public class PDArray : ParamData
{
    /// <summary>
    /// The list is public, so code outside this class can append or replace elements directly,
    /// bypassing the index checks and the kind checks of the setters.
    /// </summary>
    public List<ParamData> mData;
    public PDArray()
    {
        this.SetDataType(EPDType.Array);
        mData = new List<ParamData>();
    }

    public void Clear()
    {
        // After this, every index is out of range until AddTable or AddArray appends again.
        mData.Clear();
    }

    //--------公共函数---------
    public int GetCount()
    {
        return mData.Count;
    }

    public bool HasValue(int index)
    {
        // Valid indices are 0..Count-1. Anything else makes the getters log and return a default,
        // and makes the setters do nothing.
        if (index < 0 || index >= GetCount())
        {
            return false;
        }
        return true;
    }

    private bool TryGetValue<T>(int index, out T paramT) where T : ParamData
    {
        paramT = null;
        // The range check runs first, so the list indexer below cannot throw for a bad index.
        if (this.HasValue(index))
        {
            paramT = mData[index] as T;
            if (paramT != null)
            {
                return true;
            }
        }
        return false;
    }

    private void DelValue(int index)
    {
        mData.RemoveAt(index);
    }
    private bool AddValue<T>(T paramT) where T : ParamData
    {
        mData.Add(paramT);
        return true;
    }

    private bool SetValue<T>(int index, T paramT) where T : ParamData
    {
        // Callers have already checked the index through TryGetValue, so this check only guards
        // direct use of SetValue.
        if (index < 0 || index >= GetCount())
        {
            return false;
        }
        mData[index] = paramT;

        return true;
    }
    //--------基本类型---------
    //get
    public int GetInt(int index)
    {
        PDInt paramT = null;
        // For an array with two elements, GetInt(2) fails the range check in HasValue, and
        // GetInt(0) on a slot holding a PDTable fails the cast; both log and return 0.
        if (this.TryGetValue<PDInt>(index, out paramT))
        {
            int data = paramT.Get();
            return data;
        }
        DebugLog.Error("PDArray can not get:" + index);
        return 0;
    }

    //set
    public void SetInt(int index, int data)
    {
        PDInt paramT = null;
        if (!this.TryGetValue<PDInt>(index, out paramT))
        {
            DebugLog.Error("PDArray can not set:" + index);
            return;
        }
        // The PDInt already in the slot is changed in place, so the slot keeps the same element
        // object.
        paramT.Set(data);
    }
    //----------
    //get
    public uint GetUInt(int index)
    {
        PDUInt paramT = null;
        if (!this.TryGetValue<PDUInt>(index, out paramT))
        {
            DebugLog.Error("PDArray can not get:" + index);
            return 0;
        }
        else
        {
            return paramT.Get();
        }
    }
    //set

    public void SetUInt(int index, uint data)
    {
        PDUInt paramT = null;
        if (!this.TryGetValue<PDUInt>(index, out paramT))
        {
            DebugLog.Error("PDArray can not set:" + index);
            return;
        }
        paramT.Set(data);
    }
    //----------
    //get
    public float GetFloat(int index)
    {
        PDFloat paramT = null;
        if (!this.TryGetValue<PDFloat>(index, out paramT))
        {
            DebugLog.Error("PDArray can not get:" + index);
            return 0;
        }
        else
        {
            return paramT.Get();
        }
    }
    //set

    public void SetFloat(int index, float data)
    {
        PDFloat paramT = null;
        if (!this.TryGetValue<PDFloat>(index, out paramT))
        {
            DebugLog.Error("PDArray can not set:" + index);
            return;
        }
        paramT.Set(data);
    }
    //----------
    //get
    public string GetString(int index)
    {
        PDString paramT = null;
        if (!this.TryGetValue<PDString>(index, out paramT))
        {
            // Like the other getters, this logs and returns a default, here an empty string, both
            // for a bad index and for a slot of another kind.
            DebugLog.Error("PDTable can not get:" + index);
            return String.Empty;
        }
        else
        {
            return paramT.Get();
        }
    }
    //set

    public void SetString(int index, string data)
    {
        PDString paramT = null;
        if (!this.TryGetValue<PDString>(index, out paramT))
        {
            DebugLog.Error("PDArray can not set:" + index);
            return;
        }
        paramT.Set(data);
    }
    //----------
    //get
    public Object GetObject(int index)
    {
        PDObject paramT = null;
        if (!this.TryGetValue<PDObject>(index, out paramT))
        {
            // A slot holding null or any kind other than PDObject gives null, which is the same
            // result as a stored null object.
            DebugLog.Error("PDTable can not get:" + index);
            return null;
        }
        else
        {
            return paramT.Get();
        }
    }
    //set

    public void SetObject(int index, object data)
    {
        PDObject paramT = null;
        if (!this.TryGetValue<PDObject>(index, out paramT))
        {
            DebugLog.Error("PDArray can not set:" + index);
            return;
        }
        paramT.Set(data);
    }
    //----------
    //-------数据表--------
    //get
    public PDTable GetTable(int index)
    {
        PDTable data = null;
        if (!this.TryGetValue<PDTable>(index, out data))
        {
            DebugLog.Error("PDTable can not get:" + index);
            // The same null comes back for an index out of range and for a slot holding another
            // kind, so callers must check the result before using it.
            return null;
        }
        return data;
    }

    //set
    public void SetTable(int index, PDTable data)
    {
        PDTable tempData = null;
        // The new table is stored only when the slot already holds a PDTable. A slot holding any
        // other kind is left unchanged.
        if (!this.TryGetValue<PDTable>(index, out tempData))
        {
            DebugLog.Error("PDArray can not set:" + index);
            return;
        }
        // The slot is replaced by the given instance, not copied into, so the table that was there
        // before is no longer reachable through this array.
        this.SetValue<PDTable>(index, data);
    }

    public PDTable AddTable()
    {
        PDTable data = new PDTable();
        // The new table is appended at the end, so its index is the count before the call; with
        // three elements it becomes index 3.
        this.AddValue<PDTable>(data);
        return data;
    }
    //-------数据表--------
    //get
    public PDArray GetArray(int index)
    {
        PDArray data = null;
        if (!this.TryGetValue<PDArray>(index, out data))
        {
            DebugLog.Error("PDTable can not get:" + index);
            return null;
        }
        // The stored instance is returned, so elements appended to it through AddTable or AddArray
        // become part of this array's tree.
        return data;
    }

    //set
    public void SetArray(int index, PDArray data)
    {
        PDArray tempData = null;
        if (!this.TryGetValue<PDArray>(index, out tempData))
        {
            DebugLog.Error("PDArray can not set:" + index);
            return;
        }
        // data is not checked, so a null can be stored; after that, the slot no longer casts to
        // PDArray, and later SetArray or GetArray calls on this index fail with a logged error.
        this.SetValue<PDArray>(index, data);
    }

    public PDArray AddArray()
    {
        PDArray data = new PDArray();
        // Each call grows the array by one, and the returned array is the only handle to it until
        // GetArray is called with its index, which is GetCount() minus one right after this call.
        this.AddValue<PDArray>(data);
        return data;
    }
}
