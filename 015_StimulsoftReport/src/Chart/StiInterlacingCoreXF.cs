namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of the interlacing bands of an area: it holds the interlacing it is made for, through which the chart reaches it.
    /// </summary>
    public class StiInterlacingCoreXF
    {
        #region Properties
        public IStiInterlacing Interlacing { get; set; }
        #endregion

        public StiInterlacingCoreXF(IStiInterlacing interlacing)
        {
            this.Interlacing = interlacing;
        }
    }
}
