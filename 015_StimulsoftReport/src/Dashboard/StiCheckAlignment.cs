namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Side of the text on which a check box draws its check mark.
    /// </summary>
    public enum StiCheckAlignment
    {
        Left,

        Right
    }
}
