/*
 * Holds the mouse-interaction state of one designer's page view: the components being dragged, the
 * start and last pointer positions, the selection rectangle and the selection flags, all read and
 * written by other designer code. It also turns the screen cursor position into grid-aligned page
 * coordinates, finding the page view control on the selected tab. Dispose only drops the
 * references to the designer and the dragged components.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
	public sealed class StiPageView
	{
        private StiDesigner designer;
        public StiDesigner Designer
        {
            get
            {
                return this.designer;
            }
        }

        /// <summary>
        /// Component currently being dragged, or null. It is set and cleared by callers; this class
        /// only stores it.
        /// </summary>
        private StiComponent draggingComponent;
        public StiComponent DraggingComponent
        {
            get
            {
                return this.draggingComponent;
            }
            set
            {
                this.draggingComponent = value;
            }
        }

        private StiComponent draggingLabelComponent;
        public StiComponent DraggingLabelComponent
        {
            get
            {
                return this.draggingLabelComponent;
            }
            set
            {
                this.draggingLabelComponent = value;
            }
        }

        public StiReport Report
        {
            get
            {
                return this.Designer.Report;
            }
        }

        private Point startPos;
        public Point StartPos
        {
            get 
            {
                return this.startPos;
            }
            set
            {
                this.startPos = value;
            }
        }

        private Point lastPos;
        public Point LastPos
        {
            get 
            {
                return this.lastPos;
            }
            set
            {
                this.lastPos = value;
            }
        }

        private Rectangle selectedRectangle;
        public Rectangle SelectedRectangle
        {
            get
            {
                return this.selectedRectangle;
            }
            set
            {
                this.selectedRectangle = value;
            }
        }

        private bool isDrawSelection;
        public bool IsDrawSelection
        {
            get
            {
                return this.isDrawSelection;
            }
            set
            {
                this.isDrawSelection = value;
            }
        }

        /// <summary>
        /// Starts as true; the other selection state keeps its default value.
        /// </summary>
        private bool isAlignSelection = true;
        public bool IsAlignSelection
        {
            get
            {
                return this.isAlignSelection;
            }
            set
            {
                this.isAlignSelection = value;
            }
        }

        public StiPageView(StiDesigner designer)
        {
            this.designer = designer;
        }

        /// <summary>
        /// Returns PointD.Empty when the selected tab index is not below the report's page count,
        /// meaning the tab does not map to a page. Otherwise the screen cursor is mapped to the
        /// page view control's client coordinates, then converted to page units through StiConvert.
        /// Each axis is then snapped using the current page's GridSize, with the report's
        /// AlignToGrid flag deciding whether snapping applies.
        /// </summary>
        public Stimulsoft.Base.Drawing.PointD GetCurrentCursorPos()
        {
            if (this.designer.TabControl.SelectedIndex < this.designer.Report.Pages.Count)
            {
                Point cursorPos = this.designer.PageView.GetCurrentPageView().view.PointToClient(Cursor.Position);
                double x = StiConvert.XToPage(this.designer, cursorPos.X);
                double y = StiConvert.YToPage(this.designer, cursorPos.Y);

                x = StiAlignValue.AlignToGrid(x, this.designer.Report.GetCurrentPage().GridSize, this.designer.Report.Info.AlignToGrid);
                y = StiAlignValue.AlignToGrid(y, this.designer.Report.GetCurrentPage().GridSize, this.designer.Report.Info.AlignToGrid);
                return new PointD(x, y);
            }
            else
            {
                return PointD.Empty;
            }
        }

        public Stimulsoft.Report.Design.Controls.StiPageViewControl GetCurrentPageView()
        {
            // SelectedIndex is -1 when no tab is selected, and in that case the method returns
            // null.
            int pos = this.Designer.TabControl.SelectedIndex;
            if (pos != -1)
            {
                // Returns the first StiPageViewControl among the selected tab's direct children,
                // or null if there is none.
                foreach (Control view in this.Designer.TabControl.Controls[pos].Controls)
                {
                    if (view is Stimulsoft.Report.Design.Controls.StiPageViewControl)
                        return view as Stimulsoft.Report.Design.Controls.StiPageViewControl;
                }
            }
            return null;
        }

        /// <summary>
        /// Only clears references. The positions, rectangle and flags keep their values, and
        /// Designer and Report need a designer set again before they can be used.
        /// </summary>
        public void Dispose()
        {
            this.designer = null;
            this.draggingComponent = null;
            this.draggingLabelComponent = null;
        }
    }
}
