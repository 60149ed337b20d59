// Stand-in for the sproto runtime: a dynamic value (table, array, integer, string, boolean or absent).
using System.Collections.Generic;

public class SpObject
{
    public enum ArgType { ARG_TABLE, ARG_ARRAY, ARG_INT, ARG_STRING, ARG_BOOLEAN, ARG_NULL }

    static readonly SpObject sEmpty = new SpObject(ArgType.ARG_NULL);

    ArgType mType;
    object mValue;
    Dictionary<string, SpObject> mTable;
    List<SpObject> mArray;

    // ARG_TABLE: alternating key, value; ARG_ARRAY: the elements. A null value means absent.
    public SpObject(ArgType type, params object[] items)
    {
        mType = type;
        if (type == ArgType.ARG_TABLE)
        {
            mTable = new Dictionary<string, SpObject>();
            for (int i = 0; items != null && i + 1 < items.Length; i += 2)
            {
                if (items[i + 1] != null)
                    mTable[(string)items[i]] = Wrap(items[i + 1]);
            }
        }
        else if (type == ArgType.ARG_ARRAY)
        {
            mArray = new List<SpObject>();
            if (items != null)
            {
                foreach (object o in items)
                    mArray.Add(Wrap(o));
            }
        }
    }

    internal static SpObject Wrap(object v)
    {
        if (v == null) return sEmpty;
        if (v is SpObject) return (SpObject)v;
        SpObject o = new SpObject(ArgType.ARG_NULL);
        if (v is string) { o.mType = ArgType.ARG_STRING; o.mValue = v; }
        else if (v is bool) { o.mType = ArgType.ARG_BOOLEAN; o.mValue = v; }
        else { o.mType = ArgType.ARG_INT; o.mValue = System.Convert.ToInt64(v); }
        return o;
    }

    internal void Set(string key, SpObject v) { mTable[key] = v; }
    internal void Add(SpObject v) { mArray.Add(v); }
    internal bool Has(string key) { return mTable != null && mTable.ContainsKey(key); }
    internal bool IsNull { get { return mType == ArgType.ARG_NULL; } }
    internal bool IsArray { get { return mType == ArgType.ARG_ARRAY; } }

    public SpObject this[string key]
    {
        get
        {
            SpObject v;
            if (mTable != null && mTable.TryGetValue(key, out v)) return v;
            return sEmpty;
        }
    }

    public SpObject this[int index]
    {
        get { return mArray != null && index >= 0 && index < mArray.Count ? mArray[index] : sEmpty; }
    }

    public int Count
    {
        get { return mArray != null ? mArray.Count : mTable != null ? mTable.Count : 0; }
    }

    public long AsLong()
    {
        if (mValue is long) return (long)mValue;
        if (mValue is bool) return (bool)mValue ? 1 : 0;
        return 0;
    }

    public int AsInt() { return (int)AsLong(); }
    public string AsString() { return mValue as string; }
    public bool AsBoolean() { return AsLong() != 0; }
    public SpObject AsTable() { return mTable != null || mArray != null ? this : null; }

    // The fields as text, for the game's message dump (Util.DumpObject).
    public override string ToString()
    {
        if (mTable != null)
        {
            List<string> fields = new List<string>();
            foreach (var p in mTable) fields.Add(p.Key + " = " + p.Value);
            return "{ " + string.Join(", ", fields) + " }";
        }
        if (mArray != null) return "[ " + string.Join(", ", mArray) + " ]";
        return mValue is string ? "\"" + mValue + "\"" : mValue == null ? "nil" : mValue.ToString();
    }
}
