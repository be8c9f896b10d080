namespace Stimulsoft.Report.Chart
{
    public interface IStiRadarArea :
        IStiArea
    {
        /// <summary>
        /// Gets or sets whether the radar grid is drawn as a polygon or as a circle.
        /// </summary>
        StiRadarStyle RadarStyle { get; set; }

        /// <summary>
        /// The rings at the steps of the values.
        /// </summary>
        IStiRadarGridLines GridLinesHor { get; set; }

        /// <summary>
        /// The spokes of the arguments.
        /// </summary>
        IStiRadarGridLines GridLinesVert { get; set; }

        IStiInterlacing InterlacingHor { get; set; }

        IStiInterlacing InterlacingVert { get; set; }

        /// <summary>
        /// The circular axis: the names of the arguments.
        /// </summary>
        IStiXRadarAxis XAxis { get; set; }

        /// <summary>
        /// The value axis, out from the middle.
        /// </summary>
        IStiYRadarAxis YAxis { get; set; }
    }
}
