using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsProvider : IAdProvider
{
    public void Show(string placement, Action<AdResult> onResult)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            onResult(AdResult.NoNetwork);
            return;
        }

        if (!Advertisement.IsReady(placement))
        {
            onResult(AdResult.Error);
            return;
        }

        Advertisement.Show(placement, new ShowOptions
        {
            resultCallback = result => onResult(ToAdResult(result))
        });
    }

    private static AdResult ToAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                return AdResult.Finished;
            case ShowResult.Skipped:
                return AdResult.Canceled;
            default:
                return AdResult.Failed;
        }
    }
}
