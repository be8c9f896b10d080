namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The web component that sent a request (the "dorlarel_component" value of the request).
    /// </summary>
    public enum StiComponentType
    {
        None,
        Viewer,
        ViewerFx,
        Designer,
        DesignerFx
    }
}
