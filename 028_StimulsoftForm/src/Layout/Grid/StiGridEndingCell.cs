/*
 * Identifies one grid cell by row and column and lists the layout items whose spans end there.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Stimulsoft.Form.Layout.Grid
{
    [DebuggerDisplay("Position = [{Row}, {Column}]")]
    internal class StiGridEndingCell
    {
        internal int Row;

        internal int Column;

        internal List<StiGridLayoutItem> ItemsEndingInThisCell { get; } = new List<StiGridLayoutItem>();
    }
}
