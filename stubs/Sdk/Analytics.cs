// Stand-in for the Google Analytics client (Dortefen.Analytics.SimpleGoogleAnalytics): sends nothing; logs and keeps each hit.
using System.Collections.Generic;
using UnityEngine;

namespace Dortefen.Analytics
{
    public class SimpleGoogleAnalytics
    {
        public static readonly SimpleGoogleAnalytics Instance = new SimpleGoogleAnalytics();
        public readonly List<string> Hits = new List<string>();

        public void TrackScreenview(string screenName) { Hit("screenview:" + screenName); }
        public void TrackEvent(string category, string action, string label) { Hit("event:" + category + "/" + action + "/" + label); }

        void Hit(string hit)
        {
            Hits.Add(hit);
            Debug.Log("[Analytics stand-in] " + hit);
        }
    }
}
