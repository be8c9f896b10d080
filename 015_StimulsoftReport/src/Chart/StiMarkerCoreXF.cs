namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of a series marker: it holds the marker it is made for, through which the chart reaches it.
    /// </summary>
    public class StiMarkerCoreXF
    {
        #region Properties
        public IStiMarker Marker { get; set; }
        #endregion

        public StiMarkerCoreXF(IStiMarker marker)
        {
            this.Marker = marker;
        }
    }
}
