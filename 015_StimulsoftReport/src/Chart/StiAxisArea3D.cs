namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the 3D areas with axes. They hold what the flat areas with axes hold and are drawn as those are (flat).
    /// </summary>
    public abstract class StiAxisArea3D : StiAxisArea, IStiAxisArea3D
    {
        /// <summary>
        /// The turn of the area, in degrees, that dragging it in the dashboards viewer changes (the flat drawing keeps none).
        /// </summary>
        public double RotationX { get; set; }

        public double RotationY { get; set; }
    }
}
