/*
 * Serializable pair of per-platform app ID strings, settable from the Unity inspector.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class AdfurikunMovieRewardAdConfig
{
    public string iPhoneAppID;
    public string androidAppID;
}
