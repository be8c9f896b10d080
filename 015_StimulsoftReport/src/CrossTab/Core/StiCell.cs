using System.Collections.Generic;

namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// One cell of the grid of a cross-tab after it is laid out over the data: the field that draws it, its text and
    /// its span (Width columns, Height rows; the cells that a span covers point to the spanning one as ParentCell).
    /// </summary>
    public class StiCell
    {
        public StiCellType CellType { get; set; }

        public StiCrossField Field { get; set; }

        /// <summary>
        /// Gets or sets whether Field is a clone of the cross-tab's field that this cell alone may change.
        /// </summary>
        public bool FieldCloned { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the value of the cell (the summary for a data cell, the group value for a header).
        /// </summary>
        public object Value { get; set; }

        public int Width { get; set; } = 1;

        public int Height { get; set; } = 1;

        /// <summary>
        /// Gets or sets the cell that spans this one; a cell that is not covered by another points to itself.
        /// </summary>
        public StiCell ParentCell { get; set; }

        /// <summary>
        /// Gets or sets the key of a header cell, by which the cells under it find it (ParentGuid).
        /// </summary>
        public string Guid { get; set; }

        public string ParentGuid { get; set; }

        /// <summary>
        /// Gets or sets the depth of the header among the headers (0 for the outer one).
        /// </summary>
        public int Level { get; set; }

        public bool IsCrossSummary { get; set; }

        public bool IsNegativeColor { get; set; }

        public object HyperlinkValue { get; set; }

        public object ToolTipValue { get; set; }

        public bool TooltipAsHyperlink { get; set; }

        public Dictionary<string, object> DrillDownParameters { get; set; }
    }
}
