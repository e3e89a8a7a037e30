// Stand-in for the Zucks conversion-measurement plug-in (ZucksMeasurePlugin): sends nothing; keeps each call.
using System.Collections.Generic;
using UnityEngine;

public static class ZucksMeasurePlugin
{
    public static readonly List<KeyValuePair<string, string>> Conversions = new List<KeyValuePair<string, string>>();

    public static void setConversionWithcode(string key, string code)
    {
        Conversions.Add(new KeyValuePair<string, string>(key, code));
        Debug.Log("[Zucks stand-in] conversion " + key + " " + code);
    }
}
