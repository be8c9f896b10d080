/*
 * Carries a series-type id with the chart area it applies to, both fixed at construction.
 */
namespace ObtaFen.Chart
{
    public class StiSeriesTypeEventArgs
    {
        #region Fields
        public readonly int Id; 
        public readonly Stimulsoft.Report.Chart.StiArea Area;
        #endregion

        public StiSeriesTypeEventArgs(int id, Stimulsoft.Report.Chart.StiArea area)
        {
            this.Id = id;
            this.Area = area;
        }
    }
}
