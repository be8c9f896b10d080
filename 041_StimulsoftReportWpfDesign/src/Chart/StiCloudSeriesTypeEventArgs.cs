/*
 * Carries a numeric id together with a chart area, both fixed at construction.
 */
namespace Stimulsoft.Report.WpfDesign.Chart
{
    public class StiCloudSeriesTypeEventArgs
    {
        public readonly int Id;

        public readonly Stimulsoft.Report.Chart.StiArea Area;

        public StiCloudSeriesTypeEventArgs(int id, Stimulsoft.Report.Chart.StiArea area)
        {
            Id = id;
            Area = area;
        }
    }
}
