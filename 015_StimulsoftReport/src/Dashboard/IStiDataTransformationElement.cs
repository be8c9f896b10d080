namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// An element whose data can be transformed (sorted, filtered, grouped) before it is shown.
    /// </summary>
    public interface IStiDataTransformationElement
    {
    }
}
