// Stand-in for the AppsFlyer SDK (attribution tracking): sends nothing; each call prints one line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Host.Print("[appsflyer] setAppsFlyerKey " + key);
    }

    public static void setAppID(string appleAppId)
    {
        Host.Print("[appsflyer] setAppID " + appleAppId);
    }

    public static void init(string key, string callbackObject)
    {
        Host.Print("[appsflyer] init " + key + " " + callbackObject);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Host.Print("[appsflyer] trackRichEvent " + eventName + string.Concat(eventValues.Select(pair => " " + pair.Key + "=" + pair.Value)));
    }

    public static void trackEvent(string eventName, string eventValue)
    {
        Host.Print("[appsflyer] trackEvent " + eventName + " " + eventValue);
    }
}
