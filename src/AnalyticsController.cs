/*
 * Subscribes to game events in its constructor and reports each one as a named custom event to
 * both Unity Analytics and AppsFlyer. The events are session start, player death, spin, video
 * start, finish and failure, skin purchase, and sound and music switches. Parameters are built as
 * one object dictionary, started by EventParams and extended by chained And calls. TrackEvent then
 * sends that dictionary unchanged to Unity and a string-valued copy to AppsFlyer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Analytics;

public class AnalyticsController
{
    /// <summary>
    /// Each handler is registered with the default event system as soon as an instance is
    /// constructed.
    /// </summary>
    public AnalyticsController()
    {
        EventSystem.Default.AddListener<EventSessionStart>(OnSessionStart);
        EventSystem.Default.AddListener<EventPlayerDeath>(OnPlayerDeath);
        EventSystem.Default.AddListener<EventSpinStarted>(OnSpinStart);
        EventSystem.Default.AddListener<EventVideoStarted>(OnVideoStarted);
        EventSystem.Default.AddListener<EventVideoWatched>(OnVideoWatched);
        EventSystem.Default.AddListener<EventVideoFailed>(OnVideoFailed);
        EventSystem.Default.AddListener<EventSkinPurchase>(OnSkinPurchace);
        EventSystem.Default.AddListener<EventSoundSwitched>(OnSoundSwitch);
        EventSystem.Default.AddListener<EventMusicSwitched>(OnMucicSwitch);
    }

    private void OnMucicSwitch(EventMusicSwitched e)
    {
        // Only a true value is reported; switching with false sends nothing.
        if(e.value)
            TrackEvent("MusicMuted");
    }

    private void OnSoundSwitch(EventSoundSwitched e)
    {
        if (e.value)
            TrackEvent("SoundMuted");
    }

    private void OnSkinPurchace(EventSkinPurchase e)
    {
        // And adds to the same dictionary and returns it, so this chain yields one dictionary with
        // two keys.
        var eventParam = EventParams("CharacterName", e.character).And("UnlockCurrency", e.unlockCurrency);
        TrackEvent("CharacterUnlock", eventParam);
    }

    private void OnVideoStarted(EventVideoStarted e)
    {
        var eventParam = EventParams("Placement", e.placement);
        TrackEvent("VideoStarted", eventParam);
    }

    private void OnVideoWatched(EventVideoWatched e)
    {
        var eventParam = EventParams("Placement", e.placement);
        TrackEvent("VideoWatched", eventParam);
    }
    private void OnVideoFailed(EventVideoFailed e)
    {
        var eventParam = EventParams("Placement", e.placement);
        TrackEvent("VideoFailed", eventParam);
    }

    private void OnSpinStart(EventSpinStarted e)
    {
        var eventParam = EventParams("IsFree", e.isFree);
        TrackEvent("SpinActivate", eventParam);
    }

    private void OnSessionStart(EventSessionStart e)
    {
        var eventParam = EventParams("SoftAmount", e.softAmount);
        TrackEvent("SessionStart", eventParam);
    }
    
    private void OnPlayerDeath(EventPlayerDeath e)
    {
        // Five keys: the score, the death context and three fields of the round's generation data.
        var eventParam = 
            EventParams("Score", e.score)
            .And("DeathType", e.deathContext)
            .And("GenerationType", e.generationData.GenerationType)
            .And("BossPackID", e.generationData.BossPackID)
            .And("ProjectileID", e.generationData.ID);

        TrackEvent("RoundEnd", eventParam);
    }
    
    /// <summary>
    /// Both services get the same event name; Unity takes the values as objects, AppsFlyer gets
    /// them converted to strings by Cast.
    /// </summary>
    private void TrackEvent(string eventName, Dictionary<string, object> eventParams)
    {
        Analytics.CustomEvent(eventName, eventParams);
        AppsFlyer.trackRichEvent(eventName, eventParams.Cast());
    }

    /// <summary>
    /// AppsFlyer's trackEvent receives the event name as both its name and its value argument.
    /// </summary>
    private void TrackEvent(string eventName)
    {
        Analytics.CustomEvent(eventName);
        AppsFlyer.trackEvent(eventName, eventName);
    }

    /// <summary>
    /// Starts a fresh one-entry dictionary that And can extend.
    /// </summary>
    private static Dictionary<string, object> EventParams(string key, object value)
    {
        Dictionary<string, object> eventParams = new Dictionary<string, object>();
        eventParams.Add(key, value);
        return eventParams;
    }
}
/// <summary>
/// Dictionary helpers used to build and send analytics parameters.
/// </summary>
internal static class AnalyticExtensions
{

    /// <summary>
    /// Copies each entry using its value's ToString(), so a null value throws
    /// NullReferenceException here.
    /// </summary>
    public static Dictionary<string,string> Cast(this Dictionary<string, object> dict)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach(var kvp in dict)
        {
            result.Add(kvp.Key, kvp.Value.ToString());
        }
        return result;
    }
    /// <summary>
    /// Mutates and returns the same dictionary so calls chain; a key already present makes Add
    /// throw ArgumentException.
    /// </summary>
    public static Dictionary<string, object> And(this Dictionary<string, object> dict, string key, object value)
    {
        dict.Add(key, value);
        return dict;
    }
    /// <summary>
    /// Each entry becomes a newline followed by " { key : value } ", so {Score=3} gives a newline
    /// then " { Score : 3 } "; an empty dictionary gives an empty string.
    /// </summary>
    public static string ToVerboseString(this Dictionary<string, object> dict)
    {
        string result = string.Empty;
        foreach(var kvp in dict)
        {
            string entry = " { "+kvp.Key+" : "+kvp.Value+" } ";
            result += Environment.NewLine+entry;
        }
        return result;
    }
}
