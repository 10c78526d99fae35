// Stand-ins for the ad services (AdColony, ChartboostSDK.Chartboost), Prime31's GUI base class
// and the BraviLix console logger.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ADCVideoZoneType { None, Interstitial, V4VC }

/// <summary>An ad network with no network: configured zones always have a video, which plays at once.</summary>
public static class AdColony
{
    static readonly HashSet<string> zones = new HashSet<string>();
    public static Action OnVideoStarted;
    public static Action<bool> OnVideoFinished;
    public static Action<bool, string> OnAdAvailabilityChange;
    public static Action<bool, string, int> OnV4VCResult;

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones.Clear();
        zones.UnionWith(zoneIds);
        foreach (string zone in zones) OnAdAvailabilityChange?.Invoke(true, zone);
    }
    public static bool IsVideoAvailable(string zoneId) { return zones.Contains(zoneId); }
    public static bool IsV4VCAvailable(string zoneId) { return zones.Contains(zoneId); }
    public static bool ShowVideoAd(string zoneId)
    {
        if (!zones.Contains(zoneId)) return false;
        Debug.Log("AdColony: playing a video in zone " + zoneId);
        OnVideoStarted?.Invoke();
        OnVideoFinished?.Invoke(true);
        return true;
    }
    /// <summary>Plays the rewarded video at once and reports its reward: one unit of the zone's currency.</summary>
    public static bool OfferV4VC(bool showPopup, string zoneId)
    {
        bool shown = ShowVideoAd(zoneId);
        OnV4VCResult?.Invoke(shown, "coin", 1);
        return shown;
    }
}

namespace ChartboostSDK
{
    public static class Chartboost
    {
        public static void init(string appId, string appSignature) { Debug.Log("Chartboost started for app " + appId); }
    }
}

namespace Prime31
{
    public class MonoBehaviourGUI : MonoBehaviour { }
}

namespace BraviLix
{
    public static class ConsoleUI
    {
        public static void Log(string message) { Debug.Log(message); }
    }
}
