namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The action that a request of a web component asks for (the "dorlarel_action" value of the request).
    /// </summary>
    public enum StiAction
    {
        None,
        Resource,
        GetReport,
        Variables,
        Sorting,
        DrillDown,
        BookmarkAction,
        DesignComponent,
        DesignMap,
        Print,
        Export,
        Localization
    }
}
