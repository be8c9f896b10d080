namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The drawing logic of the Y (radial) axis of a radar area.
    /// </summary>
    public class StiYRadarAxisCoreXF : StiRadarAxisCoreXF
    {
        #region Properties
        public IStiYRadarAxis YAxis
        {
            get
            {
                return (IStiYRadarAxis)this.Axis;
            }
        }
        #endregion

        public StiYRadarAxisCoreXF(IStiYRadarAxis axis)
            : base(axis)
        {
        }
    }
}
