namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// One visual state of a button element.
    /// </summary>
    public interface IStiButtonVisualState
    {
    }
}
