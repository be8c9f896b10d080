namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of the grid lines of a radar area: it holds the grid lines it is made for, through which the chart reaches it.
    /// </summary>
    public class StiRadarGridLinesCoreXF
    {
        #region Properties
        public IStiRadarGridLines GridLines { get; set; }
        #endregion

        public StiRadarGridLinesCoreXF(IStiRadarGridLines gridLines)
        {
            this.GridLines = gridLines;
        }
    }
}
