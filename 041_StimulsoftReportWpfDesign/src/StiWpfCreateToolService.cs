/*
 * Places a new report component where the left mouse button goes down, then hands the drag that
 * follows to the designer's select tool. On each left press it builds a fresh component of the
 * same type as ComponentForCreating and copies a few type-specific settings into it: shape type,
 * the first chart series, the map id and the gauge setup. It then records an undo point, adds the
 * component to the current page at a grid-aligned zero-size rectangle and configures and activates
 * the select tool. Callers set TextForComponent, UndoRedoTextForComponent and DragDropAction
 * before the click; TextForComponent and DragDropAction are reset after each insert.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Base.Localization;
using IStiSeries = Stimulsoft.Report.Chart.IStiSeries;

namespace Stimulsoft.Report.WpfDesign
{
    [StiToolbox(false)]
    
    public class StiWpfCreateToolService : StiWpfToolService
    {
        #region StiWpfToolService override

        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Toolbox", "Create");
            }
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Shift is read once, when the tool is activated, through the WinForms modifier-key
            // state. The masked value is non-zero only while Shift is held. It is later passed to
            // the select tool as IsShiftMode.
            this.ShiftMode = (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) > 0;
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // The point comes from the WinForms screen cursor rather than the event args and
                // is converted into page-visual coordinates; it is converted back to screen
                // coordinates later for the select tool's StartPos.
                Point pointMouse = this.Designer.PageView.GetCurrentPageView().PageVisual.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

                StiComponent component = ComponentForCreating;
                // The template is used only for its type and a few settings below. The inserted
                // component is a new instance created with an empty rectangle; its real position
                // is assigned after it is added to the page.
                StiComponentDesigner componentDesigner = StiComponentDesigner.GetComponentDesigner(Designer, component.GetType(), StiGuiMode.Gdi);
                var componentForInsert = componentDesigner.CreateComponent(component.GetType(), RectangleD.Empty);
                if (component is StiShape)
                    (componentForInsert as StiShape).ShapeType = (component as StiShape).ShapeType;

                // The global creation event fires before text, style and page placement are
                // applied, so handlers see the component not yet on any page.
                StiOptions.Engine.GlobalEvents.InvokeComponentCreated(Designer, new StiComponentCreationEventArgs(Designer, componentForInsert));
                componentForInsert.Dockable = false;

                StiChart chart = component as StiChart;
                // Only the template's first series is cloned. A template chart with no series
                // yields a chart with none added here.
                if (chart != null && chart.Series.Count > 0)
                {
                    IStiSeries newSeries = (IStiSeries)chart.Series[0].Clone();
                    (componentForInsert as StiChart).Series.Add(newSeries);
                }

                if (component is StiMap)
                    (componentForInsert as StiMap).MapIdent = StiMapHelper.DefaultMapId;

                if (component is StiGauge)
                {
                    StiGauge tempComponentForGauge = component as StiGauge;

                    // With the old editor disallowed, the template's gauge type is copied and the
                    // V2 helper initialises the gauge. Otherwise the template's first scale picks
                    // linear or radial defaults, and a template without scales gets no default
                    // setup.
                    if (StiGaugeV2InitHelper.AllowOldEditor == false)
                    {
                        var gauge = componentForInsert as StiGauge;
                        gauge.Type = tempComponentForGauge.Type;

                        StiGaugeV2InitHelper.Init(gauge, gauge.Type, true);
                    }
                    else
                    {
                        if (tempComponentForGauge.Scales.Count > 0)
                        {
                            if (tempComponentForGauge.Scales[0] is StiLinearScale)
                                StiGaugeHelper.DefaultLinearGauge(componentForInsert as StiGauge, this.Designer.Report);
                            else
                                StiGaugeHelper.DefaultRadialGauge(componentForInsert as StiGauge, this.Designer.Report);
                        }
                    }
                }

                // Text is applied only to text-capable components and only when a non-empty value
                // was supplied.
                if (componentForInsert is IStiText && !string.IsNullOrEmpty(this.TextForComponent))
                {
                    (componentForInsert as IStiText).Text = this.TextForComponent;
                }

                // The undo point is recorded before the component is added to the page. Its label
                // is the caller's text or, when that is empty, the localised "Create" followed by
                // the component's localised name.
                if (!string.IsNullOrEmpty(UndoRedoTextForComponent))
                    Designer.UndoRedoSave(UndoRedoTextForComponent, true);
                else
                    Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + componentForInsert.LocalizedName, true);
                Designer.Report.ResetSelection();

                componentForInsert.Select();

                //apply current format, put created component to the current page
                if (Designer.Report.Info.UseLastFormat && !(componentForInsert is StiContainer) && !(componentForInsert is IStiIgnoreStyle))
                {
                    Designer.CurrentStyle.SetStyleToComponent(componentForInsert);
                }

                Designer.Report.GetCurrentPage().Components.Add(componentForInsert);

                this.TextForComponent = string.Empty;

                // Screen-relative pixels are truncated to int, converted to page units, and then
                // snapped to the page grid using the report's AlignToGrid setting.
                var x = Designer.XToPage((int)pointMouse.X);
                var y = Designer.YToPage((int)pointMouse.Y);

                var xAligned = StiAlignValue.AlignToGrid(x, Designer.Report.GetCurrentPage().GridSize,
                    Designer.Report.Info.AlignToGrid);
                var yAligned = StiAlignValue.AlignToGrid(y, Designer.Report.GetCurrentPage().GridSize,
                    Designer.Report.Info.AlignToGrid);

                var pos = new PointD(xAligned, yAligned);

                // The component starts with zero width and height at the click point; the select
                // tool grows or moves it as the mouse drags.
                componentForInsert.ClientRectangle = new RectangleD(pos.X, pos.Y, 0, 0);

                this.Designer.PageView.StartPos = this.Designer.PageView.GetCurrentPageView().PageVisual.PointToScreen(new System.Windows.Point(pointMouse.X, pointMouse.Y));
                // The select tool is told to skip its own undo step because one was already saved
                // above.
                this.Designer.SelectTool.SkipUndoRedoOperation = true;
                this.Designer.SelectTool.DragDropAction = this.DragDropAction;
                this.Designer.SelectTool.CreatedComponent = componentForInsert;
                this.Designer.SelectTool.IsCreatingComponent = true;
                this.Designer.SelectTool.IsShiftMode = this.ShiftMode;
                this.Designer.SelectTool.Activate();

                // Tables are dragged as a whole, while every other component is sized from its
                // bottom-right corner.
                if (componentForInsert is StiTable)
                    Designer.SelectTool.Action = StiAction.Move;
                else
                    Designer.SelectTool.Action = StiAction.SizeRightBottom;

                this.Designer.Report.Info.IsComponentsMoving = true;

                // The selection is cleared again and the new component reselected, so it is the
                // only selected item once the select tool takes over.
                Designer.Report.GetCurrentPage().ResetSelection();
                componentForInsert.Select();

                // Reset so the next click is not treated as a drag-drop creation unless a caller
                // sets it again.
                this.DragDropAction = false;
            }
        }

        #endregion

        #region Fields

        internal bool ShiftMode = false;

        /// <summary>
        /// Loaded once by the static constructor; it stays null when the configuration is web, and
        /// GetCursor then returns null.
        /// </summary>
        internal static Cursor CursorPen;

        #endregion

        #region Properties

        public StiCreateAction Action { get; set; }

        public override int Position
        {
            get
            {
                return 2;
            }
        }

        public bool DragDropAction { get; set; }

        private StiComponent componentForCreating;
        public virtual StiComponent ComponentForCreating
        {
            get
            {
                return componentForCreating;
            }
            set
            {
                componentForCreating = value;
            }
        }

        static StiWpfCreateToolService()
        {
            if (!StiOptions.Configuration.IsWeb)
                CursorPen = StiCursorHelper.GetCursorFromResource("Stimulsoft.Report.WpfDesign", "Stimulsoft.Report.WpfDesign.Cursors.Pen.cur"); 
        }

        #endregion

        #region Methods
        public override Cursor GetCursor()
        {
            return CursorPen;
        }

        public override string GetStatusBarInformation()
        {
            // Only while sizing a component does the status bar show the selection rectangle. It
            // is grid-aligned only when both the report's AlignToGrid and the page view's
            // IsAlignSelection are on. It is then normalised and formatted with two decimals per
            // value.
            if (this.Action == StiCreateAction.SizeComponent)
            {
                var selectedRect = this.Designer.PageView.GetCurrentPageView().SelectedRectangle;
                selectedRect = selectedRect.AlignToGrid(this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid & this.Designer.PageView.IsAlignSelection);
                selectedRect = selectedRect.Normalize();
                return string.Format(
                    "{0}:{1:F}  {2}:{3:F}  {4}:{5:F}  {6}:{7:F}",
                    "X", selectedRect.X,
                    "Y", selectedRect.Y,
                    StiLocalization.Get("PropertyMain", "Width"), selectedRect.Width,
                    StiLocalization.Get("PropertyMain", "Height"), selectedRect.Height);
            }
            else
                return base.GetStatusBarInformation();
        }

        /// <summary>
        /// Assigned to the next created text component and cleared to empty after every insert.
        /// </summary>
        public string TextForComponent { get; set; } = "";

        /// <summary>
        /// Overrides the undo label when non-empty; OnMouseDown does not reset it.
        /// </summary>
        public string UndoRedoTextForComponent { get; set; } = "";

        #endregion

    }
}
