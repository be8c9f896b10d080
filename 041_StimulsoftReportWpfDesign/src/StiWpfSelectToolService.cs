using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The tool that selects, moves and resizes the components of a page, and finishes a component
    /// the create tool has begun: a click selects the component under the mouse (Ctrl adds it), a
    /// drag on it moves the selection, a drag on a handle resizes it, and a drag over empty space
    /// selects the components in the rectangle drawn. The first change of a drag saves an undo point.
    /// </summary>
    [StiToolbox(true)]
    public class StiWpfSelectToolService : StiWpfToolService
    {
        #region Fields
        private PointD startPoint;
        private Dictionary<StiComponent, RectangleD> startRects = new Dictionary<StiComponent, RectangleD>();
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
        /// Gets or sets whether the pasted selection follows the mouse until a click.
        /// </summary>
        public bool InsertComponents { get; set; }

        public bool RedrawAll { get; set; }

        public bool AltKeyMode { get; set; }

        public bool AltKey => (Keyboard.Modifiers & ModifierKeys.Alt) != 0;
        #endregion

        #region Methods.Static
        public static StiWpfSelectToolService GetSelectToolService(StiWpfDesignerControl designer)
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
        /// Gets the rectangle of the selected components of the page, in its units; empty when
        /// nothing is selected.
        /// </summary>
        public RectangleD GetActionRectangle()
        {
            var page = Designer?.Report?.GetCurrentPage();
            if (page == null) return RectangleD.Empty;

            var rect = RectangleD.Empty;
            foreach (StiComponent comp in page.GetSelectedComponents())
            {
                if (comp is StiPage) continue;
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
            ResetHighlightState(Designer?.Report?.GetCurrentPage());
        }

        /// <summary>
        /// Takes the highlight off the components of the page.
        /// </summary>
        public void ResetHighlightState(StiPage page)
        {
            if (page == null) return;
            foreach (StiComponent comp in page.GetComponents())
            {
                if (comp.HighlightState != StiHighlightState.Hide)
                {
                    comp.HighlightState = StiHighlightState.Hide;
                    Designer.ComponentsToUpdate.Add(comp);
                }
            }
        }

        /// <summary>
        /// The text component of the page under the point (page units), if any.
        /// </summary>
        public StiText GetTextInControl(StiPage page, double x, double y)
        {
            return GetComponentAt(page, new PointD(x, y)) as StiText;
        }

        /// <summary>
        /// The text of the container that is highlighted as a drop target, if any.
        /// </summary>
        public StiText GetHighlightedText(StiContainer container)
        {
            if (container == null) return null;
            return container.GetComponents().Cast<StiComponent>().OfType<StiText>()
                .FirstOrDefault(t => t.HighlightState == StiHighlightState.Focused);
        }

        private static RectangleD Union(RectangleD a, RectangleD b)
        {
            var left = Math.Min(a.Left, b.Left);
            var top = Math.Min(a.Top, b.Top);
            return new RectangleD(left, top, Math.Max(a.Right, b.Right) - left, Math.Max(a.Bottom, b.Bottom) - top);
        }

        /// <summary>
        /// The mouse in the page visual's pixels (the create tool reads it the same way).
        /// </summary>
        private Point GetMousePoint()
        {
            return Designer.PageView.GetCurrentPageView().PageVisual.PointFromScreen(
                new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
        }

        private PointD ToPage(Point point)
        {
            return new PointD(Designer.XToPage((int)point.X), Designer.YToPage((int)point.Y));
        }

        private double Align(double value)
        {
            var page = Designer.Report.GetCurrentPage();
            return StiAlignValue.AlignToGrid(value, page.GridSize, Designer.Report.Info.AlignToGrid && Designer.PageView.IsAlignSelection);
        }

        /// <summary>
        /// Finds the topmost component of the page at the point (page units).
        /// </summary>
        private static StiComponent GetComponentAt(StiPage page, PointD point)
        {
            StiComponent found = null;
            foreach (StiComponent comp in page.GetComponents())
            {
                if (!comp.Enabled && !comp.IsDesigning) continue;
                var rect = comp.GetPaintRectangle(false, false);
                if (rect.Contains(point.X, point.Y)) found = comp;
            }
            return found;
        }

        /// <summary>
        /// Gets the resizing action of the handle under the point (page units), if the point is on one
        /// of the handles of a selected component.
        /// </summary>
        private StiAction GetHandleAction(StiPage page, PointD point)
        {
            var zoom = page.Zoom > 0 ? page.Zoom : 1;
            var size = page.Unit.ConvertFromHInches(StiWpfSelectionComponentsVisual.HandleSize / zoom);
            var actions = new[]
            {
                StiAction.SizeLeftTop, StiAction.SizeTop, StiAction.SizeRightTop,
                StiAction.SizeLeft, StiAction.SizeRight,
                StiAction.SizeLeftBottom, StiAction.SizeBottom, StiAction.SizeRightBottom
            };
            foreach (StiComponent comp in page.GetSelectedComponents())
            {
                if (comp is StiPage || comp.Locked) continue;
                var r = comp.GetPaintRectangle(false, false);
                var handles = StiWpfSelectionComponentsVisual.GetHandles(new Rect(r.Left, r.Top, r.Width, r.Height));
                for (var index = 0; index < handles.Length; index++)
                {
                    var h = handles[index];
                    var center = new Point(h.Left + h.Width / 2, h.Top + h.Height / 2);
                    if (Math.Abs(point.X - center.X) <= size && Math.Abs(point.Y - center.Y) <= size)
                        return actions[index];
                }
            }
            return StiAction.None;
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
            return Cursors.Arrow;
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            var page = Designer?.Report?.GetCurrentPage();
            if (page == null || e.LeftButton != MouseButtonState.Pressed) return;

            isMouseDown = true;
            undoSaved = SkipUndoRedoOperation;
            SkipUndoRedoOperation = false;
            var mouse = GetMousePoint();
            startPoint = ToPage(mouse);

            if (InsertComponents)
            {
                InsertComponents = false;
                FinishAction();
                return;
            }

            var action = GetHandleAction(page, startPoint);
            if (action == StiAction.None)
            {
                var component = GetComponentAt(page, startPoint);
                if (component != null)
                {
                    if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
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
                }
            }

            Action = action;
            startRects = page.GetSelectedComponents().Cast<StiComponent>()
                .Where(c => !(c is StiPage))
                .ToDictionary(c => c, c => c.ClientRectangle);

            Designer.AddSelectedToPropertyGrid();
            Designer.Refresh();
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            var page = Designer?.Report?.GetCurrentPage();
            var pageView = Designer?.PageView.GetCurrentPageView();
            if (page == null || pageView == null) return;

            var point = ToPage(GetMousePoint());
            if (!isMouseDown && !IsCreatingComponent && !InsertComponents)
            {
                var hover = GetHandleAction(page, point);
                if (hover == StiAction.None && GetComponentAt(page, point)?.IsSelected == true) hover = StiAction.Move;
                var old = Action;
                Action = hover;
                pageView.View.Cursor = GetCursor();
                Action = old;
                return;
            }

            var dx = Align(point.X - startPoint.X);
            var dy = Align(point.Y - startPoint.Y);

            switch (Action)
            {
                case StiAction.Select:
                    pageView.SelectedRectangle = Normalize(new RectangleD(startPoint.X, startPoint.Y, point.X - startPoint.X, point.Y - startPoint.Y));
                    break;

                case StiAction.Move:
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

            Designer.Refresh();
        }

        private static RectangleD Normalize(RectangleD rect)
        {
            var left = Math.Min(rect.Left, rect.Right);
            var top = Math.Min(rect.Top, rect.Bottom);
            return new RectangleD(left, top, Math.Abs(rect.Width), Math.Abs(rect.Height));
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
            if (Designer?.Report == null) return;
            if (!isMouseDown && !IsCreatingComponent) return;
            isMouseDown = false;

            var page = Designer.Report.GetCurrentPage();
            var pageView = Designer.PageView.GetCurrentPageView();
            if (Action == StiAction.Select && page != null && pageView != null)
            {
                var selection = pageView.SelectedRectangle;
                if (!selection.IsEmpty && (selection.Width > 0 || selection.Height > 0))
                {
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

            if (IsCreatingComponent && CreatedComponent != null)
                FinishCreating();

            FinishAction();
        }

        /// <summary>
        /// A component drawn without a size gets the default size of its kind and the next free name.
        /// </summary>
        private void FinishCreating()
        {
            var comp = CreatedComponent;
            var rect = comp.GetPaintRectangle(false, false);
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                var def = comp.DefaultClientRectangle;
                var page = comp.Page;
                comp.SetPaintRectangle(new RectangleD(rect.X, rect.Y,
                    rect.Width > 0 ? rect.Width : page.Unit.ConvertFromHInches(def.Width),
                    rect.Height > 0 ? rect.Height : page.Unit.ConvertFromHInches(def.Height)));
            }

            comp.Name = StiNameCreation.CreateName(Designer.Report, StiNameCreation.GenerateName(comp));
            comp.Dockable = true;
            comp.Page.DockToContainer();
            Designer.Report.IsModified = true;
            CreatedComponent = null;
            IsCreatingComponent = false;
            Designer.ActivateSelectTool();
        }

        private void FinishAction()
        {
            Action = StiAction.None;
            startRects.Clear();
            Designer.PageView.IsDrawSelection = false;
            var pageView = Designer.PageView.GetCurrentPageView();
            if (pageView != null) pageView.SelectedRectangle = RectangleD.Empty;
            Designer.Report.Info.IsComponentsMoving = false;
            undoSaved = false;
            Designer.AddSelectedToPropertyGrid();
            Designer.Refresh();
        }

        public override void OnDoubleClick(object sender, EventArgs e)
        {
            base.OnDoubleClick(sender, e);
        }
        #endregion
    }
}
