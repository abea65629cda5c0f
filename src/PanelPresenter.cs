/*
 * Base for UI panels. Initialize caches the root, creates the subscription holders, runs subclass
 * setup and hides the object, so it must come before Show or Hide. Show and Hide toggle the object
 * and then call the subclass hooks.
 */
using UniRx;
using UnityEngine;

public abstract class PanelPresenter : MonoBehaviour
{
    protected RectTransform PanelViewRoot;
    protected bool IsShown;

    public PanelType PanelType;
    public PanelType ParentPanel;
    public ScreenType ScreenType;

    protected Disposables Lifecycle;

    public void Initialize()
    {
        PanelViewRoot = GetComponent<RectTransform>();
        Lifecycle = new Disposables();

        InitializePanel();

        gameObject.SetActive(false);
    }

    protected abstract void InitializePanel();

    protected abstract void OnPanelEnable();
    protected abstract void OnPanelDisable();

    public bool IsRootPanel
    {
        get { return ParentPanel == PanelType.None; }
    }

    public void Show()
    {
        IsShown = true;
        gameObject.SetActive(true);
        OnPanelEnable();
    }

    public void Hide()
    {
        IsShown = false;
        gameObject.SetActive(false);
        // Only screen-scoped subscriptions are disposed here; application-scoped ones outlive
        // hiding.
        Lifecycle.activeScreen.Clear();

        OnPanelDisable();
    }

    /// <summary>
    /// Two subscription groups: one cleared on each Hide, one kept for the panel's life.
    /// </summary>
    protected class Disposables
    {
        public CompositeDisposable activeScreen;
        public CompositeDisposable application;

        public Disposables()
        {
            activeScreen = new CompositeDisposable();
            application = new CompositeDisposable();
        }
    }
}
