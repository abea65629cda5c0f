/*
 * Turns ad outcomes into events queued on the default event system. A started ad queues a started
 * event with its placement, and a finished one queues a watched event. A failed ad queues both a
 * failed event and a request to open the ads-failed panel, while no network asks for the
 * no-connection panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdHandler : IAdHandler
{
    public void HandleResult(AdResult result, string placement)
    {
        switch (result)
        {
            // Canceled, Error and any other result queue nothing.
            case AdResult.Canceled:
                break;
            case AdResult.Error:
                break;
            case AdResult.Failed:
                EventSystem.Default.Queue(EventVideoFailed.New(placement));
                EventSystem.Default.Queue(Events.UI.OpenPanel(PanelType.AdsFailed));
                break;
            case AdResult.NoNetwork:
                EventSystem.Default.Queue(Events.UI.OpenPanel(PanelType.NoInternetConnection));
                break;
            case AdResult.Finished:
                EventSystem.Default.Queue(EventVideoWatched.New(placement));
                break;
            default:
                break;
        }
    }
    public void HandleStart(string placement)
    {
        EventSystem.Default.Queue(EventVideoStarted.New(placement));
    }
}
