namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The drawing logic of the X (circular) axis of a radar area.
    /// </summary>
    public class StiXRadarAxisCoreXF : StiRadarAxisCoreXF
    {
        #region Properties
        public IStiXRadarAxis XAxis
        {
            get
            {
                return (IStiXRadarAxis)this.Axis;
            }
        }
        #endregion

        public StiXRadarAxisCoreXF(IStiXRadarAxis axis)
            : base(axis)
        {
        }
    }
}
