// Stand-in for NGUI's Localization: looks texts up by key in Resources/Localization ("KEY,Text" per line).
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    private static Dictionary<string, string> mTable;

    public static string Get(string key)
    {
        string text;
        if (key != null && Table.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }

    internal static void Reset()
    {
        mTable = null;
    }

    private static Dictionary<string, string> Table
    {
        get
        {
            if (mTable == null)
            {
                mTable = new Dictionary<string, string>();
                TextAsset asset = Resources.Load<TextAsset>("Localization");
                if (asset != null && asset.text != null)
                {
                    foreach (string raw in asset.text.Split('\n'))
                    {
                        string line = raw.TrimEnd('\r');
                        int comma = line.IndexOf(',');
                        if (comma > 0)
                        {
                            // Unlike NGUI, which reads one column per language and handles quoted
                            // fields, this takes everything after the first comma as the text,
                            // quotes included.
                            mTable[line.Substring(0, comma)] = line.Substring(comma + 1);
                        }
                    }
                }
            }
            return mTable;
        }
    }
}
