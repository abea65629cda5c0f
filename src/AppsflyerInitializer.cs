/*
 * Starts the AppsFlyer SDK on Start, only when IsEnabled is set, using the dev key, the app's
 * bundle identifier and the AppsFlyerTrackerCallbacks string.
 */
using UnityEngine;

public class AppsflyerInitializer : MonoBehaviour
{
    public bool IsEnabled;

    public string AppsflyerDevKey;

    [Header("iOS")]
    public string AppID;

    [Header("Android")]
    public string AppsFlyerTrackerCallbacks;

    private void Start()
    {
        if (IsEnabled)
        {
            AppsFlyer.setAppsFlyerKey(AppsflyerDevKey);
            AppsFlyer.setAppID(Application.identifier);
            AppsFlyer.init(AppsflyerDevKey, AppsFlyerTrackerCallbacks);
        }
    }
}
