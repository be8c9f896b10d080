using Stimulsoft.Report.Chart;

namespace Stimulsoft.Wizard.Wpf.Wizards.Chart
{
    /// <summary>
    /// Carries the index of the series type that the types page chose and the chart area it belongs to.
    /// </summary>
    public class StiSeriesTypeEventArgs
    {
        #region Fields
        public readonly int Id;

        public readonly StiArea Area;
        #endregion

        public StiSeriesTypeEventArgs(int id, StiArea area)
        {
            this.Id = id;
            this.Area = area;
        }
    }
}
