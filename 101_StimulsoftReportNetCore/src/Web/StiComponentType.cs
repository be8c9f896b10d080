namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The web component that sends a request ("dorlarel_component"): the Flash viewer or the Flash designer.
    /// </summary>
    public enum StiComponentType
    {
        ViewerFx,
        Designer
    }
}
