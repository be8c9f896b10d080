namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A formatting rule of an indicator element.
    /// </summary>
    public interface IStiIndicatorElementCondition
    {
    }
}
