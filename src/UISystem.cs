/*
 * Loads every panel prefab from Resources/Screens as a hidden child at Awake and starts on the
 * characters panel. Open and close events then switch between panels. A full panel replaces the
 * current one, which is hidden, while any other screen type is drawn on top and records the
 * current panel as its parent. Closing hides the current screen and makes its parent current,
 * showing it again only for a full panel that isn't the root.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UISystem : MonoBehaviour, IEventListener
{
    private PanelPresenter CurrentPanel { get; set; }
    private PanelPresenter PreviousPanel { get; set; }
    [SerializeField] private List<PanelPresenter> _panels;
    public List<PanelPresenter> LoadPanels()
    {
        List<PanelPresenter> panels = new List<PanelPresenter>();
       
        GameObject[] panelsGameObject = Resources.LoadAll<GameObject>("Screens");

        foreach (var prefab in panelsGameObject)
        {
            GameObject panelObj = Instantiate(prefab, this.transform);

            PanelPresenter presenter = panelObj.GetComponent<PanelPresenter>();
            // Prefabs without a PanelPresenter are still instantiated and hidden, but never
            // tracked.
            if (presenter != null)
            {
                panels.Add(presenter);
            }
            panelObj.SetActive(false);
        }

        return panels;
    }
    public void Awake()
    {
        // Listeners are added before the panels load and removed again in OnDestroy.
        Subscribe();     
        _panels = LoadPanels();
    }
    public void Start()
    {
        _panels.ForEach(x => x.Initialize());
        // Find returns null if no characters panel was loaded, and Show would then throw.
        CurrentPanel = _panels.Find(x => x.PanelType == PanelType.CharactersPanel);
        CurrentPanel.Show();
    }
    public void OpenPanel(OpenPanelEvent e)
    {
        // First throws InvalidOperationException if no loaded panel has the requested type.
        PanelPresenter nextPanel = _panels.First(panel => panel.PanelType == e.PanelType);
        if (nextPanel.ScreenType == ScreenType.Panel)
        {
            CurrentPanel.Hide();
        }
        else
        {
            // Moving to last sibling draws the overlay above the panel it opens from.
            nextPanel.gameObject.transform.SetAsLastSibling();
            nextPanel.ParentPanel = CurrentPanel.PanelType;
        }

        nextPanel.Show();
        CurrentPanel = nextPanel;
    }
    public void CloseCurrentPanel(ClosePanelEvent e)
    {
        CurrentPanel.Hide();
        // The parent lookup runs before the root check, so any current panel needs a ParentPanel
        // that matches a loaded panel.
        PanelPresenter previous = _panels.First(panel => panel.PanelType == CurrentPanel.ParentPanel);

        if (CurrentPanel.ScreenType == ScreenType.Panel)
        {
            if (CurrentPanel.IsRootPanel)
            {
                return;
            }
            previous.Show();
        }
        // For an overlay the parent was never hidden, so it only becomes current again.
        CurrentPanel = previous;
    }
    public void Subscribe()
    {
        EventSystem.Default.AddListener<OpenPanelEvent>(OpenPanel);
        EventSystem.Default.AddListener<ClosePanelEvent>(CloseCurrentPanel);
    }
    public void Unsubscribe()
    {
        EventSystem.Default.RemoveListener<OpenPanelEvent>(OpenPanel);
        EventSystem.Default.RemoveListener<ClosePanelEvent>(CloseCurrentPanel);
    }
    private void OnDestroy()
    {
        Unsubscribe();
    }
}
