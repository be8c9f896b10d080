namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Marks a component that the designers' report tree and component lists leave out (with its children).
    /// </summary>
    public interface IStiHideFromReportTree
    {
    }
}
