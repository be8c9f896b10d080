namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of an axis of a radar area: it holds the axis it is made for, through which the chart reaches it.
    /// </summary>
    public class StiRadarAxisCoreXF
    {
        #region Properties
        public IStiRadarAxis Axis { get; set; }
        #endregion

        public StiRadarAxisCoreXF(IStiRadarAxis axis)
        {
            this.Axis = axis;
        }
    }
}
