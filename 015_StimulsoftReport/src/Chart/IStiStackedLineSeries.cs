namespace Stimulsoft.Report.Chart
{
    public interface IStiStackedLineSeries :
        IStiStackedBaseLineSeries,
        IStiAllowApplyColorNegative
    {
    }
}
