/*
 * Provides the designer tool that places a new component on the current page. A left mouse press
 * builds a fresh component of the same type as ComponentForCreating and copies a few type-specific
 * settings from it. It then records an undo step, adds the component at the grid-aligned click
 * point with zero size, and hands control to the select tool, which sizes it as the mouse is
 * dragged. The Shift state is captured when the tool is activated. TextForComponent and
 * DragDropAction are reset after each creation.
 */
using System.Windows.Input;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Panels;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.BarCodes;

namespace ObtaFen.Tools
{
    public sealed class StiCreateToolService : StiCloudToolService
	{
        #region Fields
        /// <summary>
        /// Read from the Windows Forms modifier keys when the tool is activated, and passed on to
        /// the select tool as IsShiftMode.
        /// </summary>
        internal bool ShiftMode;
        internal Cursor CursorPen;

        public StiCreateAction Action;

        public bool DragDropAction;

        /// <summary>
        /// Template for the new component: only its type and a few type-specific settings are
        /// copied, and it must be set before a left press reaches OnMouseDown.
        /// </summary>
        public StiComponent ComponentForCreating;

        /// <summary>
        /// Assigned to the new component only if it implements IStiText and this is non-empty; it
        /// is cleared after each creation.
        /// </summary>
        public string TextForComponent = string.Empty;

        /// <summary>
        /// Undo caption; when empty, a caption is built from the localized "Create" and the new
        /// component's localized name.
        /// </summary>
        public string UndoRedoTextForComponent = string.Empty;
        #endregion

        #region Constructors
        public StiCreateToolService()
        {
            this.CursorPen = StiCursorHelper.GetCursorFromResource("ObtaFen", "ObtaFen.Cursors.Pen.cur");
        }
        #endregion

        #region Methods
        public override void Dispose()
        {
            base.Dispose();

            // Released after the base cleanup and set to null, so GetCursor returns null
            // afterwards.
            this.CursorPen.Dispose();
            this.CursorPen = null;
        }

        public override Cursor GetCursor()
        {
            return this.CursorPen;
        }

        public override string GetStatusBarInformation()
        {
            // Geometry is shown only while sizing. The rectangle is grid-aligned only when both
            // the report's AlignToGrid and the page view's IsAlignSelection are true, and it is
            // normalized before formatting.
            if (this.Action == StiCreateAction.SizeComponent)
            {
                var rect = this.Designer.PageViewControl.SelectedRectangle;
                rect = rect.AlignToGrid(this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid & this.Designer.PageView.IsAlignSelection);
                rect = rect.Normalize();

                return string.Format("X: {0:F}  Y: {1:F}  {2}: {3:F}  {4}: {5:F}",
                    rect.X, rect.Y,
                    StiLocalization.Get("PropertyMain", "Width"), rect.Width,
                    StiLocalization.Get("PropertyMain", "Height"), rect.Height
                );
            }

            return base.GetStatusBarInformation();
        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);

