#region Using directives

using System.Collections;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The table mode of the designer: the rectangle and the cell lines of the selected table cells
    /// (or of the selected table), relative to the page's content area, as a component's paint
    /// rectangle (in the report unit or in hundredths of an inch, with or without the zoom).
    /// </summary>
    public static class StiTableHelper
    {
        /// <summary>Whether the designer edits a table (the select tool set it on a click on a table).</summary>
        public static bool IsTableMode(IStiDesignerBase designer)
        {
            var report = designer?.Report;
            return report != null && report.Info.IsTableMode;
        }

        public static RectangleD GetSelectedRectangle(IStiDesignerBase designer)
        {
            return GetSelectedRectangle(designer, false, false);
        }

        /// <summary>The rectangle round the selected components of the current page (empty when none is selected).</summary>
        public static RectangleD GetSelectedRectangle(IStiDesignerBase designer, bool convertToHInches, bool useZoom)
        {
            var page = designer?.Report?.GetCurrentPage();
            if (page == null) return RectangleD.Empty;

            return GetRectangle(page.GetSelectedComponents(), convertToHInches, useZoom);
        }

        /// <summary>The rectangle round the components given.</summary>
        public static RectangleD GetSelectedRectangle(IStiDesignerBase designer, bool convertToHInches, StiComponentsCollection comps)
        {
            return GetRectangle(comps, convertToHInches, false);
        }

        /// <summary>
        /// The x of the left and right sides (vLines) and the y of the top and bottom sides (hLines) of the
        /// selected cells, as keys; a selected table gives the lines of all its cells.
        /// </summary>
        public static void GetSelectedLines(IStiDesignerBase designer, ref Hashtable vLines, ref Hashtable hLines, bool convertToHInches, bool useZoom)
        {
            var page = designer?.Report?.GetCurrentPage();
            if (page == null) return;

            foreach (StiComponent comp in page.GetSelectedComponents())
            {
                if (comp is StiTable table)
                {
                    foreach (StiComponent cell in table.Components)
                        AddLines(cell, vLines, hLines, convertToHInches, useZoom);
                }
                else if (comp is IStiTableCell)
                    AddLines(comp, vLines, hLines, convertToHInches, useZoom);
            }
        }

        private static void AddLines(StiComponent cell, Hashtable vLines, Hashtable hLines, bool convertToHInches, bool useZoom)
        {
            var rect = cell.GetPaintRectangle(convertToHInches, useZoom);
            vLines[rect.Left] = rect.Left;
            vLines[rect.Right] = rect.Right;
            hLines[rect.Top] = rect.Top;
            hLines[rect.Bottom] = rect.Bottom;
        }

        private static RectangleD GetRectangle(StiComponentsCollection comps, bool convertToHInches, bool useZoom)
        {
            var result = RectangleD.Empty;
            if (comps == null) return result;

            var first = true;
            foreach (StiComponent comp in comps)
            {
                var rect = comp.GetPaintRectangle(convertToHInches, useZoom);
                result = first ? rect : RectangleD.Union(result, rect);
                first = false;
            }
            return result;
        }
    }
}
