namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.Value
{
    /// <summary>
    /// The input of one parameter in the parameters panel: the value that the viewer gives the report's variable.
    /// </summary>
    public interface IStiValueItemControl
    {
        object Value { get; }
    }
}
