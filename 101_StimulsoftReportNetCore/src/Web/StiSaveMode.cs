namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// How a web designer saves a template: in the background (Hidden: the answer goes back to the designer), or in a
    /// visible request that the page answers (Visible), or to the client as a file (NewWindow).
    /// </summary>
    public enum StiSaveMode
    {
        Hidden,
        Visible,
        NewWindow
    }
}
