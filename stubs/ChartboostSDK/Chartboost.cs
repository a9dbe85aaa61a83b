/*
 * Ad service stand-in for ChartboostSDK: no network and no ads. cacheInterstitial keeps an ad ready
 * for a location, hasInterstitial tells whether one is ready, and showInterstitial writes a line to
 * the log and uses it up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }

        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> ready = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location) { ready.Add(location); }
        public static bool hasInterstitial(CBLocation location) { return ready.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (ready.Remove(location)) Debug.Log("Chartboost: interstitial shown at " + location);
        }
    }
}
