/// <summary>
/// Shorthand factories for UI panel events. Each access builds a new instance.
/// </summary>
public static class Events
{
    public static class UI
    {
        public static ClosePanelEvent ClosePanel => new ClosePanelEvent();
        public static OpenPanelEvent OpenPanel(PanelType panelType) =>
            new OpenPanelEvent(panelType);
    }
}
