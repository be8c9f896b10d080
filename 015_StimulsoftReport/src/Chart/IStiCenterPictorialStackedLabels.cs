namespace Stimulsoft.Report.Chart
{
    public interface IStiCenterPictorialStackedLabels :
        IStiSeriesLabels
    {
    }
}
