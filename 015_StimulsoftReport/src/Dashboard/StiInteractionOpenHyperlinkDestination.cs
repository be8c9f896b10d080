namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Where an interaction opens a hyperlink: None leaves it to the viewer, Local opens it in place.
    /// </summary>
    public enum StiInteractionOpenHyperlinkDestination
    {
        None,

        Local
    }
}