            // Bitwise test of the Shift flag; any other modifier held alone leaves ShiftMode
            // false.
            this.ShiftMode = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) > 0;
        }

        public override void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseDown(sender, e);
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            // The screen cursor position is converted into page-visual coordinates, which are
            // later passed to ConvertFromHInches.
            var mousePos = this.Designer.PageViewControl.PageVisual.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

            this.Designer.ToolboxToolbarService.ResetTools();
            var component = this.ComponentForCreating;
            // Only the template's type is taken here; every other property keeps its constructor
            // default unless it is copied below.
            var newComponent = StiActivator.CreateObject(component.GetType(), new object[] { RectangleD.Empty }) as StiComponent;

            newComponent.Dockable = false;

            // Only the first series of a chart template is cloned; any further series are not.
            if (component is StiChart && ((StiChart)component).Series.Count > 0)
            {
                var series = ((StiChart)component).Series[0];
                ((StiChart)newComponent).Series.Add((StiSeries)series.Clone());
            }

            if (component is StiMap)
            {
                ((StiMap)newComponent).MapIdent = StiMapHelper.DefaultMapId;
            }

            if (component is StiBarCode)
            {
                ((StiBarCode)newComponent).BarCodeType = (((StiBarCode)component).BarCodeType);
                ((StiBarCode)newComponent).Code.Value = ((StiBarCode)component).BarCodeType.DefaultCodeValue;
            }

            if (component is StiShape)
            {
                ((StiShape)newComponent).ShapeType = ((StiShape)component).ShapeType;
            }

            if (component is StiGauge)
            {
                var gaugeSource = (StiGauge)component;
                var gaugeNew = (StiGauge)newComponent;

                gaugeNew.Type = gaugeSource.Type;
                // The gauge type is copied first because the init helper is given that type.
                StiGaugeV2InitHelper.Init(gaugeNew, gaugeNew.Type, true, false);
            }

            if (newComponent is IStiText && !string.IsNullOrEmpty(this.TextForComponent))
            {
                ((IStiText)newComponent).Text = this.TextForComponent;
            }

            // The undo step is saved before the component is added, so undoing returns the page to
            // its state without it.
            if (!string.IsNullOrEmpty(this.UndoRedoTextForComponent))
            {
                this.Designer.UndoRedoSave(this.UndoRedoTextForComponent, true);
            }
            else
            {
                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + newComponent.LocalizedName, true);
            }

            this.Designer.Report.ResetSelection();
            newComponent.Select();

            // The last-used style is applied only when the report asks for it, the component is
            // neither a container nor IStiIgnoreStyle, and a current style exists.
            if (this.Designer.Report.Info.UseLastFormat && !(newComponent is StiContainer) &&
                !(newComponent is IStiIgnoreStyle) && this.Designer.CurrentStyle != null)
            {
                this.Designer.CurrentStyle.SetStyleToComponent(newComponent);
            }

            ((StiContainer)this.Designer.Report.GetCurrentPage()).Components.Add(newComponent);

            // Cleared so the next creation does not reuse the same text.
            this.TextForComponent = string.Empty;

            var page = this.Designer.Report.GetCurrentPage();
            // The click point is converted into page units and shifted by the margins, giving
            // coordinates relative to the page content area.
            var locationXD = page.Unit.ConvertFromHInches(mousePos.X) - page.Margins.Left;
            var locationYD = page.Unit.ConvertFromHInches(mousePos.Y) - page.Margins.Top;

            // Only the report's AlignToGrid flag controls alignment here, unlike the status bar,
            // which also requires IsAlignSelection.
            var locX = StiAlignValue.AlignToGrid(locationXD, this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid);
            var locY = StiAlignValue.AlignToGrid(locationYD, this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid);

            var loc = new PointD(locX, locY);

            // Zero size at the click point; the select tool's resize action enlarges it as the
            // mouse is dragged.
            newComponent.ClientRectangle = new RectangleD(loc.X, loc.Y, 0, 0);

            // StartPos is kept in screen coordinates, converted back from the page-visual point.
            this.Designer.PageView.StartPos = this.Designer.PageViewControl.PageVisual.PointToScreen(new Point(mousePos.X, mousePos.Y));

            // Undo is skipped in the select tool because this method has already saved the undo
            // step.
            this.Designer.SelectToolService.SkipUndoRedoOperation = true;
            this.Designer.SelectToolService.DragDropAction = this.DragDropAction;
            this.Designer.SelectToolService.CreatedComponent = newComponent;
            this.Designer.SelectToolService.IsCreatingComponent = true;
            this.Designer.SelectToolService.IsShiftMode = this.ShiftMode;
            this.Designer.SelectToolService.Activate();

            // Tables start with a column-width drag; every other component starts by resizing from
            // its bottom-right corner.
            if (newComponent is StiTable)
            {
                this.Designer.SelectToolService.Action = StiAction.ChangeColumnWidth;
            }
            else
            {
                this.Designer.SelectToolService.Action = StiAction.ResizeBottomRight;
            }

            this.Designer.Report.Info.IsComponentsMoving = true;
            ((StiContainer)this.Designer.Report.GetCurrentPage()).ResetSelection();
            newComponent.Select();

            this.Designer.SimpleRedrawAddedComponents();

            // Reset so a drag-and-drop flag applies only to this one creation.
            this.DragDropAction = false;
        }
        #endregion
	}
}
