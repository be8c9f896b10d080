using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Tools
{
    /// <summary>
    /// The tool that selects, moves and resizes the components of a page, and finishes a component
    /// the create tool has begun: a click selects the component under the mouse (Ctrl adds it),
    /// a drag on it moves the selection, a drag on a handle resizes it, and a drag over empty
    /// space selects the components in the rectangle drawn.
    /// </summary>
    [StiToolbox(true)]
    public class StiSelectToolService : StiToolService
    {
        #region Fields
        private PointD startPoint;
        private Dictionary<StiComponent, RectangleD> startRects = new Dictionary<StiComponent, RectangleD>();
        private StiComponent actionComponent;
        private bool isMouseDown;
        private bool undoSaved;
        #endregion

        #region Properties
        public override string ServiceName => StiLocalization.Get("Toolbox", "Select");

        public override int Position => 1;

        /// <summary>
        /// Gets or sets what the mouse does while its button is down.
        /// </summary>
        public StiAction Action { get; set; } = StiAction.None;

        public bool IsDragDropComponent { get; set; }

        public bool IsDragDropFromToolBox { get; set; }

        /// <summary>
        /// Gets or sets whether the component being drawn was begun by the create tool.
        /// </summary>
        public bool IsCreatingComponent { get; set; }

        /// <summary>
        /// Gets or sets the component the create tool has begun.
        /// </summary>
        public StiComponent CreatedComponent { get; set; }

        public bool IsShiftMode { get; set; }

        /// <summary>
        /// Gets or sets whether the next action saves no undo point (the caller has saved one).
        /// </summary>
        public bool SkipUndoRedoOperation { get; set; }

        public bool DragDropAction { get; set; }

        /// <summary>
        /// Gets or sets whether the selection follows the mouse after a paste, until a click.
        /// </summary>
        public bool InsertComponents { get; set; }

        public bool RedrawAll { get; set; }

        public bool AltKeyMode { get; set; }

        public bool AltKey => (Control.ModifierKeys & Keys.Alt) != 0;
        #endregion

        #region Methods.Static
        public static StiSelectToolService GetSelectToolService(StiDesignerControl designer)
        {
            return designer?.SelectTool;
        }
        #endregion

        #region Methods
        public override void OnButtonClick(object sender, EventArgs e)
        {
            Activate();
        }

        /// <summary>
        /// Gets the rectangle of the selected components on the page, in its units; empty when
        /// nothing is selected.
        /// </summary>
        public RectangleD GetActionRectangle()
        {
            var selected = Designer?.SelectedComponentsOnPage;
            if (selected == null || selected.Count == 0) return RectangleD.Empty;

            RectangleD rect = RectangleD.Empty;
            foreach (StiComponent comp in selected)
            {
                var r = comp.GetPaintRectangle(false, false);
                rect = rect.IsEmpty ? r : Union(rect, r);
            }
            return rect;
        }

        /// <summary>
        /// Takes the highlight off the components of the current page.
        /// </summary>
        public void ResetHighlightState()
        {
            var page = Designer?.Report?.GetCurrentPage();
            if (page == null) return;

            foreach (StiComponent comp in page.GetComponents())
                comp.HighlightState = StiHighlightState.Hide;
        }

        /// <summary>
        /// A new sub-report gets a new page of the report to show.
        /// </summary>
        public void CheckSubreport(StiComponent component)
        {
            var subReport = component as StiSubReport;
            if (subReport == null || !IsCreatingComponent || subReport.SubReportPage != null || subReport.UseExternalReport) return;

            var report = Designer.Report;
            var page = new StiPage(report);
            page.Name = StiNameCreation.CreateName(report, StiNameCreation.GenerateName(report, page.LocalizedName, page.GetType()));
            report.Pages.Add(page);
            subReport.SubReportPage = page;
            Designer.Builder.BuildReport(false);
        }

        private static RectangleD Union(RectangleD a, RectangleD b)
        {
            var left = Math.Min(a.Left, b.Left);
            var top = Math.Min(a.Top, b.Top);
            return new RectangleD(left, top, Math.Max(a.Right, b.Right) - left, Math.Max(a.Bottom, b.Bottom) - top);
        }

        private PointD GetPagePoint(MouseEventArgs e)
        {
            return new PointD(Designer.XToPage(e.X), Designer.YToPage(e.Y));
        }

        private double Align(double value)
        {
            var page = Designer.Report.GetCurrentPage();
            return StiAlignValue.AlignToGrid(value, page.GridSize, Designer.Report.Info.AlignToGrid && Designer.PageView.IsAlignSelection);
        }

        /// <summary>
        /// Finds the topmost component of the page at the point (page units); a band is found by its title strip too.
        /// </summary>
        private StiComponent GetComponentAt(StiPage page, PointD point)
        {
            StiComponent found = null;
            foreach (StiComponent comp in page.GetComponents())
            {
                if (!comp.Enabled && !comp.IsDesigning) continue;
                if (comp.SelectRectangle.Contains(point.X, point.Y)) found = comp;
            }
            return found;
        }

        /// <summary>
        /// Gets the resizing action of the handle under the pixel point, if the point is on one
        /// of the handles of a selected component.
        /// </summary>
        private StiAction GetHandleAction(StiPage page, Point point, out StiComponent component)
        {
            component = null;
            foreach (StiComponent comp in page.GetSelectedComponents())
            {
                if (comp is StiPage || comp.Locked) continue;
                var handles = StiViewControl.GetHandles(StiViewControl.GetComponentRect(comp));
                var actions = new[]
                {
                    StiAction.SizeLeftTop, StiAction.SizeTop, StiAction.SizeRightTop,
                    StiAction.SizeLeft, StiAction.SizeRight,
                    StiAction.SizeLeftBottom, StiAction.SizeBottom, StiAction.SizeRightBottom
                };
                for (var index = 0; index < handles.Length; index++)
                {
                    var handle = handles[index];
                    handle.Inflate(2, 2);
                    if (!handle.Contains(point)) continue;
                    component = comp;
                    return actions[index];
                }
            }
            return StiAction.None;
        }

        /// <summary>
        /// A component dragged from the toolbox or the dictionary is put on the page where it is dropped.
        /// </summary>
        public override void OnDragDrop(object sender, DragEventArgs e)
        {
            base.OnDragDrop(sender, e);
            if (StiDesignerDragDrop.Drop(Designer))
                e.Effect = DragDropEffects.Copy;
        }

        public override Cursor GetCursor()
        {
            switch (Action)
            {
                case StiAction.SizeLeft:
                case StiAction.SizeRight:
                    return Cursors.SizeWE;
                case StiAction.SizeTop:
                case StiAction.SizeBottom:
                    return Cursors.SizeNS;
                case StiAction.SizeLeftTop:
                case StiAction.SizeRightBottom:
                    return Cursors.SizeNWSE;
                case StiAction.SizeRightTop:
                case StiAction.SizeLeftBottom:
                    return Cursors.SizeNESW;
                case StiAction.Move:
                    return Cursors.SizeAll;
            }
            return Cursors.Default;
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            var report = Designer?.Report;
            var page = report?.GetCurrentPage();
            if (page == null || e.Button != MouseButtons.Left) return;

            isMouseDown = true;
            undoSaved = SkipUndoRedoOperation;
            SkipUndoRedoOperation = false;
            startPoint = GetPagePoint(e);

            if (Action == StiAction.CreateRectangle && CreatedComponent != null)
            {
                startPoint = new PointD(CreatedComponent.GetPaintRectangle(false, false).X, CreatedComponent.GetPaintRectangle(false, false).Y);
                return;
            }

            if (InsertComponents)
            {
                InsertComponents = false;
                Action = StiAction.None;
                FinishAction();
                return;
            }

            StiComponent component;
            var action = GetHandleAction(page, e.Location, out component);
            if (action == StiAction.None)
            {
                component = GetComponentAt(page, startPoint);
                if (component != null)
                {
                    var ctrl = (Control.ModifierKeys & Keys.Control) != 0;
                    if (ctrl)
                    {
                        if (component.IsSelected) component.Invert();
                        else component.Select();
                    }
                    else if (!component.IsSelected)
                    {
                        page.ResetSelection();
                        component.Select();
                    }
                    action = component.IsSelected && !component.Locked ? StiAction.Move : StiAction.None;
                }
                else
                {
                    page.ResetSelection();
                    page.Select();
                    action = StiAction.Select;
                    Designer.PageView.IsDrawSelection = true;
                    Designer.PageView.SelectedRectangle = new Rectangle(e.X, e.Y, 0, 0);
                }
            }

            Action = action;
            actionComponent = component;
            startRects = page.GetSelectedComponents().Cast<StiComponent>()
                .Where(c => !(c is StiPage))
                .ToDictionary(c => c, c => c.ClientRectangle);

            Designer.InvokeSelectedObjectsChanged();
            Designer.CurrentPageView?.View?.Invalidate();
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            var page = Designer?.Report?.GetCurrentPage();
            if (page == null) return;

            var view = Designer.CurrentPageView?.View;
            if (!isMouseDown)
            {
                if (view == null) return;
                StiComponent component;
                var hover = GetHandleAction(page, e.Location, out component);
                if (hover == StiAction.None && GetComponentAt(page, GetPagePoint(e))?.IsSelected == true) hover = StiAction.Move;
                var old = Action;
                Action = hover;
                view.Cursor = GetCursor();
                Action = old;
                return;
            }

            var point = GetPagePoint(e);
            var dx = Align(point.X - startPoint.X);
            var dy = Align(point.Y - startPoint.Y);

            switch (Action)
            {
                case StiAction.Select:
                    var rect = Designer.PageView.SelectedRectangle;
                    Designer.PageView.SelectedRectangle = new Rectangle(rect.X, rect.Y, e.X - rect.X, e.Y - rect.Y);
                    break;

                case StiAction.CreateRectangle:
                    if (CreatedComponent == null) break;
                    var x = Math.Min(startPoint.X, Align(point.X));
                    var y = Math.Min(startPoint.Y, Align(point.Y));
                    var width = Math.Abs(Align(point.X) - startPoint.X);
                    var height = Math.Abs(Align(point.Y) - startPoint.Y);
                    CreatedComponent.SetPaintRectangle(new RectangleD(x, y, width, height));
                    break;

                case StiAction.Move:
                case StiAction.MoveResize:
                    if (dx == 0 && dy == 0) break;
                    SaveUndo("Move");
                    foreach (var pair in startRects)
                    {
                        pair.Key.Left = pair.Value.Left + dx;
                        pair.Key.Top = pair.Value.Top + dy;
                    }
                    Designer.Report.Info.IsComponentsMoving = true;
                    break;

                case StiAction.None:
                    break;

                default:
                    if (dx == 0 && dy == 0) break;
                    SaveUndo("Size");
                    foreach (var pair in startRects)
                        pair.Key.ClientRectangle = Resize(pair.Value, dx, dy);
                    break;
            }

            Designer.InvokeRefreshStatusBar();
            view?.Invalidate();
        }

        /// <summary>
        /// Changes a rectangle by the move of a handle; a side never crosses the opposite one.
        /// </summary>
        private RectangleD Resize(RectangleD rect, double dx, double dy)
        {
            double left = rect.Left, top = rect.Top, right = rect.Right, bottom = rect.Bottom;
            switch (Action)
            {
                case StiAction.SizeLeft: left += dx; break;
                case StiAction.SizeRight: right += dx; break;
                case StiAction.SizeTop: top += dy; break;
                case StiAction.SizeBottom: bottom += dy; break;
                case StiAction.SizeLeftTop: left += dx; top += dy; break;
                case StiAction.SizeRightTop: right += dx; top += dy; break;
                case StiAction.SizeLeftBottom: left += dx; bottom += dy; break;
                case StiAction.SizeRightBottom: right += dx; bottom += dy; break;
            }
            if (right < left) right = left;
            if (bottom < top) bottom = top;
            return new RectangleD(left, top, right - left, bottom - top);
        }

        private void SaveUndo(string key)
        {
            if (undoSaved) return;
            undoSaved = true;
            Designer.UndoRedoSave(StiLocalization.Get("FormDesigner", key, false) ?? key, true);
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            if (!isMouseDown || Designer?.Report == null) return;
            isMouseDown = false;

            var page = Designer.Report.GetCurrentPage();
            if (Action == StiAction.Select && page != null)
            {
                var rect = StiViewControl.Normalize(Designer.PageView.SelectedRectangle);
                if (rect.Width > 2 || rect.Height > 2)
                {
                    var left = Designer.XToPage(rect.Left);
                    var top = Designer.YToPage(rect.Top);
                    var selection = new RectangleD(left, top, Designer.XToPage(rect.Right) - left, Designer.YToPage(rect.Bottom) - top);
                    page.ResetSelection();
                    foreach (StiComponent comp in page.GetComponents())
                    {
                        var r = comp.GetPaintRectangle(false, false);
                        if (r.Left >= selection.Left && r.Top >= selection.Top && r.Right <= selection.Right && r.Bottom <= selection.Bottom)
                            comp.Select();
                    }
                    if (page.GetSelectedComponents().Count == 0) page.Select();
                }
            }

            if (Action == StiAction.CreateRectangle && CreatedComponent != null)
                FinishCreating();

            if ((Action == StiAction.Move || Action == StiAction.MoveResize) && Designer.Report.Info.IsComponentsMoving)
            {
                foreach (var comp in startRects.Keys.Where(c => c.DockStyle == StiDockStyle.None))
                    PlaceInContainer(comp);
            }
            // A resized component docks the page again: the docked ones below a band that grew move down.
            if (Action >= StiAction.SizeLeft && Action <= StiAction.SizeRightBottom) page?.DockToContainer();

            FinishAction();
        }

        /// <summary>
        /// A component drawn without a size gets the default size of its kind, on the grid as a dropped one
        /// (so the bands under a band clicked in start on grid lines).
        /// </summary>
        private void FinishCreating()
        {
            var comp = CreatedComponent;
            var rect = comp.GetPaintRectangle(false, false);
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                var page = comp.Page;
                var def = page.Unit.ConvertFromHInches(comp.DefaultClientRectangle).AlignToGrid(page.GridSize, Designer.Report.Info.AlignToGrid);
                comp.SetPaintRectangle(new RectangleD(rect.X, rect.Y,
                    rect.Width > 0 ? rect.Width : def.Width,
                    rect.Height > 0 ? rect.Height : def.Height));
            }

            // The drawn component gets the next free name of its kind, as a dropped one does.
            comp.Name = StiNameCreation.CreateName(Designer.Report, StiNameCreation.GenerateName(comp));
            PlaceInContainer(comp);
            // A drawn table makes its cells again in the size it took, named after it.
            (comp as Stimulsoft.Report.Components.Table.StiTable)?.CreateCell();

            CheckSubreport(comp);
            Designer.Report.IsModified = true;
            Designer.InvokeComponentsChanged();
            CreatedComponent = null;
            IsCreatingComponent = false;
        }

        /// <summary>
        /// The component drawn, moved, pasted or dropped goes into the container under its top-left corner
        /// where it may stand there (a text on a band is the band's, one on no band the page's; one that
        /// stays in its container keeps its place among the others, a band is ordered by its top and priority),
        /// then docks as its kind does (the create tool left it undocked while it was drawn).
        /// </summary>
        internal static void PlaceInContainer(StiComponent comp)
        {
            var page = comp.Page;
            var rect = comp.GetPaintRectangle(false, false);
            var parent = comp.Parent;
            var index = parent.Components.IndexOf(comp);
            parent.Components.Remove(comp);

            StiComponent target = page.GetComponentInPoint(rect.X, rect.Y);
            while (target != null && !(target is StiContainer && comp.CanContainIn(target)))
                target = target.Parent;

            var container = target as StiContainer ?? page;
            if (container == parent) container.Components.Insert(index, comp);
            else container.Components.Add(comp);
            comp.SetPaintRectangle(rect);

            comp.Dockable = true;
            // A band takes its place among the bands by where it was drawn, then by its kind (a title above the data).
            if (comp.DockStyle == StiDockStyle.Top)
            {
                container.Components.SortBandsByTopPosition();
                container.Components.SortByPriority();
            }
            page.DockToContainer();
        }

        private void FinishAction()
        {
            Action = StiAction.None;
            actionComponent = null;
            startRects.Clear();
            Designer.PageView.IsDrawSelection = false;
            Designer.PageView.SelectedRectangle = Rectangle.Empty;
            Designer.Report.Info.IsComponentsMoving = false;
            if (undoSaved) Designer.InvokeComponentsChanged();
            undoSaved = false;
            Designer.InvokeSelectedObjectsChanged();
            Designer.Refresh();
        }

        public override bool OnDoubleClick(object sender, EventArgs e)
        {
            // The designer control picks the one component to design (a selected container's components go with it).
            return Designer?.SelectedComponentsOnPage.Count > 0;
        }
        #endregion
    }
}
