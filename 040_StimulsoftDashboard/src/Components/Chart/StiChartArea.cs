using System.ComponentModel;
using Stimulsoft.Dashboard.Components.Chart.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// The area of a chart element: its colors by value, reversed directions, grid lines, interlacing, axes, side by
    /// side series and indicator (its converter writes it as a call of the full constructor).
    /// </summary>
    [TypeConverter(typeof(StiChartAreaConverter))]
    public class StiChartArea
    {
        #region Properties
        public bool ColorEach { get; set; }

        public bool ReverseHor { get; set; }

        public bool ReverseVert { get; set; }

        public StiHorChartGridLines GridLinesHor { get; set; } = new StiHorChartGridLines();

        public StiVertChartGridLines GridLinesVert { get; set; } = new StiVertChartGridLines();

        public StiChartInterlacing InterlacingHor { get; set; } = new StiHorChartInterlacing();

        public StiChartInterlacing InterlacingVert { get; set; } = new StiVertChartInterlacing();

        public StiXChartAxis XAxis { get; set; } = new StiXChartAxis();

        public StiXTopChartAxis XTopAxis { get; set; } = new StiXTopChartAxis();

        public StiYChartAxis YAxis { get; set; } = new StiYChartAxis();

        public StiYRightChartAxis YRightAxis { get; set; } = new StiYRightChartAxis();

        public bool SideBySide { get; set; }

        public StiChartAreaIndicator Indicator { get; set; } = new StiChartAreaIndicator();
        #endregion

        public StiChartArea()
        {
        }

        public StiChartArea(bool colorEach, bool reverseHor, bool reverseVert, StiHorChartGridLines gridLinesHor,
            StiVertChartGridLines gridLinesVert, StiChartInterlacing interlacingHor, StiChartInterlacing interlacingVert,
            StiXChartAxis xAxis, StiXTopChartAxis xTopAxis, StiYChartAxis yAxis, StiYRightChartAxis yRightAxis,
            bool sideBySide, StiChartAreaIndicator indicator)
        {
            ColorEach = colorEach;
            ReverseHor = reverseHor;
            ReverseVert = reverseVert;
            GridLinesHor = gridLinesHor;
            GridLinesVert = gridLinesVert;
            InterlacingHor = interlacingHor;
            InterlacingVert = interlacingVert;
            XAxis = xAxis;
            XTopAxis = xTopAxis;
            YAxis = yAxis;
            YRightAxis = yRightAxis;
            SideBySide = sideBySide;
            Indicator = indicator;
        }
    }
}
