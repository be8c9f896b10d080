/*
 * Keeps per-designer page view state: the drag properties read and write through the designer's
 * Info object, while the selection rectangle, start point and flags are plain values held here.
 * ResetDragging undoes drag state across designer, page and components, GetCurrentCursorPos maps
 * the mouse onto snapped page coordinates, and GetCurrentPageView finds the view control inside
 * the selected designer tab.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design
{
    public sealed class StiPageView
    {
        #region Properties
        public StiDesignerControl Designer { get; private set; }

        public StiComponent DraggingComponent
        {
            get
            {
                return Designer?.Info?.DraggingComponent;
            }
            set
            {
                // When the designer or its Info is null the assigned value is dropped, just as the
                // getter then returns null.
                if (Designer?.Info != null)
                    Designer.Info.DraggingComponent = value;
            }
        }

        public StiComponent DraggingLabelComponent
        {
            get
            {
                return Designer?.Info?.DraggingLabelComponent;
            }
            set
            {
                if (Designer?.Info != null)
                    Designer.Info.DraggingLabelComponent = value;
            }
        }

        public StiReport Report => Designer.Report;

        public Point StartPos { get; set; }

        public Rectangle SelectedRectangle { get; set; }

        public bool IsDrawSelection { get; set; }

        public bool IsAlignSelection { get; set; } = true;
        #endregion

        public void ResetDragging()
        {
            DraggingComponent = null;
            DraggingLabelComponent = null;
            // Clearing the page's offset rectangle, returning the select tool to plain selection
            // and clearing the moving flag leave no drag half-applied; every component on the
            // current page also loses its highlight.
            Designer.PageView.GetCurrentPageView().Page.OffsetRectangle = RectangleD.Empty;
            Designer.SelectTool.Action = Stimulsoft.Base.Drawing.StiAction.Select;
            Designer.SelectTool.IsDragDropComponent = false;
            Designer.Report.Info.IsComponentsMoving = false;
            Designer.Report.GetCurrentPage().GetComponents().ToList().ForEach(c => c.HighlightState = StiHighlightState.None);
        }

        public PointD GetCurrentCursorPos()
        {
            //stop the cursor highlight if you remove report tab page
            if (Designer.TabControl.SelectedTabIndex >= Designer.Report.Pages.Count) return PointD.Empty;

            // Cursor.Position is in screen pixels; PointToClient makes it relative to the view,
            // and XToPage and YToPage then turn it into page units.
            var pt = Designer.PageView.GetCurrentPageView().View.PointToClient(Cursor.Position);
            double x = Designer.XToPage(pt.X);
            double y = Designer.YToPage(pt.Y);

            // Each axis goes through AlignToGrid with the current page's grid size and the
            // report's align-to-grid flag.
            x = Stimulsoft.Base.StiAlignValue.AlignToGrid(x, Designer.Report.GetCurrentPage().GridSize, Designer.Report.Info.AlignToGrid);
            y = Stimulsoft.Base.StiAlignValue.AlignToGrid(y, Designer.Report.GetCurrentPage().GridSize, Designer.Report.Info.AlignToGrid);

            return new PointD(x, y);
        }

        public StiPageViewControl GetCurrentPageView()
        {
            int index = Designer.TabControl.SelectedTabIndex;
            if (index == -1) return null;

            // Only direct children of the selected tab are searched; the first StiPageViewControl
            // found is returned, and null comes back when there is none or no tab is selected
            // (index -1).
            var controls = Designer.TabControl.Controls[index].Controls;

            foreach (var control in controls)
            {
                if (control is StiPageViewControl)
                    return control as StiPageViewControl;
            }

            return null;
        }

        public StiPageView(StiDesignerControl designer)
        {
            this.Designer = designer;
        }

        public void Dispose()
        {
            Designer = null;
            DraggingComponent = null;
            DraggingLabelComponent = null;
        }
    }
}
