/*
 * Panel presenter whose initialize, enable and disable hooks are all empty.
 */
using UnityEngine;

public class PresenterPopupAsdFailed : PanelPresenter
{
    protected override void InitializePanel()
    {
    }

    protected override void OnPanelDisable()
    {
    }

    protected override void OnPanelEnable()
    {
    }
}
