/*
 * Implements the designer's selection tool, turning mouse down, move and up events on the page
 * view into selecting, rubber-band selecting, moving, resizing and Ctrl-drag copying of report
 * components, plus table row, column and cell handling. OnMouseDown picks the component under the
 * pointer and sets the current action through the Action property, which mirrors it into
 * Report.Info.CurrentAction. OnMouseMove reads that action, writes a live offset into the page's
 * OffsetRectangle and redraws. OnMouseUp applies the snapped offset with ChangePosition, records
 * undo, corrects the layout and resets the action to None. Fields such as copyCheck, startPageX
 * and offsetRectangleD carry state between these calls, so the handlers rely on arriving in down,
 * move, up order.
 */
extern alias StiReportDesign;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.ContextTools;
using ObtaFen.Controls;
using ObtaFen.QuickButtons;
using ObtaFen.Visuals;
using ObtaFen.Wizards;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using PointF = System.Drawing.PointF;
using RectangleGDI = System.Drawing.Rectangle;
using Cursor = System.Windows.Forms.Cursor;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;

namespace ObtaFen.Tools
{
    /// <summary>
    /// Most members are driven by the three mouse handlers and share the Designer, Report and
    /// action state used throughout. Assign through the Action property rather than the action
    /// field whenever Report.Info.CurrentAction has to follow the change.
    /// </summary>
    public sealed class StiCloudSelectToolService : StiCloudToolService
    {
        #region Fields
        /// <summary>
        /// Created anew on each mouse down that hits a table or table cell and kept until the next
        /// such hit. While it holds a SelectedCell, the resize cases of OnMouseMove delegate to
        /// ProcessResizeCell, and Redraw uses the cell's parent rectangle instead of the selection
        /// bounds.
        /// </summary>
        public StiTableHelperV2 TableHelperV2;

        public bool RedrawAll;
        /// <summary>
        /// Snapshots of the Alt and Ctrl keys taken at mouse down, so a whole drag uses one state
        /// even if a key is released midway. AltKeyMode turns off grid snapping in every
        /// AlignToGrid call here; ControlKeyMode enables the copy-on-drag path in the Move case.
        /// </summary>
        public bool AltKeyMode;
        public bool ControlKeyMode;
        /// <summary>
        /// Set only around the OnMouseUp call inside OnMouseDown, so that OnMouseUp runs its
        /// release branch even though the left button is still down at that moment.
        /// </summary>
        internal bool isLeftButtonOfMouse = false;
        /// <summary>
        /// Cleared at mouse down and set by every mouse move. After a Move action, OnMouseUp calls
        /// Correct on a non-band component only when the pointer moved in between.
        /// </summary>
        private bool isMouseMove = true;
        /// <summary>
        /// True while components are being inserted. The next left press then ends the insertion by
        /// running OnMouseUp instead of starting a selection, and the Move case of OnMouseUp clears
        /// it after docking and grid alignment.
        /// </summary>
        internal bool InsertComponents = false;
        /// <summary>
        /// One-shot flag read by the resize case of OnMouseUp: when true no Resize undo step is
        /// saved, and it is reset to false there either way.
        /// </summary>
        internal bool SkipUndoRedoOperation = false;
        internal bool DragDropAction = false;
        /// <summary>
        /// The component being created while IsCreatingComponent is set. OnMouseUp fills in a zero
        /// size for it, may open its designer and then sets this field back to null.
        /// </summary>
        internal StiComponent CreatedComponent = null;
        /// <summary>
        /// When true, GetCursor returns the create tool's pen cursor and OnMouseUp finishes the
        /// creation, clearing this flag together with CreatedComponent, IsShiftMode and
        /// DragDropAction.
        /// </summary>
        internal bool IsCreatingComponent = false;
        /// <summary>
        /// When set together with IsCreatingComponent, OnMouseUp switches the designer back to the
        /// create tool with the same component, so another one can be created at once.
        /// </summary>
        internal bool IsShiftMode = false;
        /// <summary>
        /// Set when a Shift press on a container starts a rubber-band selection. OnMouseUp then
        /// deselects the first selected container, so only the components caught by the band stay
        /// selected.
        /// </summary>
        private bool selectedInsideContainer = false;
        /// <summary>
        /// Once set, the selected-objects-changed event is raised on a right press and at the end
        /// of every OnMouseUp.
        /// </summary>
        internal bool requereUpdateSelectedObjects = false;
        private System.Drawing.Rectangle oldRect = System.Drawing.Rectangle.Empty;
        internal RectangleD oldSelectedRect = RectangleD.Empty;
        /// <summary>
        /// Copy-on-drag state. It is set on a Ctrl press over a component, with that component and
        /// its earlier selection saved below. The Move case copies once the pointer travels far
        /// enough and clears it. If it is still true at mouse up, the component's earlier selection
        /// is inverted, so a Ctrl click without a drag deselects an already selected component.
        /// </summary>
        private bool copyCheck = false;
        private bool selectedBeforeCopyCheck;
        private StiComponent selectedComponent;
        /// <summary>
        /// Last grid-snapped offset that was drawn. The Move and non-table resize cases compare
        /// against it so that, with grid alignment on, a redraw happens only when the snapped
        /// offset changes.
        /// </summary>
        private RectangleD offsetRectangleD = new RectangleD(0, 0, 0, 0);

        /// <summary>
        /// Set while a component is dragged onto the page. It enables CheckPrimitives and
        /// CheckSubreport, the text highlighting in Redraw, and the placement wizard or service in
        /// OnMouseUp, which then clears it.
        /// </summary>
        internal bool IsDragDropComponent;
        internal bool IsDragDropFromToolBox;
        /// <summary>
        /// Remembers the last StiText being dragged, taken from the page view in Redraw during a
        /// drag.
        /// </summary>
        internal StiText LatestDragingComponent;

        /// <summary>
        /// Pointer position, in the units returned by GetCursorPosition, where a rubber-band
        /// selection started. OnMouseMove spans the band from here to the current position.
        /// </summary>
        internal int startPageX;
        internal int startPageY;

        /// <summary>
        /// Cursors loaded in the constructor and released in Dispose. GetCursor returns the row and
        /// column resize ones, while OnMouseMove assigns the table select ones directly.
        /// </summary>
        private System.Windows.Input.Cursor resizeColumnsCursor;
        private System.Windows.Input.Cursor resizeRowsCursor;
        private System.Windows.Input.Cursor selectTableColumns;
        private System.Windows.Input.Cursor selectTableRows;
        #endregion

        #region Properties
        /// <summary>
        /// Returns true if Alt keys is pressed.
        /// </summary>
        public bool AltKey
        {
            // Reads the live WinForms modifier state on each call, unlike AltKeyMode, which keeps
            // the value from the last mouse down.
            get
            {
                return (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) > 0;
            }
        }

        /// <summary>
        /// Returns true if Control keys is pressed.
        /// </summary>
        public bool ControlKey
        {
            // Live Ctrl state, read on each call; OnMouseDown copies it into ControlKeyMode.
            get
            {
                return (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) > 0;
            }
        }

        /// <summary>
        /// Gets an current tool shortcut.
        /// </summary>
        public override System.Windows.Input.Key Shortcut
        {
            // The tool is bound to F1.
            get
            {
                return System.Windows.Input.Key.F1;
            }
        }
        #endregion

        #region Methods.Cursors
        public override System.Windows.Input.Cursor GetCursor()
        {
            // While a component is being created, the create tool's pen cursor wins over any
            // action cursor.
            if (IsCreatingComponent)
            {
                return this.Designer.CreateTool.CursorPen;
            }
            return GetCursor(action);
        }

        public System.Windows.Input.Cursor GetCursor(StiAction action)
        {
            // Edge handles get the two-way arrows matching their axis, corners the diagonal ones,
            // and table row or column sizing the custom cursors from the constructor. Move,
            // ChangeSelection, SelectRow, SelectColumn and every other action fall to the default
            // arrow, which is why OnMouseMove sets the table selection cursors itself.
            switch (action)
            {
                case StiAction.None:
                    return System.Windows.Input.Cursors.Arrow;

                case StiAction.ResizeLeft:
                case StiAction.ResizeRight:
                    return System.Windows.Input.Cursors.SizeWE;

                case StiAction.ResizeTop:
                case StiAction.ResizeBottom:
                    return System.Windows.Input.Cursors.SizeNS;

                case StiAction.ResizeTopLeft:
                case StiAction.ResizeBottomRight:
                    return System.Windows.Input.Cursors.SizeNWSE;

                case StiAction.ResizeTopRight:
                case StiAction.ResizeBottomLeft:
                    return System.Windows.Input.Cursors.SizeNESW;

                case StiAction.ChangeColumnWidth:
                    return resizeColumnsCursor;

                case StiAction.ChangeRowHeight:
                    return resizeRowsCursor;

                default:
                    return System.Windows.Input.Cursors.Arrow;
            }
        }
        #endregion

        #region Methods

        public StiCloudSelectToolService()
            : base()
        {
            // The table select cursors come from the Stimulsoft.Report resources and the resize
            // ones from this assembly's resources, through two different helper calls.
            this.selectTableRows = StiCursorHelper.GetCursor("Stimulsoft.Report", "Stimulsoft.Report.Cursors.SelectTableRows.cur");
            this.selectTableColumns = StiCursorHelper.GetCursor("Stimulsoft.Report", "Stimulsoft.Report.Cursors.SelectTableColumns.cur");

            this.resizeColumnsCursor = StiCursorHelper.GetCursorFromResource("ObtaFen", "ObtaFen.Cursors.ResizeColumns.cur");
            this.resizeRowsCursor = StiCursorHelper.GetCursorFromResource("ObtaFen", "ObtaFen.Cursors.ResizeRows.cur");
        }

        /// <summary>
		/// Releases all resources used by this StiCloudToolService.
		/// </summary>
		public override void Dispose()
        {
            // The base tool is disposed first. Then each cursor loaded in the constructor is
            // disposed and its field cleared.
            base.Dispose();

            this.resizeColumnsCursor.Dispose();
            this.resizeColumnsCursor = null;

            this.resizeRowsCursor.Dispose();
            this.resizeRowsCursor = null;

            this.selectTableColumns.Dispose();
            this.selectTableColumns = null;

            this.selectTableRows.Dispose();
            this.selectTableRows = null;
        }

