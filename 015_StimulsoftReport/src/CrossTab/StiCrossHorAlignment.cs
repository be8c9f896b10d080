namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// How a cross-tab is placed across its container: at its left, center or right, or stretched to its width.
    /// </summary>
    public enum StiCrossHorAlignment
    {
        Left,
        Center,
        Right,
        None,
        Width
    }
}
