namespace Stimulsoft.Report.Chart
{
    public interface IStiAxisArea :
        IStiArea
    {
        IStiXAxis XAxis { get; set; }

        IStiYAxis YAxis { get; set; }

        /// <summary>
        /// Gets or sets whether the values run from right to left.
        /// </summary>
        bool ReverseHor { get; set; }

        /// <summary>
        /// Gets or sets whether the values run from top to bottom.
        /// </summary>
        bool ReverseVert { get; set; }
    }
}