        internal StiText GetTextInControl(StiContainer container, double x, double y)
        {
            // Hit-tests StiText components under a point given in the container's coordinates.
            // Children are scanned from last to first, and selected components are skipped along
            // with all their children. Nested containers are searched before the text test, with
            // the point shifted by the container's Left and Top: a container at Left 2, Top 3
            // tests its children at (x - 2, y - 3). Returns null when no unselected text contains
            // the point.
            for (int index = container.Components.Count - 1; index >= 0; index--)
            {
                StiComponent obj = container.Components[index];
                if (!obj.IsSelected)
                {
                    StiContainer container1 = obj as StiContainer;
                    if (container1 != null)
                    {
                        StiText text = GetTextInControl(container1,
                            x - (container1).Left,
                            y - (container1).Top);
                        if (text != null) return text;
                    }

                    if (obj is StiText)
                    {
                        // Containment uses ClientRectangle, so the point must already be relative
                        // to the component's parent, as the recursion above arranges.
                        if (obj.ClientRectangle.Contains(x, y))
                            return obj as StiText;
                    }
                }
            }

            return null;
        }

        internal void ResetHighlightState()
        {
            // Clears the highlight on every component of the current page, nested ones included.
            ResetHighlightState(Designer.Report.GetCurrentPage());
        }

        internal void ResetHighlightState(StiContainer container)
        {
            // Walks the tree depth first. Only components whose state actually changes are set to
            // None and queued in Designer.ComponentsToUpdate.
            foreach (StiComponent comp in container.Components)
            {
                var subContainer = comp as StiContainer;
                if (subContainer != null)
                    ResetHighlightState(subContainer);

                if (comp.HighlightState != StiHighlightState.None)
                {
                    comp.HighlightState = StiHighlightState.None;

                    Designer.ComponentsToUpdate.Add(comp);
                }
            }
        }

        internal StiText GetHighlightedText()
        {
            // Searches the whole current page for the component marked Selected by the drag
            // highlighting in Redraw.
            return GetHighlightedText(Designer.Report.GetCurrentPage());
        }

        internal StiText GetHighlightedText(StiContainer container)
        {
            // Searches from the last child to the first, descending into a container before
            // testing the container itself. It returns the first component whose state is
            // Selected, cast to StiText, so a Selected component that is not a StiText yields null
            // and ends the search.
            for (int index = container.Components.Count - 1; index >= 0; index--)
            {
                StiComponent obj = container.Components[index];
                var subContainer = obj as StiContainer;
                if (subContainer != null)
                {
                    StiText text = GetHighlightedText(subContainer);
                    if (text != null) return text;
                }

                if (obj.HighlightState == StiHighlightState.Selected)
                    return obj as StiText;
            }

            return null;
        }

        /// <summary>
        /// Gets an action from the point of the page.
        /// </summary>
        /// <param name="pageX"></param>
        /// <param name="pageY"></param>
        /// <returns></returns>
        private StiAction GetTableAction(double pageX, double pageY)
        {
            // The handle hit-test uses the bounds of the selected table area as both rectangles.
            // The handle size is 4 hundredths of an inch expressed in the page unit, which is
            // about 0.1 on a centimetre page.
            RectangleD rect = StiTableHelper.GetSelectedRectangle(Designer);

            double innerHandle = this.Designer.Report.GetCurrentPage().Unit.ConvertFromHInches(4d);

            StiAction action = StiActionUtils.PointInRect(innerHandle, pageX, pageY, rect, rect, true, false);

            return action;
        }

        /// <summary>
        /// Converts the rectangle.
        /// </summary>
        /// <param name="rect">Source rectangle.</param>
        /// <returns>Converted rectangle.</returns>
        private RectangleD ConvertRectangle(RectangleD rect)
        {
            // Snaps to the page grid unless grid alignment is off or Alt was held at mouse down,
            // then normalizes. The rubber band built in OnMouseMove has a negative width or height
            // when dragged left of or above its start.
            return rect.AlignToGrid(
                this.Designer.Report.GetCurrentPage().GridSize,
                this.Designer.Report.Info.AlignToGrid && !AltKeyMode).Normalize();
        }

        private void CheckPrimitives()
        {
            // Acts only while a component is dropped, created or inserted. For each selected
            // cross-line primitive that may be selected, it adds a zero-size start point at the
            // top-left of its client rectangle and an end point at the bottom, both on the current
            // page and linked back by the primitive's Guid. The end point sits at the bottom-right
            // for rectangle primitives and at the bottom-left otherwise: for a client rectangle
            // (10, 20, 30, 40) that is (40, 60) or (10, 60).
            if (IsDragDropComponent || IsCreatingComponent || InsertComponents)
            {
                StiComponentsCollection selectedComps = ((StiContainer)Designer.Report.GetCurrentPage()).GetSelectedComponents();
                foreach (StiComponent comp in selectedComps)
                {
                    var crossline = comp as StiCrossLinePrimitive;
                    if (crossline != null && StiRestrictionsHelper.IsAllowSelect(comp))
                    {
                        RectangleD clientRect = crossline.ClientRectangle;

                        StiStartPointPrimitive startPoint = new StiStartPointPrimitive
                        {
                            Left = clientRect.Left,
                            Top = clientRect.Top,
                            Width = 0,
                            Height = 0
                        };
                        ((StiContainer)Designer.Report.GetCurrentPage()).Components.Add(startPoint);

                        StiEndPointPrimitive endPoint = new StiEndPointPrimitive();
                        if (crossline is StiRectanglePrimitive)
                            endPoint.Left = clientRect.Right;
                        else
                            endPoint.Left = clientRect.Left;

                        endPoint.Top = clientRect.Bottom;
                        endPoint.Width = 0;
                        endPoint.Height = 0;
                        ((StiContainer)Designer.Report.GetCurrentPage()).Components.Add(endPoint);

                        startPoint.ReferenceToGuid = crossline.Guid;
                        endPoint.ReferenceToGuid = crossline.Guid;
                    }
                }
            }
        }

        /// <summary>
        /// Check subreport
        /// </summary>
        internal void CheckSubreport(StiComponent component)
        {
            // Runs only after a drop or a creation; for any other mouse up it does nothing.
            if (!IsDragDropComponent && !IsCreatingComponent) return;

            var subreport = component as StiSubReport;
            // Without a component argument, the page's first selectable component is used, and
            // nothing happens unless it is a StiSubReport.
            if (subreport == null)
                subreport = ((StiContainer)Designer.Report.GetCurrentPage()).GetFirstSelectableCompanent() as StiSubReport;

            if (subreport == null) return;

            // The subreport gets a fresh page with Skip set, which is appended to the report,
            // attached as SubReportPage and added through the designer's builder. It is named only
            // when a component was passed in, from the subreport's localized name plus an
            // underscore, run through GenerateName and CreateName.
            StiPage newPage = new StiPage(Designer.Report) { Skip = true };
            Designer.Report.Pages.Add(newPage);

            subreport.SubReportPage = newPage;
            Designer.Builder.AddNewPage(newPage, false);

            if (component != null)
                newPage.Name = StiNameCreation.CreateName(Designer.Report,
                    StiNameCreation.GenerateName(component.Report, subreport.LocalizedName + "_", "subReport_"));

            this.Designer.Refresh(false);
        }

        internal void CheckSize(StiComponent component)
        {
            // A zero width or height is replaced with the component's default client size,
            // converted from hundredths of an inch to the page unit and passed to AlignToMaxGrid
            // with the report's AlignToGrid flag. Non-zero sides are kept.
            if (component.Width == 0)
                component.Width = StiAlignValue.AlignToMaxGrid(this.Report.GetCurrentPage().Unit.ConvertFromHInches(component.DefaultClientRectangle.Width),
                    this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid);

            if (component.Height == 0)
                component.Height = StiAlignValue.AlignToMaxGrid(this.Report.GetCurrentPage().Unit.ConvertFromHInches(component.DefaultClientRectangle.Height),
                    this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid);
        }

