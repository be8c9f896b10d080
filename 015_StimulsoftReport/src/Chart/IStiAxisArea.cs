namespace Stimulsoft.Report.Chart
{
    public interface IStiAxisArea :
        IStiArea
    {
        IStiXAxis XAxis { get; set; }

        IStiYAxis YAxis { get; set; }

        /// <summary>
        /// The second horizontal axis, along the top of the area.
        /// </summary>
        IStiXAxis XTopAxis { get; set; }

        /// <summary>
        /// The second vertical axis, along the right of the area.
        /// </summary>
        IStiYAxis YRightAxis { get; set; }

        /// <summary>
        /// The lines across the area at the steps of the values (the left axis).
        /// </summary>
        StiGridLines GridLinesHor { get; set; }

        /// <summary>
        /// The lines across the area at the steps of the right axis.
        /// </summary>
        StiGridLines GridLinesHorRight { get; set; }

        /// <summary>
        /// The lines across the area at the arguments.
        /// </summary>
        StiGridLines GridLinesVert { get; set; }

        IStiInterlacing InterlacingHor { get; set; }

        IStiInterlacing InterlacingVert { get; set; }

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
