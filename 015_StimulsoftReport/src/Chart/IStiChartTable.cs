using System;
using System.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The table of a chart: the values of the series under the area, with its header and data cells.
    /// </summary>
    public interface IStiChartTable :
        ICloneable,
        IStiJsonReportObject
    {
        bool AllowApplyStyle { get; set; }

        Font Font { get; set; }

        Color TextColor { get; set; }

        Color GridLineColor { get; set; }

        bool GridLinesHor { get; set; }

        bool GridLinesVert { get; set; }

        bool GridOutline { get; set; }

        bool MarkerVisible { get; set; }

        bool Visible { get; set; }

        IStiChartTableHeader Header { get; set; }

        IStiChartTableDataCells DataCells { get; set; }
    }
}