        private void Redraw(bool simpleUpdate, bool updateMovingItems)
        {
            // Redraws after a change of selection, position or size. With simpleUpdate set, the
            // designer's simple redraw is used, and updateMovingItems, passed only by the Move
            // case, chooses the variant that redraws moving items. Otherwise
            // StiVisualUpdater.Update repaints. When the page has a dockable component, everything
            // after this block is skipped.
            var page = this.Designer.Report.GetCurrentPage();

            var dockableComponent = page.GetDockableComponent();
            if (dockableComponent != null)
            {
                #region Redraw
                if (simpleUpdate)
                {
                    Designer.RedrawSelectedItemsAndMovesRemaining();
                }
                else
                {
                    StiVisualUpdater.Update(Designer, false);
                }
                #endregion

                return;
            }

            // The selection bounds, children included, are the reference rectangle; with a table
            // cell selected, the cell's parent's client rectangle replaces them.
            RectangleD rect = page.GetSelectedRectangleWithChilds();

            if (TableHelperV2 != null)
            {
                StiComponent comp = (TableHelperV2.SelectedCell) as StiComponent;
                if (comp != null && comp.Parent != null)
                {
                    rect = (comp.Parent).ClientRectangle;
                }
            }

            // While a text component is dragged, all highlights are cleared and the unselected
            // text under the top-left corner of the reference rectangle is marked Selected, which
            // GetHighlightedText can later return.
            if (IsDragDropComponent && this.Designer.PageView.DraggingComponent is StiText)
            {
                LatestDragingComponent = this.Designer.PageView.DraggingComponent as StiText;

                ResetHighlightState();
                StiText comp = GetTextInControl(Designer.Report.GetCurrentPage(), rect.X, rect.Y);

                if (comp != null)
                {
                    (comp).HighlightState = StiHighlightState.Selected;

                    rect = rect.FitToRectangle(comp.GetDisplayRectangle());
                }
            }

            RectangleGDI rectScreen = StiConvert.RectangleToScreen(this.Designer, rect);
            rectScreen.X -= 4;
            rectScreen.Y -= 4;
            rectScreen.Width += 10;
            rectScreen.Height += 10;

            StiUnit unit = page.Unit;
            double gridSize = page.GridSize;

            gridSize = Math.Max(gridSize, unit.ConvertFromHInches(20d));
            gridSize = Math.Min(gridSize, unit.ConvertFromHInches(20d));
            gridSize = Math.Max(gridSize, unit.ConvertFromHInches(6d));

            if (this.Report.Info.ShowDimensionLines)
            {
                int dimForFillet = (int)Math.Round(Report.Unit.ConvertToHInches(gridSize * 2) + 2, 0);
                switch (action)
                {
                    case StiAction.ResizeBottom:
                        {
                            rectScreen.Width += dimForFillet;
                            break;
                        }
                    case StiAction.ResizeLeft:
                        {
                            rectScreen.Height += dimForFillet;
                            break;
                        }
                    case StiAction.ResizeBottomLeft:
                        {
                            rectScreen.X -= dimForFillet;
                            rectScreen.Width += dimForFillet;
                            rectScreen.Height += dimForFillet;
                            break;
                        }
                    case StiAction.ResizeTopLeft:
                        {
                            rectScreen.X -= dimForFillet;
                            rectScreen.Y -= dimForFillet;
                            rectScreen.Width += dimForFillet;
                            rectScreen.Height += dimForFillet;
                            break;
                        }
                    case StiAction.ResizeRight:
                        {
                            rectScreen.Height += dimForFillet;
                            break;
                        }
                    case StiAction.ResizeBottomRight:
                        {
                            rectScreen.Width += dimForFillet;
                            rectScreen.Height += dimForFillet;
                            break;
                        }
                    case StiAction.ResizeTopRight:
                        {
                            rectScreen.Y -= dimForFillet;
                            rectScreen.Width += dimForFillet;
                            rectScreen.Height += dimForFillet;
                            break;
                        }
                    case StiAction.ResizeTop:
                        {
                            rectScreen.Width += dimForFillet;
                            break;
                        }
                }
            }

            if (StiCloudDimensionLinesHelper.IsAllowLocationDimensionLine(this.Report.Info.CurrentAction))
            {
                rectScreen.X -= 50;
                rectScreen.Width += 50;
                rectScreen.Y -= 16;
                rectScreen.Height += 16;
            }

            #region Redraw
            if (simpleUpdate)
            {
                if (updateMovingItems)
                    Designer.SimpleRedrawMovingItems();
                else
                    Designer.SimpleRedraw();
            }
            else
            {
                StiVisualUpdater.Update(Designer, false);
            }
            #endregion
        }

        /// <summary>
        /// Get or set a selected rectangle.
        /// </summary>
        public RectangleD SelectedRectangle
        {
            // Backed by the page view control, so the rubber band drawn on screen and the one read
            // by OnMouseUp are the same value.
            get
            {
                return this.Designer.PageViewControl.SelectedRectangle;
            }
            set
            {
                this.Designer.PageViewControl.SelectedRectangle = value;
            }
        }

        /// <summary>
        /// Gets an action rectangle for the selected objects.
        /// </summary>
        public RectangleD GetActionRectangle()
        {
            // Returns the bounds of the selected components when there are any. During a
            // rubber-band selection with nothing selected it returns the page's own
            // SelectedRectangle, and otherwise Empty.
            StiPage page = this.Designer.Report.GetCurrentPage();
            StiComponentsCollection selectedComps = ((StiContainer)page).GetSelectedComponents();
            if (selectedComps.Count > 0)
                return StiTableHelper.GetSelectedRectangle(Designer, false, selectedComps);

            else if (action == StiAction.ChangeSelection)
                return page.SelectedRectangle;

            return RectangleD.Empty;
        }

        /// <summary>
        /// Gets status bar information to this tool.
        /// </summary>
        public override string GetStatusBarInformation()
        {
            // Combines the client rectangles of all selected components after applying the page's
            // live OffsetRectangle, so the status bar follows a move or resize in progress. The
            // numbers are printed with the F format, two decimals in the current culture.
            StiComponentsCollection components = Designer.SelectedComponentsOnPage;
            RectangleD rect = RectangleD.Empty;
            foreach (StiComponent comp in components)
            {
                RectangleD clientRect = comp.ClientRectangle;
                clientRect = StiComponent.DoOffsetRect(comp, clientRect, comp.Page.OffsetRectangle);
                // An empty rectangle means nothing has been collected yet, so the first
                // component's rectangle is taken as is.
                if (rect.IsEmpty)
                {
                    rect = clientRect;
                }
                else
                {
                    rect = rect.FitToRectangle(clientRect);
                }
            }

            // With no selected component, the base tool's text is shown.
            if (rect.IsEmpty) return base.GetStatusBarInformation();

            return string.Format("X: {0:F}  Y: {1:F}  {2}: {3:F}  {4}: {5:F}",
                rect.X, rect.Y,
                StiLocalization.Get("PropertyMain", "Width"), rect.Width,
                StiLocalization.Get("PropertyMain", "Height"), rect.Height);
        }

        /// <summary>
        /// Gets current action of the tool service.
        /// </summary>
        public StiAction Action
        {
            get
            {
                return action;
            }
            set
            {
                // Report.Info.CurrentAction is written only when the value changes and a report is
                // loaded; code that assigns the action field directly bypasses this.
                if (action != value)
                {
                    action = value;
                    if (Designer.Report != null)
                        Designer.Report.Info.CurrentAction = value;
                }
            }
        }

        /// <summary>
        /// Backing field for Action; CheckMouseOverComponents and OnMouseUp also read or write it
        /// directly.
        /// </summary>
        private StiAction action;
        /// <summary>
        /// The component the quick buttons were last built for, so CheckQuickButtons rebuilds them
        /// only when the pointer reaches another component.
        /// </summary>
        private StiComponent lastQuickComp;
        /// <summary>
        /// True while the quick button panel is visible, which lets HideQuickButtons return at once
        /// when nothing is shown.
        /// </summary>
        private bool isShowQuickButton;


        /// <summary>
        /// This method checks a mouse over components. 
        /// </summary>
        public void CheckMouseOverComponents(System.Windows.Input.MouseEventArgs e)
        {
            // OnMouseMove calls this while no components are moving. Tables are tested for their
            // row and column selection zones: a hit sets Action to SelectRow or SelectColumn and
            // returns at once, leaving later components unchecked. A miss clears those two actions
            // through the field, so Report.Info.CurrentAction keeps its older value. Components
            // that ask for hover invalidation switch between Hover and None, and each is redrawn
            // only when its state changes.
            StiPage page = Designer.Report.GetCurrentPage();
            var comps = page.GetComponents();

            System.Windows.Point pagePos = GetCursorPosition();

            foreach (StiComponent comp in comps)
            {
                if (comp is StiTable)
                {
                    // Check if the mouse cursor over the component at the moment for tables
                    StiComponentDesigner designer = StiComponentDesigner.GetComponentDesigner(Designer, comp.GetType(), StiGuiMode.Wpf);
                    // The component designer decides the action from the cursor position cast to
                    // int, which truncates any fraction.
                    StiAction actionForTable = designer.PointInRect(
                        Designer,
                        comp,
                        (int)pagePos.X,
                        (int)pagePos.Y);

                    if (actionForTable == StiAction.SelectColumn || actionForTable == StiAction.SelectRow)
                    {
                        Action = actionForTable;
                        return;
                    }
                    else
                    {
                        if (action == StiAction.SelectColumn || action == StiAction.SelectRow)
                            action = StiAction.None;
                    }
                }

                if (comp.InvalidateOnMouseOver)
                {
                    StiComponentDesigner designer = StiComponentDesigner.GetComponentDesigner(Designer, comp.GetType(), StiGuiMode.Wpf);

                    StiAction actionForHighlight = designer.PointInRect(
                        Designer,
                        comp,
                        (int)pagePos.X,
                        (int)pagePos.Y);

                    if (actionForHighlight != StiAction.None)
                    {
                        if (comp.HighlightState != StiHighlightState.Hover)
                        {
                            comp.HighlightState = StiHighlightState.Hover;
                            StiVisualUpdater.SimpleUpdate(Designer, comp);
                        }
                    }
                    else
                    {
                        if (comp.HighlightState != StiHighlightState.None)
                        {
                            comp.HighlightState = StiHighlightState.None;
                            StiVisualUpdater.SimpleUpdate(Designer, comp);
                        }
                    }
                }
            }
        }

        public override void OnMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Starts an action for the pressed button. A left press chooses between table row or
            // column selection, cell and table handling, selecting the hit component and preparing
            // to move or resize it, or starting a rubber band on empty space. A right press
            // selects the hit component or the page and opens the context menu.
            base.OnMouseDown(sender, e);
            System.Windows.Point pagePos = GetCursorPosition();

            // Taken from the WinForms cursor in screen pixels, the same source OnMouseMove
            // subtracts from, so both ends of every move and resize delta share one coordinate
            // system.
            Designer.PageView.StartPos = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);

            StiPage page = this.Designer.Report.GetCurrentPage();
            StiUnit unit = page.Unit;

            isMouseMove = false;
            selectedInsideContainer = false;

            // The Alt and Ctrl snapshots taken here hold for the whole drag that follows.
            AltKeyMode = AltKey;
            ControlKeyMode = ControlKey;

            // A left press while inserting ends the insertion by running the release logic now,
            // with isLeftButtonOfMouse making OnMouseUp treat the still pressed button as
            // released. InsertComponents is read again just below, after OnMouseUp may have
            // cleared it.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && InsertComponents)
            {
                this.isLeftButtonOfMouse = true;
                OnMouseUp(sender, e);
                this.isLeftButtonOfMouse = false;
            }

