namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Range
{
    /// <summary>
    /// The input of a range parameter in the parameters panel: the range that the viewer gives the report's variable.
    /// </summary>
    public interface IStiRangeItemControl
    {
        object Value { get; }
    }
}
