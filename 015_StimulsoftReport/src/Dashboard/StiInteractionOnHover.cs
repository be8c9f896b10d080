namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// What an element does when the mouse hovers over its values.
    /// </summary>
    public enum StiInteractionOnHover
    {
        None,

        ShowToolTip,

        ShowHyperlink
    }
}
