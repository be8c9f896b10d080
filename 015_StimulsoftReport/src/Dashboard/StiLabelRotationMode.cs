namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How the labels of an element are rotated.
    /// </summary>
    public enum StiLabelRotationMode
    {
        None
    }
}
