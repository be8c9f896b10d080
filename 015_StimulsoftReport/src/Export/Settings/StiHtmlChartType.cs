namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// How the web exports are asked to write the charts: as images, as vector drawings, or as vector drawings with
    /// the script that animates them.
    /// </summary>
    public enum StiHtmlChartType
    {
        Image = 1,
        Vector = 2,
        AnimatedVector = 3
    }
}