            // Left mouse button
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed && !InsertComponents)
            {
                var pageView = this.Designer.PageViewControl;

                // Page coordinates in the page unit, measured from the top-left margin corner,
                // which are used by the hit tests and table selection below.
                double pageX = unit.ConvertFromHInches(pagePos.X) - page.Margins.Left;
                double pageY = unit.ConvertFromHInches(pagePos.Y) - page.Margins.Top;

                #region == 1. Row selection mode

                // An earlier hover over a table's row or column zone set this action, so the press
                // selects that row and the method ends here.
                if (action == StiAction.SelectRow)
                {
                    ChangeSelectRowTable(pageX, pageY);
                    return;
                }
                #endregion

                #region == 2. Column selection mode

                // The column counterpart of the row selection above.
                if (action == StiAction.SelectColumn)
                {
                    ChangeSelectColumnTable(pageX, pageY);
                    return;
                }
                #endregion

                // Hit-tests the page for the component under the pointer; null means empty space.
                StiComponent comp = pageView.Page.GetComponentInControl(pageX, pageY, false, StiGuiMode.Wpf);

                #region 3. Main part
                if (comp != null)
                {
                    #region 3.1. Find a table
                    // A table hit switches the report into table mode and starts a new table
                    // helper that records component locations, the cursor position and the
                    // selected rectangle as the baseline for a later resize. Any other hit drops
                    // the helper's table.
                    var table = comp as StiTable;
                    if (table != null)
                    {
                        Report.Info.IsTableMode = true;
                        TableHelperV2 = new StiTableHelperV2(this.Designer, AltKeyMode);
                        TableHelperV2.SelectedTable = table;
                        TableHelperV2.SaveComponentsLocation(table);
                        TableHelperV2.SaveCursorLocation((int)pagePos.X, (int)pagePos.Y);
                        TableHelperV2.SaveSelectedRectangle();
                    }
                    else if (TableHelperV2 != null)
                    {
                        TableHelperV2.SelectedTable = null;
                    }
                    #endregion

                    #region 3.2. Find a cell
                    var tableCell = comp as StiTableCell;
                    if (tableCell != null)
                    {
                        // Pressing a cell while a cell is already selected first checks the resize
                        // handles of the selected area. A handle other than Move keeps the
                        // existing helper, refreshes its baseline and returns, leaving the cell
                        // selection as is.
                        if ((TableHelperV2 != null) && TableHelperV2.SelectedCell != null)
                        {
                            Action = GetTableAction(pageX, pageY);

                            if (Action != StiAction.None && Action != StiAction.Move)
                            {
                                TableHelperV2.SaveComponentsLocation(comp.Parent as StiTable);
                                TableHelperV2.SaveCursorLocation((int)pagePos.X, (int)pagePos.Y);
                                TableHelperV2.SaveSelectedRectangle();
                                return;
                            }
                        }

                        // Otherwise an undo step named Resize is saved and a new helper is built
                        // around the pressed cell and its parent table.
                        Designer.UndoRedoSave(Loc.GetMain("Resize"), true);
                        TableHelperV2 = new StiTableHelperV2(this.Designer, AltKeyMode);
                        TableHelperV2.SelectedCell = tableCell;
                        TableHelperV2.SaveComponentsLocation(comp.Parent as StiTable);
                        TableHelperV2.SaveCursorLocation((int)pagePos.X, (int)pagePos.Y);
                        TableHelperV2.SaveSelectedRectangle();
                    }
                    else if (TableHelperV2 != null)
                    {
                        TableHelperV2.SelectedCell = null;
                    }
                    #endregion

                    // Table mode stays on only when the hit is the table itself, which also
                    // overrides what the cell branch left.
                    this.Report.Info.IsTableMode = comp is StiTable;
                    RectangleD selectedRect = RectangleD.CreateFromRectangle(StiConvert.RectangleToScreen(this.Designer, comp.GetDisplayRectangle()));
                    var band = comp as StiBand;
                    if (band != null) selectedRect.Height = band.HeaderSize;

                    // The action is reset and moving is flagged before the component designer
                    // picks the real action from the pointer, for example a resize handle or Move.
                    Action = StiAction.None;

                    this.Designer.Report.Info.IsComponentsMoving = true;

                    StiComponentDesigner designer = StiComponentDesigner.GetComponentDesigner(Designer, comp.GetType(), StiGuiMode.Wpf);
                    Action = designer.PointInRect(
                        this.Designer,
                        comp,
                        (int)pagePos.X,
                        (int)pagePos.Y);

                    // Without Shift or Ctrl, pressing an unselected component clears the old
                    // selection. Pressing an already selected one keeps it, so a group can be
                    // dragged together.
                    if (((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == 0 &&
                        (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0) && !comp.IsSelected)
                        Designer.Report.ResetSelection();

                    // Shift toggles the component's selection and does nothing else here.
                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) > 0)
                    {
                        comp.Invert();
                    }
                    else
                    {
                        // Ctrl arms copy-on-drag and remembers whether the component was selected
                        // before this press, for OnMouseUp to restore.
                        if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
                        {
                            selectedComponent = comp;
                            selectedBeforeCopyCheck = comp.IsSelected;
                            copyCheck = true;
                        }

                        // A table is selected as a whole and becomes the designer's selected
                        // object, with automatic property grid updates locked. Other components
                        // are selected and redrawn in full.
                        StiTable table2 = comp as StiTable;
                        if (table2 != null)
                        {
                            table2.Select();
                            Designer.SelectedObject = table2;
                            Designer.LockAddSelectedToPropertyGrid = true;
                        }
                        else
                        {
                            comp.Select();
                            Redraw(false, false);
                        }
                    }

                    Designer.AddSelectedToPropertyGrid(false);
                    this.requereUpdateSelectedObjects = true;

                    // Locked components, except table cells, and inherited ones get no action, so
                    // they can be selected but not moved or resized.
                    if (((!(comp is IStiTableCell)) && comp.Locked) || comp.Inherited)
                    {
                        Action = StiAction.None;
                    }

                    // Shift on a container starts a rubber band inside it from the current pointer
                    // position instead of moving the container.
                    if (
                        comp is StiContainer &&
                        (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) > 0)
                    {
                        Action = StiAction.ChangeSelection;
                        startPageX = (int)pagePos.X;
                        startPageY = (int)pagePos.Y;
                        selectedInsideContainer = true;
                    }

                    // If any selected component forbids the chosen move, or forbids resizing while
                    // the action is a resize, row or column sizing or a selection band, the action
                    // drops to None for the whole selection. The loop stops at the first refusal.
                    foreach (object selectedObject in Designer.SelectedComponentsOnPage)
                    {
                        var selectedComp = selectedObject as StiComponent;
                        if (selectedComp != null)
                        {
                            StiAction selecteCompAction = action;
                            if (!StiRestrictionsHelper.IsAllowMove(selectedComp) && selecteCompAction == StiAction.Move)
                            {
                                Action = StiAction.None;
                                break;
                            }
                            else if (!StiRestrictionsHelper.IsAllowResize(selectedComp) &&
                                    (selecteCompAction == StiAction.ChangeSelection ||
                                     selecteCompAction == StiAction.ChangeRowHeight ||
                                     selecteCompAction == StiAction.ChangeColumnWidth ||
                                     selecteCompAction == StiAction.ResizeBottom ||
                                     selecteCompAction == StiAction.ResizeBottomLeft ||
                                     selecteCompAction == StiAction.ResizeBottomRight ||
                                     selecteCompAction == StiAction.ResizeLeft ||
                                     selecteCompAction == StiAction.ResizeRight ||
                                     selecteCompAction == StiAction.ResizeTop ||
                                     selecteCompAction == StiAction.ResizeTopLeft ||
                                     selecteCompAction == StiAction.ResizeTopRight))
                            {
                                Action = StiAction.None;
                                break;
                            }

                        }
                    }
                }

                // A Move on a form is handled like a press on empty space.
                if (comp is IStiForm && action == StiAction.Move)
                    comp = null;

                // On empty space the page is selected, with the earlier components kept only when
                // Ctrl is held, and a rubber band starts as a zero-size rectangle at the snapped
                // press point.
                if (comp == null)
                {
                    Designer.PageView.IsAlignSelection = false;

                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0)
                        this.Designer.Report.ResetSelection();

                    Designer.SelectedObject = page;
                    requereUpdateSelectedObjects = true;
                    page.Select();

                    Action = StiAction.ChangeSelection;
                    startPageX = (int)pagePos.X;
                    startPageY = (int)pagePos.Y;

                    SelectedRectangle = ConvertRectangle(new RectangleD(pageX, pageY, 0, 0));
                }

                // Runs at the end of every left press that did not return early above.
                Designer.AssignTagProperty();
                #endregion
            }

            // Right mouse button
            if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed && !InsertComponents)
            {
                var pageView = this.Designer.PageViewControl;

                // The right-click hit test uses the same page coordinates as a left press; empty
                // space maps to the page itself.
                StiComponent comp = pageView.Page.GetComponentInControl(unit.ConvertFromHInches(pagePos.X) - page.Margins.Left, unit.ConvertFromHInches(pagePos.Y) - page.Margins.Top, false, StiGuiMode.Wpf);
                if (comp == null) comp = pageView.Page;

                // Right-clicking inside an existing selection keeps it, so the context menu
                // applies to all selected components. Otherwise only the hit one is selected and
                // the designer refreshes.
                if (!comp.IsSelected)
                {
                    this.Designer.Report.ResetSelection();
                    comp.Select();

                    this.Designer.AddSelectedToPropertyGrid(false);
                    this.requereUpdateSelectedObjects = true;
                    this.Designer.Refresh();
                }

                if (requereUpdateSelectedObjects)
                    this.Designer.InvokeSelectedObjectsChanged();

                // The menu opens after the selection change has been announced.
                StiCloudContextMenuHelper.ShowContextMenu(Designer);
            }
        }

        private void ChangeSelectRowTable(double pageX, double pageY)
        {
            // Finds the first table on the page whose display rectangle, moved 0.2 page units to
            // the left, contains the point, then selects the row under it. Later tables are not
            // tested.
            StiPage page = this.Designer.Report.GetCurrentPage();
            StiComponentsCollection comps = ((StiContainer)page).GetComponents();
            for (int index = 0; index < comps.Count; index++)
            {
                StiTable table = comps[index] as StiTable;
                if (table != null)
                {
                    RectangleD rect = table.GetDisplayRectangle();
                    rect.X -= 0.2;
                    if (rect.Contains(pageX, pageY))
                    {
                        SelectRowTable(table, pageY);
                        return;
                    }
                }
            }
        }

        private void ChangeSelectColumnTable(double pageX, double pageY)
        {
            // The column counterpart of ChangeSelectRowTable, with the rectangle moved 0.2 page
            // units up instead.
            StiPage page = this.Designer.Report.GetCurrentPage();
            StiComponentsCollection comps = ((StiContainer)page).GetComponents();
            for (int index = 0; index < comps.Count; index++)
            {
                StiTable table = comps[index] as StiTable;
                if (table != null)
                {
                    RectangleD rect = table.GetDisplayRectangle();
                    rect.Y -= 0.2;
                    if (rect.Contains(pageX, pageY))
                    {
                        SelectColumnTable(table, pageX);
                        return;
                    }
                }
            }
        }

        private void SelectRowTable(StiTable table, double y)
        {
            // Selects every cell of the row under y. Cells are stored row by row, so row r starts
            // at index r times ColumnCount: with 3 columns, row 2 is cells 6, 7 and 8. Without
            // Ctrl the page selection is cleared first and the array holds just the row. With Ctrl
            // the current selected objects come first and the row is appended after them.
            StiPage page = this.Designer.Report.GetCurrentPage();
            object[] selected;
            int c = 0;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0)
            {
                page.ResetSelection();
                selected = new object[table.ColumnCount];
            }
            else
            {
                selected = new object[this.Designer.SelectedObjects.Length + table.ColumnCount];
                for (int index = 0, loopTo = this.Designer.SelectedObjects.Length; index < loopTo; index++)
                    selected[index] = this.Designer.SelectedObjects[index];
                c = this.Designer.SelectedObjects.Length;
            }

            double compY;
            // When headers are hidden, the table's header size divided by the page zoom and
            // converted from hundredths of an inch is taken off y before the rows are compared.
            if (this.Report.Info.ShowHeaders)
                compY = y;
            else
                compY = y - page.Unit.ConvertFromHInches(table.HeaderSize / page.Zoom);

            for (int r = 0; r < table.RowCount; r++)
            {
                // Only the row's first cell is tested, with strict bounds, so a y exactly on a
                // border matches no row. If that cell is already selected nothing changes, and the
                // designer is refreshed only when Ctrl adds the row to an existing selection.
                StiComponent comp = table.Components[r * table.ColumnCount];
                RectangleD rect = comp.GetDisplayRectangle();
                if (compY > rect.Top & compY < rect.Bottom)
                {
                    if (comp.IsSelected)
                        return;
                    else
                    {
                        int num = r * table.ColumnCount;
                        for (int i = num; i < num + table.ColumnCount; i++)
                        {
                            selected[c] = table.Components[i];
                            table.Components[i].Select();
                            c++;
                        }

                        this.Designer.SelectedObjects = selected;
                        if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) > 0)
                            this.Designer.Refresh();
                    }
                    return;
                }
            }

        }

        private void SelectColumnTable(StiTable table, double x)
        {
            // The column is found from the cells of the first row, and its cells are column plus r
            // times ColumnCount: with 3 columns and 4 rows, column 1 is cells 1, 4, 7 and 10. Ctrl
            // appends to the current selection, an already selected column is left alone, and an x
            // exactly on a border matches none. Unlike the row version, it never refreshes the
            // designer.
            StiPage page = this.Designer.Report.GetCurrentPage();
            object[] selected = null;
            int c = 0;
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0)
            {
                page.ResetSelection();
                selected = new object[table.RowCount];
            }
            else
            {
                selected = new object[this.Designer.SelectedObjects.Length + table.RowCount];
                for (int index = 0; index < this.Designer.SelectedObjects.Length; index++)
                    selected[index] = this.Designer.SelectedObjects[index];
                c = this.Designer.SelectedObjects.Length;
            }

            for (int column = 0; column < table.ColumnCount; column++)
            {
                StiComponent comp = table.Components[column];
                RectangleD rect = comp.GetDisplayRectangle();
                if (x > rect.Left && x < rect.Right)
                {
                    if (comp.IsSelected)
                        return;
                    else
                    {
                        for (int r = 0; r < table.RowCount; r++)
                        {
                            selected[c] = table.Components[column + r * table.ColumnCount];
                            table.Components[column + r * table.ColumnCount].Select();
                            c++;
                        }

                        this.Designer.SelectedObjects = selected;
                    }
                    return;
                }
            }
        }

        public override void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Follows the pointer for the current action. Each case sets its cursor. For Move and
            // the resizes, it turns the screen distance from StartPos into an offset in the page
            // unit, snaps it, stores it in page.OffsetRectangle for drawing and OnMouseUp, and
            // redraws. Any path that leaves needSetCursor false ends with the arrow cursor.
            base.OnMouseMove(sender, e);
            System.Windows.Point pagePos = GetCursorPosition();

            isMouseMove = true;
            bool needSetCursor = false;

            if (!Designer.Report.Info.IsComponentsMoving)
            {
                // Hover checks run only while idle or in a table selection mode, and only when no
                // rubber band is drawn; quick buttons are checked only while fully idle.
                if (action == StiAction.None ||
                    action == StiAction.SelectColumn ||
                    action == StiAction.SelectRow)
                {
                    #region 1
                    if (!Designer.PageView.IsDrawSelection)
                    {
                        CheckMouseOverComponents(e);
                    }
                    #endregion
                }

                if (action == StiAction.None && !Designer.PageView.IsDrawSelection)
                {
                    CheckQuickButtons();
                }
            }
            else
            {
                // The quick buttons are hidden as soon as components move.
                HideQuickButtons();
            }

            StiCloudPageViewControl pageView = Designer.PageViewControl;
            StiPage page = Designer.Report.GetCurrentPage();

            switch (action)
            {
                case StiAction.SelectColumn:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = this.selectTableColumns;
                        break;
                    }
                case StiAction.SelectRow:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = this.selectTableRows;
                        break;
                    }

                #region ChangeSelection
                case StiAction.ChangeSelection:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ChangeSelection);

                        // The band spans from the press point to the current point in
                        // GetCursorPosition units. It is negative when dragged left or up, and is
                        // converted to page units and normalized before display.
                        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(
                            startPageX, startPageY,
                            (int)(pagePos.X - startPageX),
                            (int)(pagePos.Y - startPageY));

                        SelectedRectangle = ConvertRectangle(StiConvert.RectangleToPage(this.Designer, rect));

                        break;
                    }
                #endregion

                #region Move
                case StiAction.Move:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.Move);

                        #region Special algorithm: we checks, if ctrl button was pressed, then process moving
                        // Once the pointer has travelled more than 4, measured as horizontal plus
                        // vertical screen distance divided by the report zoom, the selection is
                        // copied once. For example, at zoom 1 a move of 3 right and 2 down gives
                        // 5, which triggers the copy, while at zoom 2 the same move gives 2.5 and
                        // does not.
                        if (ControlKeyMode && copyCheck)
                        {
                            double zoom = this.Report.Info.Zoom;
                            var distance = Math.Abs(this.Designer.PageView.StartPos.X - Cursor.Position.X)
                                           / zoom + Math.Abs(this.Designer.PageView.StartPos.Y - Cursor.Position.Y) / zoom;
                            if (distance > 4)
                            {
                                var comps = page.GetSelectedComponents();
                                if (comps.Count > 0)
                                {
                                    // The first selected component's page rectangle is noted, so
                                    // the pasted copies can be put back on top of the originals.
                                    var rec1 = comps[0].ComponentToPage(comps[0].ClientRectangle);

                                    // The group is serialized to the designer's local clipboard
                                    // and pasted through the ribbon's paste handler, and the
                                    // components selected after the paste are treated as the
                                    // copies. LocalMode is switched off again afterwards.
                                    StiCloudClipboard.LocalMode = true;
                                    var group = StiReportDesign::Stimulsoft.Report.Design.StiGroup.GetGroupFromPage(this.Designer.Report.GetCurrentPage());
                                    StiCloudClipboard.Set(group.ToString("StiReport Clipboard"));

                                    this.Designer.RibbonMenu.biPasteClick(null, e);

                                    Designer.AddSelectedToPropertyGrid(false);
                                    this.requereUpdateSelectedObjects = true;
                                    StiCloudClipboard.LocalMode = false;

                                    comps = page.GetSelectedComponents();
                                    if (comps.Count > 0)
                                    {
                                        var rec2 = comps[0].ComponentToPage(comps[0].ClientRectangle);

                                        // Each copy is shifted by the distance between the first
                                        // original and the first copy, so the copies start where
                                        // the originals were. For example, an original at (2, 3)
                                        // pasted at (2.5, 3.5) gives a shift of (-0.5, -0.5).
                                        var x = rec1.Left - rec2.Left;
                                        var y = rec1.Top - rec2.Top;

                                        foreach (StiComponent comp in comps)
                                        {
                                            comp.Left += x;
                                            comp.Top += y;
                                        }
                                    }
                                }
                                // Cleared whether or not anything was copied, so the copy happens
                                // at most once per press and the normal move below takes over
                                // within this same event.
                                copyCheck = false;
                            }
                        }
                        #endregion

                        #region Normal algorithm
                        if (!ControlKeyMode || !copyCheck)
                        {
                            // The offset is (start - current) / report zoom * StiScale.System,
                            // read as hundredths of an inch and converted to the page unit. Moving
                            // right or down thus gives negative X and Y, and OnMouseUp passes that
                            // same sign to ChangePosition. For example, 50 pixels right at zoom 1
                            // and scale 1 is -50 hundredths, which is -1.27 on a centimetre page.
                            double zoom = StiScale.System;
                            var unit = page.Unit;
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                    (this.Designer.PageView.StartPos.X - Cursor.Position.X) / this.Report.Info.Zoom * zoom,
                                    (this.Designer.PageView.StartPos.Y - Cursor.Position.Y) / this.Report.Info.Zoom * zoom,
                                    0,
                                    0));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            // page.OffsetRectangle is what GetStatusBarInformation and OnMouseUp
                            // read; OnMouseUp clears it after applying it.
                            page.OffsetRectangle = offsetRect;

                            // With grid alignment on, a redraw happens only when the snapped
                            // offset changes, which skips moves inside one grid cell; without it,
                            // every move redraws.
                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                if (offsetRectangleD.X != offsetRect.X || offsetRectangleD.Y != offsetRect.Y)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, true);
                                }
                            }
                            else
                            {
                                Redraw(true, true);
                            }
                        }
                        #endregion

                        break;
                    }
                #endregion

                #region ResizeLeft
                case StiAction.ResizeLeft:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ResizeLeft);

                        // A selected table cell is resized by the table helper with a full redraw.
                        // In table mode without a cell, the helper resizes the table instead.
                        if (TableHelperV2 != null && TableHelperV2.SelectedCell != null)
                        {
                            TableHelperV2.ProcessResizeCell();
                            Redraw(false, false);
                        }
                        else if (Report.Info.IsTableMode)
                        {
                            // ProcessResizeTable gets (true, false) for the left and right edges,
                            // (false, true) for the top and bottom ones and (true, true) for the
                            // corners.
                            TableHelperV2.ProcessResizeTable(true, false);
                            Redraw(true, false);
                        }
                        else
                        {
                            double zoom = StiScale.System;
                            var unit = page.Unit;
                            // Dragging the left edge changes X and Width by the same amount, start
                            // minus current. For example, dragging 20 pixels left at zoom 1 and
                            // scale 1 gives X and Width of +20 hundredths before conversion.
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                    (this.Designer.PageView.StartPos.X - Cursor.Position.X) / this.Report.Info.Zoom * zoom,
                                    0,
                                    (this.Designer.PageView.StartPos.X - Cursor.Position.X) / this.Report.Info.Zoom * zoom,
                                    0));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            page.OffsetRectangle = offsetRect;

                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                if (offsetRectangleD.X != offsetRect.X || offsetRectangleD.Y != offsetRect.Y)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, false);
                                }
                            }
                            else
                            {
                                Redraw(true, false);
                            }
                        }
                        break;
                    }
                #endregion

                #region ResizeRight
                case StiAction.ResizeRight:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ResizeRight);
                        if (TableHelperV2 != null && TableHelperV2.SelectedCell != null)
                        {
                            TableHelperV2.ProcessResizeCell();
                            Redraw(false, false);
                        }
                        else if (Report.Info.IsTableMode)
                        {
                            TableHelperV2.ProcessResizeTable(true, false);
                            Redraw(true, false);
                        }
                        else
                        {
                            // Bands limit shrinking: the width offset may not exceed the narrowest
                            // selected band's width, so with bands 5 and 8 wide an offset of -7
                            // becomes -5. 1e13 only serves as the starting minimum and is never
                            // applied when no band is selected.
                            bool bandsSelected = false;
                            var minBandWidth = 1e13;

                            foreach (object selectedObj in Designer.SelectedObjects)
                            {
                                var band = selectedObj as StiBand;
                                if (band != null)
                                {
                                    bandsSelected = true;
                                    minBandWidth = Math.Min(minBandWidth, band.Width);
                                }
                            }

                            var zoom = StiScale.System;
                            var unit = page.Unit;
                            // Dragging the right edge changes only Width, current minus start, so
                            // a move to the right widens the component.
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                    0,
                                    0,
                                    (Cursor.Position.X - this.Designer.PageView.StartPos.X) / this.Report.Info.Zoom * zoom,
                                    0));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            if (bandsSelected && offsetRect.Width < 0 && -offsetRect.Width > minBandWidth)
                            {
                                offsetRect.Width = -minBandWidth;
                            }

                            page.OffsetRectangle = offsetRect;

                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                // Width and Height are compared here because X and Y stay zero for
                                // this edge.
                                if (offsetRectangleD.Width != offsetRect.Width || offsetRectangleD.Height != offsetRect.Height)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, false);
                                }
                            }
                            else
                            {
                                Redraw(true, false);
                            }
                        }
                        break;
                    }
                #endregion

                #region ResizeTop
                case StiAction.ResizeTop:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ResizeTop);                       

                        if (TableHelperV2 != null && TableHelperV2.SelectedCell != null)
                        {
                            TableHelperV2.ProcessResizeCell();
                            Redraw(false, false);
                        }
                        else if (Report.Info.IsTableMode)
                        {
                            TableHelperV2.ProcessResizeTable(false, true);
                            Redraw(true, false);
                        }
                        else
                        {
                            var zoom = StiScale.System;
                            var unit = page.Unit;
                            // The top edge mirrors the left one on the vertical axis: Y and Height
                            // both get start minus current.
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                    0,
                                    (this.Designer.PageView.StartPos.Y - Cursor.Position.Y) / this.Report.Info.Zoom * zoom,
                                    0,
                                    (this.Designer.PageView.StartPos.Y - Cursor.Position.Y) / this.Report.Info.Zoom * zoom));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            page.OffsetRectangle = offsetRect;

                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                if (offsetRectangleD.X != offsetRect.X || offsetRectangleD.Y != offsetRect.Y)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, false);
                                }
                            }
                            else
                            {
                                Redraw(true, false);
                            }
                        }
                        Redraw(false, false);
                        break;
                    }
                #endregion

                #region ResizeBottom
                case StiAction.ResizeBottom:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ResizeBottom);
                        if (TableHelperV2 != null && TableHelperV2.SelectedCell != null)
                        {
                            TableHelperV2.ProcessResizeCell();
                            Redraw(false, false);
                        }
                        else if (Report.Info.IsTableMode)
                        {
                            TableHelperV2.ProcessResizeTable(false, true);
                            Redraw(true, false);
                        }
                        else
                        {
                            bool bandsSelected = false;
                            // As for the right edge, a height shrink is capped at the lowest
                            // selected band's height, so bands 2 and 3 high cap an offset of -4 at
                            // -2.
                            var minBandHeight = 1e13;

                            foreach (object selectedObj in Designer.SelectedObjects)
                            {
                                var band = selectedObj as StiBand;
                                if (band != null)
                                {
                                    bandsSelected = true;
                                    minBandHeight = Math.Min(minBandHeight, band.Height);
                                }
                            }

                            var zoom = StiScale.System;
                            var unit = page.Unit;
                            // Only Height changes, current minus start, so dragging down grows the
                            // component.
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                    0,
                                    0,
                                    0,
                                    (Cursor.Position.Y - this.Designer.PageView.StartPos.Y) / this.Report.Info.Zoom * zoom));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            if (bandsSelected && offsetRect.Height < 0 && -offsetRect.Height > minBandHeight)
                            {
                                offsetRect.Height = -minBandHeight;
                            }

                            page.OffsetRectangle = offsetRect;

                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                if (offsetRectangleD.Width != offsetRect.Width || offsetRectangleD.Height != offsetRect.Height)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, false);
                                }
                            }
                            else
                            {
                                Redraw(true, false);
                            }
                        }
                        break;
                    }
                #endregion

                #region ResizeTopLeft
                case StiAction.ResizeTopLeft:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ResizeTopLeft);
                        if (TableHelperV2 != null && TableHelperV2.SelectedCell != null)
                        {
                            TableHelperV2.ProcessResizeCell();
                            Redraw(false, false);

                        }
                        else if (Report.Info.IsTableMode)
                        {
                            TableHelperV2.ProcessResizeTable(true, true);
                            Redraw(true, false);

                        }
                        else
                        {
                            var zoom = StiScale.System;
                            var unit = page.Unit;
                            // For the top-left corner, X and Width share the horizontal start
                            // minus current value, and Y and Height share the vertical one.
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                (this.Designer.PageView.StartPos.X - Cursor.Position.X) / this.Report.Info.Zoom * zoom,
                                (this.Designer.PageView.StartPos.Y - Cursor.Position.Y) / this.Report.Info.Zoom * zoom,
                                (this.Designer.PageView.StartPos.X - Cursor.Position.X) / this.Report.Info.Zoom * zoom,
                                (this.Designer.PageView.StartPos.Y - Cursor.Position.Y) / this.Report.Info.Zoom * zoom));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            page.OffsetRectangle = offsetRect;

                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                // Comparing X and Y is enough here, since Width and Height equal
                                // them.
                                if (offsetRectangleD.X != offsetRect.X || offsetRectangleD.Y != offsetRect.Y)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, false);
                                }
                            }
                            else
                            {
                                Redraw(true, false);
                            }
                        }
                        break;
                    }
                #endregion

                #region ResizeTopRight
                case StiAction.ResizeTopRight:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ResizeTopRight);
                        if (TableHelperV2 != null && TableHelperV2.SelectedCell != null)
                        {
                            TableHelperV2.ProcessResizeCell();
                            Redraw(false, false);

                        }
                        else if (Report.Info.IsTableMode)
                        {
                            TableHelperV2.ProcessResizeTable(true, true);
                            Redraw(true, false);

                        }
                        else
                        {
                            var zoom = StiScale.System;
                            var unit = page.Unit;
                            // For the top-right corner, Y and Height take the vertical start minus
                            // current value, Width takes the horizontal current minus start, and X
                            // stays zero; the redraw test therefore looks at Width and Y.
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                0,
                                (this.Designer.PageView.StartPos.Y - Cursor.Position.Y) / this.Report.Info.Zoom * zoom,
                                (Cursor.Position.X - this.Designer.PageView.StartPos.X) / this.Report.Info.Zoom * zoom,
                                (this.Designer.PageView.StartPos.Y - Cursor.Position.Y) / this.Report.Info.Zoom * zoom));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            page.OffsetRectangle = offsetRect;

                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                if (offsetRectangleD.Width != offsetRect.Width || offsetRectangleD.Y != offsetRect.Y)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, false);
                                }
                            }
                            else
                            {
                                Redraw(true, false);
                            }
                        }
                        break;
                    }
                #endregion

                #region ResizeBottomLeft
                case StiAction.ResizeBottomLeft:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ResizeBottomLeft);
                        if (TableHelperV2 != null && TableHelperV2.SelectedCell != null)
                        {
                            TableHelperV2.ProcessResizeCell();
                            Redraw(false, false);

                        }
                        else if (Report.Info.IsTableMode)
                        {
                            TableHelperV2.ProcessResizeTable(true, true);
                            Redraw(true, false);
                        }
                        else
                        {
                            var zoom = StiScale.System;
                            var unit = page.Unit;
                            // For the bottom-left corner, X and Width take the horizontal start
                            // minus current value, Height takes the vertical current minus start,
                            // and Y stays zero.
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                (this.Designer.PageView.StartPos.X - Cursor.Position.X) / this.Report.Info.Zoom * zoom,
                                0,
                                (this.Designer.PageView.StartPos.X - Cursor.Position.X) / this.Report.Info.Zoom * zoom,
                                (Cursor.Position.Y - this.Designer.PageView.StartPos.Y) / this.Report.Info.Zoom * zoom));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            page.OffsetRectangle = offsetRect;

                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                if (offsetRectangleD.X != offsetRect.X || offsetRectangleD.Height != offsetRect.Height)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, false);
                                }
                            }
                            else
                            {
                                Redraw(true, false);
                            }
                        }
                        break;
                    }
                #endregion

                #region ResizeBottomRight
                case StiAction.ResizeBottomRight:
                    {
                        needSetCursor = true;
                        (pageView.View).Cursor = GetCursor(StiAction.ResizeBottomRight);
                        if (TableHelperV2 != null && TableHelperV2.SelectedCell != null)
                        {
                            TableHelperV2.ProcessResizeCell();
                            Redraw(true, false);

                        }
                        else if (Report.Info.IsTableMode)
                        {
                            TableHelperV2.ProcessResizeTable(true, true);
                            Redraw(true, false);

                        }
                        else
                        {
                            var zoom = StiScale.System;
                            var unit = page.Unit;
                            // For the bottom-right corner, only Width and Height change, both
                            // current minus start.
                            var rect = unit.ConvertFromHInches(new RectangleD(
                                0,
                                0,
                                (Cursor.Position.X - this.Designer.PageView.StartPos.X) / this.Report.Info.Zoom * zoom,
                                (Cursor.Position.Y - this.Designer.PageView.StartPos.Y) / this.Report.Info.Zoom * zoom));

                            var offsetRect = rect.AlignToGrid(
                                    page.GridSize,
                                    this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            page.OffsetRectangle = offsetRect;

                            if (this.Designer.Report.Info.AlignToGrid)
                            {
                                if (offsetRectangleD.Width != offsetRect.Width || offsetRectangleD.Height != offsetRect.Height)
                                {
                                    offsetRectangleD = offsetRect;
                                    Redraw(true, false);
                                }
                            }
                            else
                            {
                                Redraw(true, false);
                            }
                        }
                        break;
                    }
                #endregion

                default:
                    {
                        // While hovering over a selection, the cursor shows which handle would be
                        // grabbed. In table mode the table action is used. Otherwise each selected
                        // component, skipping pages that are not forms, is hit-tested, and a
                        // handle other than None or Move replaces the result, so with several hits
                        // the last selected one wins. A result of Move leaves needSetCursor false,
                        // which gives the arrow.
                        if (this.Designer.SelectedObject != null)
                        {
                            StiAction resultAction = StiAction.None;

                            if (StiTableHelper.IsTableMode(Designer))
                            {
                                double pageX = page.Unit.ConvertFromHInches(pagePos.X) - page.Margins.Left;
                                double pageY = page.Unit.ConvertFromHInches(pagePos.Y) - page.Margins.Top;
                                resultAction = GetTableAction(pageX, pageY);
                            }
                            else
                            {
                                // SelectedObjects is copied into a list before the loop, which
                                // then works on that snapshot.
                                List<object> objects = new List<object>();

                                foreach (object obj in Designer.SelectedObjects)
                                {
                                    objects.Add(obj);
                                }

                                foreach (object obj in objects)
                                {
                                    var selectedItem = obj as StiComponent;
                                    if (selectedItem != null)
                                    {
                                        if (!(selectedItem is StiPage) || selectedItem is IStiForm)
                                        {
                                            RectangleD selectedRect = selectedItem.ComponentToPage(selectedItem.ClientRectangle);
                                            RectangleD displayRect = selectedItem.ComponentToPage(selectedItem.DisplayRectangle);
                                            StiComponentDesigner designer = StiComponentDesigner.GetComponentDesigner(Designer, selectedItem.GetType(), StiGuiMode.Wpf);

                                            if (designer != null)
                                            {
                                                StiAction selectedItemAction = designer.PointInRect(
                                                    Designer,
                                                    selectedItem,
                                                    (int)pagePos.X,
                                                    (int)pagePos.Y);

                                                if ((selectedItemAction != StiAction.None && selectedItemAction != StiAction.Move) ||
                                                    resultAction == StiAction.None)
                                                    resultAction = selectedItemAction;

                                            }
                                        }
                                    }
                                }
                            }

                            if (resultAction != StiAction.Move)
                            {
                                (pageView.View).Cursor = GetCursor(resultAction);
                                needSetCursor = true;
                            }
                        }
                        break;
                    }
            }

            if (!needSetCursor)
                (pageView.View).Cursor = System.Windows.Input.Cursors.Arrow;


        }

        public override void OnMouseUp(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Completes the action begun at mouse down. When the left button is up, or when called
            // from OnMouseDown during insertion, it applies the rubber band, move or resize,
            // records undo, docks and corrects the layout, normalizes the page and redraws. After
            // that, whichever button was involved, it raises the selection change if needed,
            // clears copy-on-drag, adds subreport pages, runs the placement steps for dropped
            // components, finishes component creation and sets the action back to None.
            oldRect = System.Drawing.Rectangle.Empty;
            base.OnMouseUp(sender, e);
            StiVisualUpdater.ResetComponentsTopMost();

            // If copy-on-drag is still armed, no copy happened: a component that was selected
            // before the Ctrl press is deselected, giving the usual Ctrl click toggle, while one
            // that was not selected stays selected from mouse down.
            if (selectedBeforeCopyCheck && copyCheck)
            {
                selectedComponent.IsSelected = !selectedBeforeCopyCheck;
            }

            if (e.LeftButton == System.Windows.Input.MouseButtonState.Released || isLeftButtonOfMouse)
            {
                var pageView = this.Designer.PageViewControl;
                var action = this.action;

                switch (action)
                {
                    #region Selection
                    case StiAction.ChangeSelection:
                        {
                            // When the rubber band is released, the old selection is dropped
                            // unless Ctrl is held. Without Shift the band-aware selection is used,
                            // and with Shift the plain SelectInRectangle.
                            this.Designer.LockAddSelectedToPropertyGrid = false;
                            this.Action = StiAction.None;

                            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0)
                                this.Designer.Report.ResetSelection();


                            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) == 0)
                                pageView.Page.SelectInRectangleCheckBands(this.SelectedRectangle);
                            else
                                pageView.Page.SelectInRectangle(this.SelectedRectangle);

                            // For a band started inside a container with Shift, the first selected
                            // container is deselected, leaving the components the band caught.
                            if (selectedInsideContainer)
                            {
                                StiContainer cont = ((StiContainer)Designer.Report.GetCurrentPage()).GetFirstSelectableCompanent() as StiContainer;
                                if (cont != null)
                                {
                                    (cont).IsSelected = false;
                                }
                            }

                            SelectedRectangle = RectangleD.Empty;
                            var pageComps = pageView.Page.GetSelectedComponents();
                            // If nothing ends up selected, the page is selected instead.
                            if (pageComps.Count == 0) pageView.Page.Select();
                            break;
                        }
                    #endregion

                    #region Move
                    case StiAction.Move:
                        {
                            var page = this.Designer.Report.GetCurrentPage();
                            RectangleD rect = page.OffsetRectangle;
                            this.Designer.LockAddSelectedToPropertyGrid = true;
                            this.Action = StiAction.None;

                            // An undo step named Move is saved only when the offset is non-zero,
                            // so a click without movement adds none. The page offset is cleared
                            // before ChangePosition, which receives the copy taken above.
                            if (page.OffsetRectangle.Left != 0 || page.OffsetRectangle.Top != 0)
                                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Move"), true);

                            page.OffsetRectangle = new RectangleD(0, 0, 0, 0);

                            // The offset is snapped with the same rule as during the drag, so the
                            // drop lands on the last drawn position.
                            rect = rect.AlignToGrid(
                                page.GridSize,
                                this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            pageView.Page.ChangePosition(rect);
                            CheckPrimitives();

                            // When several bands are inserted together, they are stacked from the
                            // first band's Top in steps of a tenth of its height, with the second
                            // band placed at the first band's own Top. For example, a first band
                            // at Top 2 with Height 1 puts the second at 2 and the third at 2.1.
                            // Correct(true) then runs on the page.
                            if (InsertComponents)
                            {
                                var collection = this.Designer.Report.GetCurrentPage().GetSelectedComponents();
                                if (collection != null && collection.Count > 1)
                                {
                                    bool allBands = collection.ToList().All(c => c is StiBand);
                                    if (allBands)
                                    {
                                        StiComponent firstBand = collection.ToList().FirstOrDefault();
                                        var pos = firstBand.Top;
                                        collection.ToList().Skip(1).ToList().ForEach(c =>
                                        {
                                            c.Top = pos;
                                            pos = pos + firstBand.Height / 10;
                                        });
                                    }
                                }
                                pageView.Page.Correct(true);
                            }

                            var curPage = this.Designer.Report.GetCurrentPage();
                            var selComps = curPage.GetSelectedComponentsWithChilds();
                            // Every selected component and its children are marked dockable after
                            // a move.
                            foreach (StiComponent comp in selComps)
                            {
                                comp.Dockable = true;
                            }

                            // The first selected component's parent is remembered before docking,
                            // and that parent's components are sorted by Left inside a band and by
                            // Top elsewhere.
                            var compForCheck = curPage.GetFirstSelectableCompanent();
                            StiContainer parentForCheck = null;
                            if (compForCheck != null)
                            {
                                parentForCheck = compForCheck.Parent;
                                if (compForCheck.Parent is StiBand)
                                    compForCheck.Parent.Components.SortBandsByLeftPosition();
                                else
                                    compForCheck.Parent.Components.SortBandsByTopPosition();
                            }


                            // After an insertion the page docks components into containers and,
                            // with grid alignment on, snaps each selected component's client
                            // rectangle to the designer's grid size.
                            if (this.InsertComponents)
                            {
                                pageView.Page.DockToContainer();
                                if (Designer.Info.AlignToGrid)
                                {
                                    foreach (StiComponent comp in selComps)
                                    {
                                        comp.ClientRectangle = comp.ClientRectangle.AlignToGrid(Designer.Info.GridSize, true);
                                    }
                                }
                            }

                            // A band always triggers Correct(true); other components are corrected
                            // only when the pointer moved after the press.
                            if (compForCheck is StiBand)
                                pageView.Page.Correct(true);
                            else if (this.isMouseMove)
                                pageView.Page.Correct();

                            // If a moved, not dropped, component ended up in a different band than
                            // before docking, the placement service is started for it.
                            if (!this.IsDragDropComponent && compForCheck != null &&
                                compForCheck.Parent is StiBand && parentForCheck != null && parentForCheck != compForCheck.Parent)
                            {
                                Designer.ActivatePlacementComponentService(compForCheck, null);
                            }

                            // The insertion ends with this release.
                            this.InsertComponents = false;
                            break;
                        }
                    #endregion

                    #region Resize
                    case StiAction.ResizeLeft:
                    case StiAction.ResizeRight:
                    case StiAction.ResizeTop:
                    case StiAction.ResizeBottom:
                    case StiAction.ResizeTopLeft:
                    case StiAction.ResizeBottomRight:
                    case StiAction.ResizeBottomLeft:
                    case StiAction.ResizeTopRight:
                        {
                            var page = this.Designer.Report.GetCurrentPage();
                            RectangleD rect = page.OffsetRectangle;
                            this.Designer.LockAddSelectedToPropertyGrid = true;
                            this.Action = StiAction.None;

                            // SkipUndoRedoOperation suppresses the Resize undo step once and is
                            // cleared either way.
                            if (!SkipUndoRedoOperation)
                                this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Resize"), true);
                            SkipUndoRedoOperation = false;

                            rect = rect.AlignToGrid(
                                page.GridSize,
                                this.Designer.Report.Info.AlignToGrid && !AltKeyMode);

                            page.OffsetRectangle = new RectangleD(0, 0, 0, 0);

                            pageView.Page.ChangePosition(rect);

                            // A created component with a zero width or height gets its default
                            // size from CheckSize and becomes dockable.
                            if (IsCreatingComponent)
                            {
                                CheckSize(CreatedComponent);
                                CreatedComponent.Dockable = true;
                            }

                            CheckPrimitives();

                            pageView.Page.Correct();
                            break;
                        }
                    #endregion

                }

                ((StiContainer)this.Designer.Report.GetCurrentPage()).Normalize();
                // After the left-release handling, selection drawing stops, the selected items are
                // redrawn and the property grid lock is lifted.
                if (this.Designer.PageView != null)
                    this.Designer.PageView.IsDrawSelection = false;

                this.Designer.RedrawSelectedItemsAndMovesRemaining(true);

                this.Designer.LockAddSelectedToPropertyGrid = false;
            }

            // Raised on every mouse up once requereUpdateSelectedObjects has been set, whether or
            // not the left button was released.
            if (this.requereUpdateSelectedObjects)
                this.Designer.InvokeSelectedObjectsChanged();

            this.copyCheck = false;

            // CheckSubreport returns at once unless a drop or a creation is in progress.
            CheckSubreport(this.CreatedComponent);

            // After a drop the page view gets focus. If the first selected component is a data
            // band with a data source, the placement wizard dialog opens and the designer
            // refreshes when it is accepted. Otherwise the placement service gets the first
            // selected component and the second one if there is one.
            if (this.IsDragDropComponent)
            {
                (this.Designer.PageViewControl.View).Focus();
                this.IsDragDropComponent = false;

                StiComponentsCollection selectedComps = ((StiContainer)Designer.Report.GetCurrentPage()).GetSelectedComponents();
                if (selectedComps.Count > 0)
                {
                    StiDataBand band = selectedComps[0] as StiDataBand;
                    if (band != null && band.DataSource != null)
                    {
                        StiCloudDataBandPlacementWizardWindow window = new StiCloudDataBandPlacementWizardWindow(Designer, band);
                        window.Owner = Designer.Parameters.GetRootWindow();
                        if (window.ShowDialog() == true)
                        {
                            Designer.Refresh();
                        }
                    }
                    else
                    {
                        Designer.ActivatePlacementComponentService(selectedComps[0], selectedComps.Count > 1 ? selectedComps[1] : null);
                    }
                }
            }

            if (IsCreatingComponent)
            {
                // Shift keeps the creation going: the create tool becomes current again, in shift
                // mode, with the same component to create.
                if (IsShiftMode)
                {
                    Designer.CreateTool.ComponentForCreating = CreatedComponent;
                    Designer.CurrentTool = Designer.CreateTool;
                    Designer.CreateTool.Action = StiCreateAction.CreateComponent;
                    Designer.CreateTool.Activate();
                    Designer.CreateTool.ShiftMode = true;
                }

                var drawPropertiesGrid = true;

                // The component's own designer opens after insertion when the report asks for it,
                // except for drops, report controls, components without a parent and components
                // whose exact type is StiShape. For a component of exactly StiChart type, the
                // property grid update below is skipped.
                if (Designer.Report.Info.RunDesignerAfterInsert && !DragDropAction &&
                        !(CreatedComponent is IStiReportControl) && CreatedComponent.Parent != null &&
                        CreatedComponent.GetType() != typeof(StiShape))
                {
                    if (CreatedComponent.GetType() == typeof(StiChart))
                        drawPropertiesGrid = false;

                    StiComponentDesigner designer = StiComponentDesigner.GetComponentDesigner(Designer, CreatedComponent.GetType(), StiGuiMode.Wpf);
                    designer.FirstRun = true;
                    designer.Design(CreatedComponent);

                    StiVisualUpdater.SimpleUpdate(Designer, CreatedComponent);
                }
                // The creation state is cleared in full whether or not a designer was shown.
                IsCreatingComponent = false;
                CreatedComponent = null;
                IsShiftMode = false;
                DragDropAction = false;

                if (drawPropertiesGrid)
                    Designer.AddSelectedToPropertyGrid();
            }

            // Every mouse up ends with no action, so the next move starts from hover handling.
            this.Action = StiAction.None;
        }

        public override void OnDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double click clears the action, so no move or resize continues from it.
            this.Action = StiAction.None;
        }

        private void CheckQuickButtons()
        {
            // Shows the quick buttons of the component under the pointer. Nothing happens while
            // the pointer stays over the same component, or over no component. Leaving a component
            // hides the panel, and so does a component that offers no buttons or may not be
            // changed. lastQuickComp is updated before those checks, so a component without
            // buttons is not asked again until the pointer leaves it.
            System.Windows.Point pagePos = GetCursorPosition();

            StiCloudPageViewControl pageView = Designer.PageViewControl;
            StiPage page = Designer.Report.GetCurrentPage();
            StiUnit unit = page.Unit;

            double pageX = unit.ConvertFromHInches(pagePos.X) - page.Margins.Left;
            double pageY = unit.ConvertFromHInches(pagePos.Y) - page.Margins.Top;

            // Find a component
            StiComponent comp = pageView.Page.GetComponentInControl(pageX, pageY, false, StiGuiMode.Wpf);
            if (comp == lastQuickComp) return;
            lastQuickComp = comp;

            // Hide current quick buttons
            if (lastQuickComp == null)
            {
                HideQuickButtons();
                return;
            }

            // Is there any buttons?
            var buttons = Designer.GetCloudQuickButtons(lastQuickComp);
            if (buttons == null || buttons.Length == 0 || !StiRestrictionsHelper.IsAllowChange(lastQuickComp))
            {
                HideQuickButtons();
                return;
            }

            ShowQuickButtons(lastQuickComp, buttons, Designer.Report.Info.Zoom);
        }


        /// <summary>
        /// Show quick buttons.
        /// </summary>
        private void ShowQuickButtons(StiComponent comp, StiCloudQuickButton[] buttons, double zoom)
        {
            var pageView = this.Designer.PageViewControl;
            // The component's screen rectangle, scaled by the zoom, is used to place the panel
            // near its top-right corner.
            RectangleD compRect = RectangleD.CreateFromRectangle(StiConvert.RectangleToScreen(this.Designer, comp.GetDisplayRectangle())).Multiply(zoom);

            double panelWidthPx = 0;

            // The panel is rebuilt for each component. Every button after the first gets a 2-pixel
            // left margin and adds 14 to the panel width estimate.
            pageView.panelQuickButtons.Children.Clear();

            bool isFirst = true;
            foreach (StiCloudQuickButton button in buttons)
            {
                RibbonCategoryQuickToggleButton but = button.GetButtons(comp);
                if (isFirst)
                {
                    but.Margin = new Thickness(0);
                    isFirst = false;
                }
                else
                {
                    panelWidthPx += 14;
                    but.Margin = new Thickness(2, 0, 0, 0);
                }

                pageView.panelQuickButtons.Children.Add(but);
            }

            double x,y;            
            // Bands place the panel left of their right edge by the estimated width plus 2 times
            // the zoom, and 14 times the zoom below the top. Other components place it 3 times the
            // zoom left of the right edge and 12 times the zoom below the top. For example, three
            // buttons give an estimate of 28, so on a band with its right edge at 500 and zoom 1,
            // x is 470.
            if(comp is StiBand)
            {
                x = compRect.Right - 2 * zoom - panelWidthPx;
                y = compRect.Y + 14 * zoom;
            }
            else
            {
                x = compRect.Right - 3 * zoom;
                y = compRect.Y + 12 * zoom;
            }            

            // The position is set through panelQuickButtonsTT, then the panel is shown and the
            // visible state recorded.
            pageView.panelQuickButtonsTT.X = x;
            pageView.panelQuickButtonsTT.Y = y;

            pageView.panelQuickButtons.Visibility = System.Windows.Visibility.Visible;
            isShowQuickButton = true;
        }


        private void HideQuickButtons()
        {
            // The panel is cleared and collapsed only if it is shown, so repeated calls while
            // components move cost nothing.
            if (!isShowQuickButton) return;

            var pageView = this.Designer.PageViewControl;
            pageView.panelQuickButtons.Children.Clear();

            pageView.panelQuickButtons.Visibility = System.Windows.Visibility.Collapsed;
            isShowQuickButton = false;
        }
        #endregion
    }
}
