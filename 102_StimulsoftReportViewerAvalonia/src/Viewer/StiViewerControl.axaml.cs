/*
 * Handles pointer input on the report viewer's page surface. Every handler finds its targets by
 * testing the pointer position against the rectangle that GetComponentRectangle returns for each
 * component of the visible pages. Pointer moves track which components are under the pointer,
 * raise enter and leave events, choose the cursor and show tooltip or hyperlink hints. A release
 * runs the click path: it raises click events, then applies chart interactions, sorting,
 * drill-down, hyperlinks and band or cross-header collapsing, and re-renders the report when
 * sorting or collapsing changed it. The drill-down helpers build and render a new report, and the
 * lookup helpers search rendered pages by GUID, bookmark or tag.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Viewer.Avalonia;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Info;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public partial class StiViewerControl : UserControl, IStiViewerControl, IStiAvaloniaInfographicsViewerControl
    {
        #region View_PointerMoved
        private void View_PointerMoved(object sender, PointerEventArgs e)
        {
            var pt = e.GetPosition(view);
            // Chart drag tracking runs before any other check, so an active chart drag follows the
            // pointer even when there is no report, the tool editor is active or interactions are
            // disabled.
            if (!StiOptions.Viewer.InteractionChartOnFirstLook) ProcessChartInteractionDrag(pt);

            #region Double Action
            // Nothing is recomputed while the pointer stays at lastPosition, which is set on a
            // press and whenever a hyperlink is found under the pointer.
            if (CurrentReport != null && this.lastPosition != pt)
            {
                // The arrow is the default, so the cursor falls back to the arrow while the tool
                // editor is active.
                Cursor cursor = new Cursor(StandardCursorType.Arrow);

                #region Animation
                if (!this.IsToolEditorActivated)
                {
                    // When interactions are disabled, the method returns before view.Cursor is
                    // assigned, so the current cursor stays as it is.
                    if (!AllowInteractions) return;
                    string hyperlinks = "";
                    string toolTips = "";

                    #region Component Actions
                    // These flags collect, over all components hit by the pointer, whether any of
                    // them can be sorted, collapsed or drilled into; the block below turns any of
                    // them into a hand cursor.
                    bool isApplySorting = false;
                    bool isApplyCollapse = false;
                    bool isApplyDrillDown = false;

                    global::Avalonia.Point evtPoint = e.GetPosition(view);
                    List<StiPageInfo> visiblePages = this.GetVisiblePages();
                    // Set once any component contains the pointer; it stops the page's own tooltip
                    // from replacing a component's tooltip further down.
                    bool processInteraction = false;
                    #region Pages
                    foreach (StiPageInfo pageInfo in visiblePages)
                    {
                        #region Components
                        // The page is treated as a container so its child components can be
                        // enumerated; when several components contain the pointer, a later one
                        // overwrites the hyperlink and tooltip text of an earlier one.
                        foreach (StiComponent comp in ((StiContainer)pageInfo.Page).GetComponents())
                        {
                            var rect = GetComponentRectangle(pageInfo, comp);
                            if (rect.Contains(evtPoint))
                            {
                                processInteraction = true;
                                #region Hyperlinks
                                // The raw hyperlink value passes through ProcessHyperlink first,
                                // so the text shown and the hand cursor depend on its result and
                                // not on the raw value.
                                if (comp.HyperlinkValue != null) hyperlinks = ProcessHyperlink(comp.HyperlinkValue.ToString());
                                #endregion

                                #region ToolTips
                                if (comp.ToolTipValue != null) toolTips = comp.ToolTipValue.ToString();
                                #endregion

                                #region Interactions
                                StiInteraction interaction = (comp as IStiInteraction)?.Interaction;
                                if (interaction != null)
                                {
                                    #region Sorting
                                    // Sorting counts as available only when a sorting column is
                                    // set; enabling sorting without a column gives no hand cursor.
                                    if (interaction.SortingEnabled && !string.IsNullOrEmpty(interaction.SortingColumn))
                                    {
                                        cursor = new Cursor(StandardCursorType.Hand);
                                        isApplySorting = true;
                                    }
                                    #endregion

                                    #region Drill-down
                                    if (interaction.DrillDownEnabled)
                                    {
                                        // Drill-down counts only when a target is set, either a
                                        // page GUID or a report path.
                                        if (interaction.DrillDownPageGuid != null || interaction.DrillDownReport != null) isApplyDrillDown = true;
                                    }
                                    #endregion

                                    #region Collapse
                                    // Bands and cross-tab headers carry different interaction
                                    // types, so each is checked separately for collapsing.
                                    StiBandInteraction bandInteraction = interaction as StiBandInteraction;
                                    if (bandInteraction != null && bandInteraction.CollapsingEnabled)
                                    {
                                        isApplyCollapse = true;
                                    }

                                    StiCrossHeaderInteraction crossHeaderInteraction = interaction as StiCrossHeaderInteraction;
                                    if (crossHeaderInteraction != null && crossHeaderInteraction.CollapsingEnabled)
                                    {
                                        isApplyCollapse = true;
                                    }
                                    #endregion
                                }
                                #endregion

                                #region MouseEnter / MouseLeave
                                // componentsMouseOver holds the components that were under the
                                // pointer on the previous move; a null lookup means the pointer
                                // has just entered this component, so the enter events fire once
                                // per entry and not on every move.
                                if (this.componentsMouseOver[comp] == null)
                                {
                                    this.componentsMouseOver.Add(comp, comp);

                                    comp.InvokeMouseEnter(comp, EventArgs.Empty);
                                    this.InvokeMouseEnterComponent(comp, EventArgs.Empty);

                                    // On entry, a chart's tooltip or hyperlink for the hovered
                                    // element replaces the component-level text whenever the chart
                                    // returns a non-empty string.
                                    if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                                    {
                                        var interactionResult = ProcessChartInteractionMouseEnter(evtPoint, comp, rect.ToRectangleD());

                                        if (!string.IsNullOrEmpty(interactionResult.ToolTipString)) toolTips = interactionResult.ToolTipString;
                                        if (!string.IsNullOrEmpty(interactionResult.HyperlinkString)) hyperlinks = interactionResult.HyperlinkString;
                                    }
                                }
                                else
                                {
                                    if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                                    {
                                        // While the pointer stays inside a component, the chart is
                                        // asked to move the hover from the old element to the new
                                        // one, which can change the tooltip and hyperlink text.
                                        var interactionResult = ProcessChartInteractionOldLeaveNewEnter(evtPoint, comp, rect.ToRectangleD());

                                        if (!string.IsNullOrEmpty(interactionResult.ToolTipString)) toolTips = interactionResult.ToolTipString;
                                        if (!string.IsNullOrEmpty(interactionResult.HyperlinkString)) hyperlinks = interactionResult.HyperlinkString;
                                    }
                                }
                            }
                            else
                            {
                                // A component the pointer has left is removed from the hover set
                                // and receives a single leave event, plus a chart hover reset.
                                if (this.componentsMouseOver[comp] != null)
                                {
                                    this.componentsMouseOver.Remove(comp);

                                    comp.InvokeMouseLeave(comp, EventArgs.Empty);
                                    this.InvokeMouseLeaveComponent(comp, EventArgs.Empty);

                                    if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                                    {
                                        this.ProcessChartInteractionMouseLeave(comp);
                                    }
                                }
                                #endregion
                            }
                        }
                        #endregion

                        #region Page Actions
                        // Once a tooltip is pending and the pointer is inside this page, the
                        // page's own tooltip or hyperlink may take over; both branches return
                        // early, so the cursor, tooltip and hyperlink logic below does not run.
                        if (!string.IsNullOrEmpty(toolTips) && pageInfo.Rect.Contains(evtPoint))
                        {
                            // The page tooltip is used only when no component on the visible pages
                            // contained the pointer.
                            if (pageInfo.Page.ToolTipValue != null && !processInteraction)
                            {
                                view.Cursor = cursor;
                                ShowToolTip(pageInfo.Page.ToolTipValue.ToString(), pt);
                                return;
                            }

                            if (pageInfo.Page.HyperlinkValue != null)
                            {
                                toolTips = pageInfo.Page.HyperlinkValue.ToString();
                                view.Cursor = cursor;
                                return;
                            }
                        }
                        #endregion
                    }
                    #endregion

                    #region Mouse Cursor
                    // Cursor priority: a hyperlink gives the hand and records the position, so
                    // further moves to the same point are skipped; otherwise any sortable,
                    // collapsible or drill-down target gives the hand; otherwise the arrow.
                    if (hyperlinks.Length > 0)
                    {
                        cursor = new Cursor(StandardCursorType.Hand);
                        lastPosition = pt;
                    }
                    else if (isApplySorting || isApplyCollapse || isApplyDrillDown)
                    {
                        cursor = new Cursor(StandardCursorType.Hand);
                    }
                    else
                    {
                        cursor = new Cursor(StandardCursorType.Arrow);
                    }
                    #endregion

                    #region Start ToolTip Timer
                    // A tooltip takes precedence over the hyperlink hint: clearing hyperlinks
                    // makes the check below fail, so the hyperlink hint is removed while a tooltip
                    // is shown.
                    if (!string.IsNullOrEmpty(toolTips))
                    {
                        ShowToolTip(toolTips, pt);
                        hyperlinks = null;
                    }
                    else
                    {
                        RemoveToolTip();
                    }
                    #endregion

                    #region Start Hyperlink Timer
                    if (!string.IsNullOrEmpty(hyperlinks) && StiOptions.Viewer.ShowHyperlinkToolTip)
                    {
                        // Only the text before the "#GUID#" marker is shown to the user; for
                        // "Details#GUID#abc" the hint reads "Details".
                        if (hyperlinks.Contains("#GUID#"))
                            hyperlinks = hyperlinks.Substring(0, hyperlinks.IndexOf("#GUID#"));

                        ShowHyperlink(hyperlinks, pt);
                    }
                    else
                    {
                        RemoveHyperlink();
                    }
                    #endregion
                    #endregion
                }
                #endregion

                // Reached only when a report is present and the pointer has moved, including when
                // the tool editor is active, in which case the arrow set at the start is applied.
                view.Cursor = cursor;
            }
            #endregion
        }
        #endregion

        #region View_PointerPressed
        /// <summary>
        /// Records the press position and routes the press to chart and signature handling for
        /// every component under the pointer; a second click in quick succession also runs the
        /// double-click path.
        /// </summary>
        private void View_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            var pt = e.GetPosition(view);
            // Storing the position here makes the next move to the same point a no-op in
            // View_PointerMoved.
            this.lastPosition = pt;

            List<StiPageInfo> visiblePages = this.GetVisiblePages();

            // View_Click reads this flag to decide whether drill-down, sorting and component
            // hyperlinks apply.
            this.isLatestLeftMouseButtonPressed = true;

            // While the tool editor is active, presses only update the position and the button
            // flag.
            if (this.IsToolEditorActivated) return;

            #region Pages
            foreach (StiPageInfo pageInfo in visiblePages)
            {
                #region Components
                StiComponentsCollection comps = pageInfo.Page.GetComponents();
                // The page is appended to the list of its components so the page itself is
                // hit-tested, and can receive the press, like any component on it.
                comps.Add(pageInfo.Page);

                foreach (StiComponent comp in comps)
                {
                    var rect = GetComponentRectangle(pageInfo, comp);
                    if (rect.Contains(pt))
                    {
                        if (!StiOptions.Viewer.InteractionChartOnFirstLook) ProcessChartInteractionMouseDown(pt, comp, rect.ToRectangleD());
                        this.ProcessSignatureMouseDown(comp);
                    }
                }
                #endregion
            }
            #endregion

            // ClickCount comes from the pointer event; a value of 2 runs the double-click events
            // after the press handling above.
            if (e.ClickCount == 2)
            {
                View_DoubleClick(pt, visiblePages);
            }
        }
        #endregion

        #region View_PointerReleased
        /// <summary>
        /// Clicks are processed on release, not on press; chart mouse-up and drag stop follow the
        /// click handling.
        /// </summary>
        private void View_PointerReleased(object sender, PointerReleasedEventArgs e)
        {
            // The lock skips exactly one release and clears itself, so a single release can be
            // suppressed without affecting later ones.
            if (this.lockPointerReleased)
            {
                this.lockPointerReleased = false;
                return;
            }

            var pt = e.GetPosition(view);

            List<StiPageInfo> visiblePages = this.GetVisiblePages();

            view.Cursor = new Cursor(StandardCursorType.Arrow);

            // Runs before the chart mouse-up handling, and may re-render the report or start a
            // drill-down.
            View_Click(pt, visiblePages, e);

            // The visible pages are fetched again because View_Click may have re-rendered the
            // report, so the rectangles from before the click may be stale.
            visiblePages = this.GetVisiblePages();

            foreach (StiPageInfo pageInfo in visiblePages)
            {
                #region Components
                StiComponentsCollection comps = pageInfo.Page.GetComponents();
                comps.Add(pageInfo.Page);

                foreach (StiComponent comp in comps)
                {
                    var rect = GetComponentRectangle(pageInfo, comp);
                    if (rect.Contains(pt) && !StiOptions.Viewer.InteractionChartOnFirstLook) ProcessChartInteractionMouseUp(pt, comp, rect.ToRectangleD());
                }
                #endregion
            }

            // Any chart drag in progress ends on release, whether or not the pointer is over a
            // chart.
            if (!StiOptions.Viewer.InteractionChartOnFirstLook) ProcessChartInteractionDragStop();
        }
        #endregion

        #region View_Click
        /// <summary>
        /// Raises click events for every component under the point, then handles chart and
        /// component interactions, hyperlinks and collapsing in a fixed order; sorting or
        /// collapsing re-renders the report at the end, while a drill-down returns at once.
        /// </summary>
        private void View_Click(global::Avalonia.Point pts, List<StiPageInfo> visiblePages, PointerReleasedEventArgs e)
        {
            // Set by sorting or collapsing; it skips the collapse pass when sorting already ran
            // and triggers the re-render at the end.
            bool interactionWasProcessed = false;

            #region Pages
            foreach (StiPageInfo pageInfo in visiblePages)
            {
                #region Components
                StiComponentsCollection comps = pageInfo.Page.GetComponents();
                comps.Add(pageInfo.Page);

                foreach (StiComponent comp in comps)
                {
                    var rect = GetComponentRectangle(pageInfo, comp);
                    if (rect.Contains(pts))
                    {
                        // Click events go to the component, the report, the global engine events
                        // and the viewer's own subscribers, in that order, before any interaction
                        // is handled.
                        comp.InvokeClick(comp, EventArgs.Empty);
                        this.CurrentReport.InvokeClick(comp, EventArgs.Empty);
                        StiOptions.Engine.GlobalEvents.InvokeClick(comp, EventArgs.Empty);
                        this.InvokeClickComponent(comp, new RoutedEventArgs());

                        if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                        {
                            var interactionResult = ProcessChartInteractionClick(pts, comp, rect.ToRectangleD());

                            // A hyperlink subscriber that returns true claims the link; only
                            // unclaimed, non-empty links are opened by the viewer.
                            if (!this.InvokeHyperlinkProcessing(this, interactionResult.HyperlinkString) &&
                                !string.IsNullOrEmpty(interactionResult.HyperlinkString))
                                this.ProcessHyperlinkString(interactionResult.HyperlinkString);

                            // A drill-down on a chart series takes precedence and ends the click
                            // handling, so no component interaction or hyperlink is processed
                            // afterwards.
                            if (this.isLatestLeftMouseButtonPressed &&
                                interactionResult.InteractionData != null &&
                                interactionResult.InteractionData.Series != null &&
                                interactionResult.InteractionData.Series.Interaction != null &&
                                interactionResult.InteractionData.Series.Interaction.DrillDownEnabled)
                            {
                                this.ProcessDrillDown(comp, null, interactionResult.InteractionData);
                                return;
                            }
                        }

                        if (this.isLatestLeftMouseButtonPressed)
                        {
                            IStiInteraction interactComp = comp as IStiInteraction;
                            if (interactComp != null && interactComp.Interaction != null &&
                                interactComp.Interaction.DrillDownEnabled && !this.IsToolEditorActivated)
                            {
                                // When a report tab is already tagged with this component, that
                                // tab is selected and interactComp is cleared, so no new
                                // drill-down or sorting starts; the component's hyperlink below
                                // still applies.
                                int index = 0;
                                foreach (var tab in tabStripReports.Items)
                                {
                                    if (((TabItem)tab).Tag == interactComp)
                                    {
                                        tabStripReports.SelectedIndex = index;
                                        interactComp = null;
                                        break;
                                    }
                                    index++;
                                }
                            }

                            if (interactComp != null && interactComp.Interaction != null)
                            {
                                // Interaction changes are applied to the compiled report when
                                // there is one, otherwise to the report itself.
                                StiReport newReport = this.Report.CompiledReport == null ? this.Report : this.Report.CompiledReport;
                                bool needReturn = false;
                                // Sorting can ask to stop the whole click at once through
                                // needReturn; when it succeeds, the loop over this page's
                                // components ends and the report is re-rendered below.
                                interactionWasProcessed = this.ProcessInteractionSorting(interactComp, newReport, pageInfo.Page, comp, ref needReturn, e);
                                if (needReturn) return;
                                if (interactionWasProcessed) break;

                                StiInteraction interaction = interactComp.Interaction;
                                // Drill-down returns right away, skipping hyperlinks and the
                                // re-render of the current report.
                                if (interaction != null && interaction.DrillDownEnabled)
                                {
                                    this.ProcessDrillDown(comp, interaction, null);
                                    return;
                                }
                            }

                            // A component hyperlink is opened only if it is non-empty and no
                            // subscriber claimed it.
                            if (comp.HyperlinkValue != null && comp.HyperlinkValue.ToString().Length > 0 &&
                                !this.InvokeHyperlinkProcessing(this, comp.HyperlinkValue.ToString()))
                                this.ProcessHyperlinkString(comp.HyperlinkValue.ToString());
                        }
                    }
                }
                #endregion
            }
            #endregion

            #region Processed collapse
            // Collapsing is considered only when no sorting took place during this click.
            if (interactionWasProcessed == false)
            {
                foreach (StiPageInfo pageInfo in visiblePages)
                {
                    #region Components
                    StiComponentsCollection comps = pageInfo.Page.GetComponents();
                    comps.Add(pageInfo.Page);

                    foreach (StiComponent comp in comps)
                    {
                        if (GetComponentRectangle(pageInfo, comp).Contains(pts))
                        {
                            IStiInteraction interactComp = comp as IStiInteraction;
                            if (interactComp != null && interactComp.Interaction != null)
                            {
                                StiReport newReport = this.Report.CompiledReport == null ? this.Report : this.Report.CompiledReport;

                                #region Band Collapsing
                                StiBandInteraction bandInteraction = interactComp.Interaction as StiBandInteraction;
                                if (bandInteraction != null && bandInteraction.CollapsingEnabled)
                                {
                                    int collapsingIndex = 0;
                                    // Only containers carry a collapsing index; any other
                                    // component uses index 0.
                                    if (comp is StiContainer) collapsingIndex = ((StiContainer)comp).CollapsingIndex;

                                    if (newReport.InteractionCollapsingStates == null) newReport.InteractionCollapsingStates = new Hashtable();

                                    string name = ((StiComponent)comp).Name;
                                    StiContainer container = comp as StiContainer;

                                    // Nested bands are keyed by their parents' tree path joined to
                                    // their own name; a band named "DataBand1" with path
                                    // "GroupHeader1" is stored under "GroupHeader1DataBand1", so
                                    // equal band names under different parents keep separate
                                    // states.
                                    if (container != null && container.CollapsingTreePath != null)  //for nested bands
                                        name = container.CollapsingTreePath + ((StiComponent)comp).Name; //join parents names

                                    // InteractionCollapsingStates maps a band key to a table keyed
                                    // by collapsing index, so each rendered instance of the same
                                    // band can be toggled on its own.
                                    Hashtable pageCollapsingStates = newReport.InteractionCollapsingStates[name] as Hashtable;
                                    if (pageCollapsingStates == null)
                                    {
                                        pageCollapsingStates = new Hashtable();
                                        newReport.InteractionCollapsingStates[name] = pageCollapsingStates;
                                    }

                                    // Stores the opposite of the current state; an expanded
                                    // instance with index 3 gets true at key 3, and the re-render
                                    // below collapses it.
                                    pageCollapsingStates[collapsingIndex] = !StiDataBandV2Builder.IsCollapsed(comp as StiContainer, false);

                                    interactionWasProcessed = true;
                                }
                                #endregion

                                #region CrossHeader Collapsing
                                StiCrossHeaderInteraction crossHeaderInteraction = interactComp.Interaction as StiCrossHeaderInteraction;
                                if (crossHeaderInteraction != null && crossHeaderInteraction.CollapsingEnabled)
                                {
                                    // A cross-tab header flips its collapsed state directly
                                    // through the cross-tab builder.
                                    StiCrossTabV2Builder.SetCollapsed(comp as StiCrossHeader, !StiCrossTabV2Builder.IsCollapsed(comp as StiCrossHeader));
                                    interactionWasProcessed = true;
                                }
                                #endregion
                            }
                        }
                    }
                    #endregion
                }
            }
            #endregion

            #region Refresh report, if needed
            if (interactionWasProcessed)
            {
                // During the re-render, the page label shows the engine's status text through
                // View_Click_Report_Rendering.
                this.Report.Rendering += new EventHandler(View_Click_Report_Rendering);

                try
                {
                    // The flag marks this render as an interaction render, and is cleared in the
                    // finally block even if rendering throws.
                    this.CurrentReport.IsInteractionRendering = true;

                    this.Report.RenderWithWpf(false);
                    this.RefreshInteractions();
                }
                finally
                {
                    // The cleanup also refreshes the page counter and thumbnails, so they match
                    // the new pages even after a failed render.
                    this.CurrentReport.IsInteractionRendering = false;
                    this.Report.Rendering -= new EventHandler(View_Click_Report_Rendering);
                    this.RefreshPageNofM();
                    this.BuildThumbs();
                }

                // Runs only after a successful render, since an exception from the render skips
                // it.
                AssignNewReport();
            }
            #endregion
        }
        #endregion

        #region View_Click_Report_Rendering
        private void View_Click_Report_Rendering(object sender, EventArgs e)
        {
            // The sender is cast to StiReport, so this handler may only be attached to report
            // Rendering events.
            StiReport report = (StiReport)sender;

            // Five trailing spaces are appended to the status text shown in the page label.
            this.buttonPageGoToLabel.Text = report.StatusString + new string(' ', 5);
        }
        #endregion

        #region View_DoubleClick
        /// <summary>
        /// Raises double-click events for every component under the point, the page included, in
        /// the same order as clicks: component, report, global events, viewer subscribers.
        /// </summary>
        private void View_DoubleClick(global::Avalonia.Point pts, List<StiPageInfo> visiblePages)
        {
            #region Pages
            foreach (StiPageInfo pageInfo in visiblePages)
            {
                #region Components
                StiComponentsCollection comps = pageInfo.Page.GetComponents();
                comps.Add(pageInfo.Page);

                foreach (StiComponent comp in comps)
                {
                    var rect = GetComponentRectangle(pageInfo, comp);
                    if (rect.Contains(pts))
                    {
                        comp.InvokeDoubleClick(comp, EventArgs.Empty);
                        this.CurrentReport.InvokeDoubleClick(comp, EventArgs.Empty);
                        StiOptions.Engine.GlobalEvents.InvokeDoubleClick(comp, EventArgs.Empty);
                        this.InvokeDoubleClickComponent(comp, EventArgs.Empty);
                    }
                }
                #endregion
            }
            #endregion
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gives the compiled form of mainReport when there is one, so drill-down page lookups
        /// search the pages actually used for rendering; null when no main report is set.
        /// </summary>
        private StiReport MainReport
        {
            get
            {
                if (this.mainReport != null)
                {
                    if (this.mainReport.CompiledReport == null) return this.mainReport;
                    return this.mainReport.CompiledReport;
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Pages are checked before their own components, and the first match in rendered-page
        /// order is returned; blank GUIDs never match.
        /// </summary>
        public StiComponent FindComponentByGuid(string value)
        {
            if (this.CurrentReport == null) return null;
            // A value holding "#GUID#" keeps only the text after the six-character marker;
            // "Details#GUID#abc" is searched as "abc".
            if (value != null && value.Contains("#GUID#")) value = value.Substring(value.IndexOf("#GUID#") + 6);
            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                if (!string.IsNullOrWhiteSpace(page.Guid) && page.Guid == value) return page;
                foreach (StiComponent comp in page.GetComponents())
                {
                    if (!string.IsNullOrWhiteSpace(comp.Guid) && comp.Guid == value) return comp;
                }
            }
            return null;
        }

        /// <summary>
        /// Compares the string form of each bookmark value; pages come before their components, the
        /// first match wins, and null bookmarks are skipped.
        /// </summary>
        public StiComponent FindComponentByBookmark(string value)
        {
            if (this.CurrentReport == null) return null;
            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                if (page.BookmarkValue != null && page.BookmarkValue.ToString() == value) return page;
                foreach (StiComponent comp in page.GetComponents())
                {
                    if (comp.BookmarkValue != null && comp.BookmarkValue.ToString() == value) return comp;
                }
            }
            return null;
        }

        /// <summary>
        /// Works like the bookmark search but compares the string form of tag values.
        /// </summary>
        public StiComponent FindComponentByTag(string value)
        {
            if (this.CurrentReport == null) return null;
            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                if (page.TagValue != null && page.TagValue.ToString() == value) return page;
                foreach (StiComponent comp in page.GetComponents())
                {
                    if (comp.TagValue != null && comp.TagValue.ToString() == value) return comp;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads, parameterizes and renders an external drill-down report into newReport. Returns
        /// true only when a GetDrillDownReport handler cancels; an empty path, a completed load or
        /// any exception all return false, and in the first and last cases newReport may be
        /// unchanged or partly set.
        /// </summary>
        private bool ProcessDrillDownReport(StiComponent comp, StiInteraction interaction, StiSeriesInteractionData seriesInteraction, ref StiReport newReport)
        {
            try
            {
                string report = null;

                if (interaction != null) report = interaction.DrillDownReport;

                // A chart series drill-down path replaces the component's path when both are set.
                if (seriesInteraction != null && seriesInteraction.Series != null && seriesInteraction.Series.Interaction != null)
                {
                    report = ((StiSeriesInteraction)seriesInteraction.Series.Interaction).DrillDownReport;
                }

                // Global handlers can inspect or replace the path before it is used; the value
                // after the event is what gets loaded.
                StiCheckDrillDownReportEventArgs e = new StiCheckDrillDownReportEventArgs(report);
                StiOptions.Engine.GlobalEvents.InvokeCheckDrillDownReport(this.CurrentReport, e);
                report = e.DrillDownReport;

                if (!string.IsNullOrEmpty(report))
                {
                    // The path picks the loader: a server hyperlink goes to the server resource, a
                    // path ending in ".dll" (any letter case) loads a compiled report from the
                    // assembly, and anything else is loaded as a report file and compiled.
                    if (StiHyperlinkProcessor.IsServerHyperlink(report))
                    {
                        newReport = StiStimulsoftServerResource.GetDrillDownReport(comp, StiHyperlinkProcessor.GetServerNameFromHyperlink(report));
                    }
                    else if (report.ToLowerInvariant().EndsWith(".dll", StringComparison.InvariantCulture))
                    {
                        newReport = StiReport.GetReportFromAssembly(report, false);
                    }
                    else
                    {
                        newReport = new StiReport();
                        newReport.Load(report);
                        newReport.Compile();
                    }

                    // Component handlers run before global handlers, and both see the loaded
                    // report through args.Report.
                    StiGetDrillDownReportEventArgs args = new StiGetDrillDownReportEventArgs();
                    args.Report = newReport;
                    comp.InvokeGetDrillDownReport(comp, args);
                    StiOptions.Engine.GlobalEvents.InvokeGetDrillDownReport(comp, args);

                    if (args.Cancel) return true;

                    // Parameters are filled only after the handlers have had a chance to cancel,
                    // and before rendering.
                    this.FillDrillDownParameters(comp, newReport, seriesInteraction);

                    // The status handler is attached only for this render so the page label shows
                    // progress; if the render throws, the detach below is skipped.
                    newReport.Rendering += new EventHandler(View_Click_Report_Rendering);
                    newReport.RenderWithWpf(false);
                    newReport.Rendering -= new EventHandler(View_Click_Report_Rendering);
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Builds newReport as a copy of the current report in which only the drill-down target
        /// page is enabled, fills its parameters and renders it; newReport is left unchanged when
        /// no target page is found.
        /// </summary>
        private void ProcessDrillDownPage(StiComponent comp, StiInteraction interaction, StiSeriesInteractionData seriesInteraction, ref StiReport newReport)
        {
            StiReport report = this.CurrentReport;
            StiPage newPage = null;

            if (interaction != null) newPage = interaction.DrillDownPage;

            // As with report paths, a chart series target replaces the component's target.
            if (seriesInteraction != null && seriesInteraction.Series != null && seriesInteraction.Series.Interaction != null)
            {
                newPage = ((StiSeriesInteraction)seriesInteraction.Series.Interaction).DrillDownPage;
            }

            // Without a direct page reference, the page is looked up by its GUID in the current
            // report's pages, then in the main report's.
            if (newPage == null)
            {
                foreach (StiPage page in report.Pages)
                {
                    if ((interaction != null && interaction.DrillDownPageGuid == page.Guid) ||
                        (seriesInteraction != null && ((StiSeriesInteraction)seriesInteraction.Series.Interaction).DrillDownPageGuid == page.Guid))
                    {
                        newPage = page;
                        break;
                    }
                }

                // A page missing from the current report is searched in the main report; when
                // found there, report points to the main report so the alias checks below compare
                // against it.
                if (newPage == null && this.MainReport != null)
                {
                    foreach (StiPage page in this.MainReport.Pages)
                    {
                        if ((interaction != null && interaction.DrillDownPageGuid == page.Guid) ||
                            (seriesInteraction != null && ((StiSeriesInteraction)seriesInteraction.Series.Interaction).DrillDownPageGuid == page.Guid))
                        {
                            newPage = page;
                            report = this.MainReport;
                            break;
                        }
                    }
                }
            }

            if (newPage != null)
            {
                // A compiled or compilable report is instantiated from its compiled type,
                // compiling first if needed; resources are copied because a fresh instance does
                // not carry them.
                if (this.Report.CompiledReport != null || this.Report.CheckNeedsCompiling())
                {
                    if (this.Report.CheckNeedsCompiling() && this.Report.CompiledReport == null)
                    {
                        this.Report.Compile();
                    }

                    newReport = StiActivator.CreateObject(this.Report.CompiledReport.GetType()) as StiReport;
                    StiReportResourcesLoader.LoadReportResourcesFromReport(this.Report, newReport);
                }
                else if (this.Report.IsCompiled || !this.Report.CheckNeedsCompiling())
                {
                    // In interpretation mode the report is cloned by saving it to a memory stream
                    // and loading it back; otherwise a new instance of the same type is created,
                    // given the resources and styled.
                    if (this.Report.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode)
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            this.Report.Save(ms);
                            ms.Seek(0, SeekOrigin.Begin);

                            newReport = new StiReport();
                            newReport.Load(ms);
                        }
                    }
                    else
                    {
                        newReport = StiActivator.CreateObject(this.Report.GetType()) as StiReport;
                        StiReportResourcesLoader.LoadReportResourcesFromReport(this.Report, newReport);
                        newReport.ApplyStyles();
                    }
                }

                // The copy works on the same registered data and business objects as the current
                // report, without copying them.
                newReport.RegData(this.Report.DataStore, false);
                newReport.RegBusinessObject(this.Report.BusinessObjectsStore, false);

                // Pages are matched by name: the target page is enabled and un-skipped, and every
                // other page is disabled, so the render produces only the drill-down page.
                foreach (StiPage page in newReport.Pages)
                {
                    if (page.Name == newPage.Name)
                    {
                        page.Enabled = true;
                        page.Skip = false;
                    }
                    else
                    {
                        page.Enabled = false;
                    }
                }

                // Direct page references to the target page are cleared in the copy, so a later
                // drill-down from the rendered result finds the page through the GUID lookup
                // above.
                foreach (StiComponent cmp in newReport.GetComponents())
                {
                    if (cmp.Interaction != null && cmp.Interaction.DrillDownEnabled &&
                        cmp.Interaction.DrillDownPageGuid == newPage.Guid)
                    {
                        cmp.Interaction.DrillDownPage = null;
                    }

                    // Chart series hold their own interactions, so their references to the target
                    // page are cleared too.
                    if (cmp is StiChart)
                    {
                        foreach (StiSeries series in (cmp as StiChart).Series)
                        {
                            if (series.Interaction != null && ((StiSeriesInteraction)series.Interaction).DrillDownEnabled &&
                                ((StiSeriesInteraction)series.Interaction).DrillDownPageGuid == newPage.Guid)
                            {
                                ((StiSeriesInteraction)series.Interaction).DrillDownPage = null;
                            }
                        }
                    }
                }

                // Parameters are filled after the page setup and before rendering, so the target
                // page renders with the values of the clicked component or series.
                this.FillDrillDownParameters(comp, newReport, seriesInteraction);

                newReport.Rendering += new EventHandler(View_Click_Report_Rendering);

                // The interaction flag is reset in the finally block, but if the render throws,
                // the status handler stays attached to newReport.
                try
                {
                    newReport.IsInteractionRendering = true;

                    newReport.RenderWithWpf(false);
                }
                finally
                {
                    newReport.IsInteractionRendering = false;
                }

                newReport.Rendering -= new EventHandler(View_Click_Report_Rendering);

                // An alias left equal to the source report's is replaced with the page alias, or
                // the page name when the alias is empty; page "Details" with no alias gives
                // "Details".
                if (report.ReportAlias == newReport.ReportAlias)
                    newReport.ReportAlias = string.IsNullOrEmpty(newPage.Alias) ? newPage.Name : newPage.Alias;

                // The description follows the new alias only when it was not changed from the
                // source report's.
                if (report.ReportDescription == newReport.ReportDescription)
                    newReport.ReportDescription = newReport.ReportAlias;
            }
        }

        /// <summary>
        /// Only the component's own GetDrillDownReport handlers are asked for the report, not the
        /// global events; no report or a cancel returns true and leaves newReport unchanged.
        /// </summary>
        private bool ProcessGetDrillDownReport(StiComponent comp, ref StiReport newReport, StiSeriesInteractionData seriesInteraction)
        {
            StiGetDrillDownReportEventArgs args = new StiGetDrillDownReportEventArgs();
            comp.InvokeGetDrillDownReport(comp, args);
            if (args.Cancel || args.Report == null) return true;
            newReport = args.Report;

            // A supplied report gets parameters from the clicked component or series and is
            // rendered with the status handler attached, then the method returns false.
            this.FillDrillDownParameters(comp, newReport, seriesInteraction);

            newReport.Rendering += new EventHandler(View_Click_Report_Rendering);
            newReport.RenderWithWpf(false);
            newReport.Rendering -= new EventHandler(View_Click_Report_Rendering);

            return false;
        }
    }
}
