namespace Stimulsoft.Report.Chart
{
    public interface IStiRadarArea :
        IStiArea
    {
        /// <summary>
        /// Gets or sets whether the radar grid is drawn as a polygon or as a circle.
        /// </summary>
        StiRadarStyle RadarStyle { get; set; }
    }
}
