namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of an axis of a 3D area: it holds the axis it is made for, through which the chart reaches it.
    /// </summary>
    public class StiAxisCoreXF3D
    {
        #region Properties
        public IStiAxis3D Axis { get; set; }
        #endregion

        public StiAxisCoreXF3D(IStiAxis3D axis)
        {
            this.Axis = axis;
        }
    }
}
