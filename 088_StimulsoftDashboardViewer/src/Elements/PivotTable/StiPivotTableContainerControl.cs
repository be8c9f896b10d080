/*
 * Hosts a pivot-table container and forwards painting, mouse and keyboard input to it. The
 * constructor creates the container and subscribes to its size, new-tab and link events and to the
 * grid's SizeChanged; Dispose removes those subscriptions. Mouse coordinates are shifted by the
 * parent's offset before they reach the container. Arrow keys move the selected cell, and then the
 * scroll panel found among grid's children is adjusted so that cell is visible. Links open only
 * for http, https or mailto, and new-tab requests go to the enclosing dashboard viewer.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Drawing.Painters.PivotTable;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Events;

#endregion

namespace Stimulsoft.Dashboard.Viewer.Elements.PivotTable
{
    [ToolboxItem(false)]
    public class StiPivotTableContainerControl : StiBaseElementControl
    {
        #region Fields
        /// <summary>
        /// Public so the element control can paint through it and subscribe to its tooltip events.
        /// </summary>
        public StiPivotTableContainer pivotTableContainer;
        /// <summary>
        /// Control whose first StiScrollableControl child is used for scrolling and relayout; it
        /// also receives SizeChanged handling.
        /// </summary>
        private Control grid;
        #endregion

        #region Methods
        public void Clear()
        {
            pivotTableContainer.Clear();
            Invalidate();
        }

        public void MakeGrid(StiCross cross, StiPivotTableElement pivot)
        {
            pivotTableContainer.MakeGrid(cross, pivot);
            Invalidate();
        }

        /// <summary>
        /// Called with RestoreState around MakeGrid, so container state survives a grid rebuild.
        /// </summary>
        public void SaveState()
        {
            pivotTableContainer.SaveState();
        }

        public void RestoreState()
        {
            pivotTableContainer.RestoreState();
        }

        /// <summary>
        /// Asks the container for the next selectable cell in the key's direction and moves the
        /// IsSelected flag to it. It then scrolls horizontally and vertically so that cell is
        /// visible. After a click it is called with Keys.None.
        /// </summary>
        private void MoveSelection(Keys key)
        {
            if (pivotTableContainer.SelectedCell == null) 
                return;
            
            // Set when the search returns the current cell, for example at an edge, so no move
            // happened.
            var notSelected = false;
            var cell = pivotTableContainer.FindSelectableCell(pivotTableContainer.SelectedCell, key);
            if (cell != pivotTableContainer.SelectedCell)
            {
                pivotTableContainer.SelectedCell.IsSelected = false;
                pivotTableContainer.SelectedCell = cell;
                pivotTableContainer.SelectedCell.IsSelected = true;
            }
            else notSelected = true;

            if (grid == null) 
                return;
                
            var scroll = GetPanel(grid);
            // Non-header rectangles are shifted back by the parent's offset, the same offset added
            // to mouse coordinates; header rectangles are used as returned.
            var cellRect = pivotTableContainer.SelectedCell.GetCellRect(1);
            if (!pivotTableContainer.SelectedCell.IsHeader)
            {
                cellRect.X -= Parent.Left;
                cellRect.Y -= Parent.Top;
            }

            // Visible area in scroll coordinates: the origin is the current scroll values, and the
            // size is the panel minus any visible scroll bar.
            var viewRect = new Rectangle(scroll.HorizontalScroll.Value, scroll.VerticalScroll.Value,
                scroll.Width - (scroll.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0),
                scroll.Height - (scroll.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0));

            // Cell starts left of the view: scroll so it lands 10 px inside. With scroll 200 and
            // cell Left 150, the new value is 200 + 150 - 200 - 10 = 140.
            if (cellRect.Left < viewRect.Left)
            {
                SetScrollValue(scroll.HorizontalScroll, scroll.HorizontalScroll.Value + cellRect.Left - viewRect.Left - 10);
            }
            else if (cellRect.Right > viewRect.Right)
            {
                // If the view is wider than the cell, its right edge is aligned with a 10 px
                // margin; with cell Right 900 and view width 600 that is 310. Otherwise the cell's
                // left edge is shown.
                if (viewRect.Width > cellRect.Width)
                    SetScrollValue(scroll.HorizontalScroll, cellRect.Right - viewRect.Width + 10);
                else
                    SetScrollValue(scroll.HorizontalScroll, cellRect.Left);
            }
            else if (key == Keys.Left && notSelected) 
            {
                SetScrollValue(scroll.HorizontalScroll, 0);
            }

            // The vertical rules mirror the horizontal ones, and Up at the top edge scrolls to 0.
            if (cellRect.Top < viewRect.Top)
            {
                SetScrollValue(scroll.VerticalScroll, scroll.VerticalScroll.Value + cellRect.Top - viewRect.Top - 10);
            }
            else if (cellRect.Bottom > viewRect.Bottom)
            {
                if (viewRect.Height > cellRect.Height)
                    SetScrollValue(scroll.VerticalScroll, cellRect.Bottom - viewRect.Height + 10);
                else
                    SetScrollValue(scroll.VerticalScroll, cellRect.Top);
            }
            else if (key == Keys.Up && notSelected) 
            {
                SetScrollValue(scroll.VerticalScroll, 0);
            }
        }

        /// <summary>
        /// Checks only direct children and returns the first StiScrollableControl; a null control
        /// or no match gives null.
        /// </summary>
        public StiScrollableControl GetPanel(Control control)
        {
            if (control == null) 
                return null;
            
            foreach (var ctrl in control.Controls)
            {
                if (ctrl is StiScrollableControl) 
                    return ctrl as StiScrollableControl;
            }
            return null;
        }

        private void SetScrollValue(ScrollProperties scroll, int value)
        {
            // Clamps to Minimum..Maximum, because WinForms ScrollProperties throws on out-of-range
            // values; for example, -10 becomes Minimum.
            var newValue = Math.Max(scroll.Minimum, Math.Min(scroll.Maximum, value));
            
            // An unchanged value skips the relayout.
            if (scroll.Value == newValue)
                return;
            
            scroll.Value = newValue;
            
            if (grid != null)
                GetPanel(grid).PerformLayout();
        }

        #endregion

        #region Events and Event Handlers
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (pivotTableContainer != null)
                {
                    pivotTableContainer.AfterSizeUpdate -= Container_AfterSizeUpdate;
                    pivotTableContainer.NewTab -= Container_NewTab;
                    pivotTableContainer.OpenLinkHandler -= Container_OpenLink;
                    // The grid handler is removed inside the same null check as the container
                    // handlers.
                    grid.SizeChanged -= Container_AfterSizeUpdate;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared by container size updates and grid resizes: repaints, lays out the grid, then has
        /// the container recompute its width and height.
        /// </summary>
        public void Container_AfterSizeUpdate(object sender, EventArgs e)
        {
            Invalidate();
            grid.PerformLayout();
            pivotTableContainer.UpdateWidthAndHeight();
        }

        private void Container_OpenLink(object sender, StiValueEventArgs e)
        {
            // The payload is a Hashtable with a "hyperlink" entry; links that are not browsable
            // are ignored silently.
            var hash = e.Value as Hashtable;
            var hyperlink = hash["hyperlink"] as string;
            if (!IsBrowsableLink(hyperlink))
                return;

            try
            {
                StiProcess.Start(hyperlink);
            }
            catch (Exception ex)
            {
                // A failure to start the link is shown as a warning owned by the grid's form.
                StiMessageBox.Show(grid?.FindForm(), ex.Message, Base.Localization.Loc.Get("FormViewer", "title"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Only absolute URIs pass, so relative paths and any other scheme are rejected.
        /// </summary>
        private static bool IsBrowsableLink(string hyperlink)
        {
            return Uri.TryCreate(hyperlink, UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeMailto);
        }

        private void Container_NewTab(object sender, StiValueEventArgs e)
        {
            // The payload carries the target page Guid and the parameter list passed on to the new
            // tab.
            var hash = e.Value as Hashtable;
            var pageGuid = hash["pageGuid"] as string;
            var parameters = hash["parameters"] as List<DictionaryEntry>;

            var element = Element as StiPivotTableElement;
            // When no page matches the Guid, nothing is opened.
            var page = element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == pageGuid);
            if (page == null) return;

            var title = page.Name;
            // The title defaults to the page name. Any parameter keyed "title" (case-insensitive)
            // with a non-null value replaces it, and the last such entry wins.
            foreach (DictionaryEntry de in parameters)
            {
                if (de.Key.ToString().ToLowerInvariant().Equals("title") && de.Value != null)
                    title = de.Value.ToString();
            }

            // If no enclosing viewer is found, the request is dropped.
            StiDashboardViewerHelper.FindViewer(this)?.NewTab(page, title, parameters);
        }
        #endregion

        #region Events
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var style = Report.Dashboard.Styles.StiDashboardStyleHelper.GetPivotTableStyle(pivotTableContainer.PivotTable);
            var panel = GetPanel(grid);
            // Draws the grid at origin 0,0 with no scroll offsets.
            pivotTableContainer.GridPaint(e, style, 0, 0, false, null, true);

            var parent = panel.Parent;
            // Asks the parent to repaint the strips above and to the left of the scroll panel;
            // false keeps child controls out of that invalidation.
            parent.Invalidate(new Rectangle(0, 0, parent.Width, panel.Top), false);
            parent.Invalidate(new Rectangle(0, 0, panel.Left, parent.Height), false);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Points are moved into the parent's coordinate space, which the container's hit
            // testing uses.
            pivotTableContainer.OnMouseMove(e.X + Parent.Left, e.Y + Parent.Top);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Taking focus on mouse down lets later key presses reach ProcessCmdKey.
            Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            MouseClickInternal(e.X + Parent.Left, e.Y + Parent.Top);
        }

        /// <summary>
        /// Hit-tests by building each cell's rectangle from its column's Left and Width and its
        /// row's Top and Height, so cell index i must match column i. The first visible hit clicks
        /// the cell's parent, updates selection scrolling and stops.
        /// </summary>
        public void MouseClickInternal(int cx, int cy)
        {
            foreach (var row in pivotTableContainer.Rows)
            {
                for (var i = 0; i < row.Cells.Count; i++)
                {
                    var rf = new RectangleD(
                        pivotTableContainer.Columns[i].Left,
                        row.Top,
                        pivotTableContainer.Columns[i].Width,
                        row.Height);

                    if (row.Visible && pivotTableContainer.Columns[i].Visible && rf.Contains(cx, cy))
                    {
                        pivotTableContainer.GetParent(row.Cells[i]).OnMouseClick();
                        MoveSelection(Keys.None);
                        return;
                    }
                }
            }
        }
        
        /// <summary>
        /// Public entry so the element control can end hover when the cursor leaves its area.
        /// </summary>
        public void OnMouseLeave() => OnMouseLeave(EventArgs.Empty);
        
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // The hover cell is notified and then cleared, so the next move starts without one.
            if (pivotTableContainer.MouseEnterCell != null)
            {
                pivotTableContainer.MouseEnterCell.OnMouseLeave(e);
                pivotTableContainer.MouseEnterCell = null;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Every command key goes to MoveSelection and is reported as handled, so base key
            // processing never runs.
            MoveSelection(keyData);
            return true;
        }

        public void ExpandCollapse(bool expand)
        {
            pivotTableContainer.ExpandCollapse(expand);
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Subscriptions made here are the ones Dispose removes.
        /// </summary>
        public StiPivotTableContainerControl(Control grid, StiPivotTableElement element)
            : base(element)
        {
            this.grid = grid;
            this.pivotTableContainer = new StiPivotTableContainer(this, element);
            this.pivotTableContainer.AfterSizeUpdate += Container_AfterSizeUpdate;
            this.pivotTableContainer.NewTab += Container_NewTab;
            this.pivotTableContainer.OpenLinkHandler += Container_OpenLink;
            grid.SizeChanged += Container_AfterSizeUpdate;
        }
        #endregion
    }
}
