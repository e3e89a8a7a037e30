// Stand-in for the SocialConnector sharing plug-in (SocialConnector, SocialConnectorAndroid): opens no app; logs each share and keeps the last one.
using UnityEngine;

public static class SocialConnector
{
    public enum ServiceType { Twitter, Facebook, Line }

    public class Shared { public string Text, Url, ImagePath; }

    public static Shared LastShare;
    public static int ShareCount;

    public static void Share(string text) { Share(text, null, null); }

    public static void Share(string text, string url, string textureUrl)
    {
        LastShare = new Shared { Text = text, Url = url, ImagePath = textureUrl };
        ShareCount++;
        Debug.Log("[SocialConnector stand-in] share: " + text + " | " + url + " | " + textureUrl);
    }
}

public static class SocialConnectorAndroid
{
    public static void Share(string text, string url, string imagePath) { SocialConnector.Share(text, url, imagePath); }
}
