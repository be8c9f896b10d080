/*
 * Turns mouse, touch and wheel input on the report viewer surface into viewer actions: zooming,
 * page turning, hover feedback, clicks, interactive sorting, drill-down and collapsing, checkbox
 * editing and bookmark navigation. Most handlers find their target the same way: they take the
 * pointer position in the view, walk the components of each visible page (often with the page
 * added at the end), and hit-test each one with GetComponentRectangle or GetComponentRect. Shared
 * fields link the handlers. View_MouseDown records the pressed page, the left-button state and the
 * last position; View_MouseUp then runs View_Click and applies the recorded page. View_MouseMove
 * and View_MouseLeave keep componentsMouseOver in step, so enter and leave events fire once per
 * hover. A click that changes interaction state re-renders the report and restores the current
 * page.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections;
using System.Globalization;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Viewer;
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.Viewer
{
    #region StiWpfViewerControl

    public partial class StiWpfViewerControl : UserControl, IStiViewerControl, IStiInfographicsViewerControl, IStiWpfViewerAccessor
    {
        #region Handlers

        /// <summary>
        /// Classifies a finished touch manipulation as a tap or a gesture. A tap must move no
        /// farther than tapMoveThreshold and scale by no more than tapScaleThreshold on either
        /// axis. A tap raises TapDetected and leaves the event unhandled so it keeps routing;
        /// anything larger is marked handled.
        /// </summary>
        private void Window_ManipulationCompleted(object sender, System.Windows.Input.ManipulationCompletedEventArgs e)
        {
            // Total translation length of the gesture in device-independent units, e.g. a move of
            // (3, 4) gives 5.
            double dist = e.TotalManipulation.Translation.Length;
            // Scale delta measures how far the larger axis strayed from 1. For example, scales of
            // 1.02 and 0.95 give max(0.02, 0.05) = 0.05.
            double scaleDelta = Math.Max(Math.Abs(e.TotalManipulation.Scale.X - 1), Math.Abs(e.TotalManipulation.Scale.Y - 1));

            if (dist <= this.tapMoveThreshold && scaleDelta <= this.tapScaleThreshold)
            {
                this.isTapOnly = true;
                this.TapDetected?.Invoke(this, EventArgs.Empty);
                // Left unhandled so that other handlers along the route can still react to the
                // tap.
                e.Handled = false;
            }
            else
            {
                this.isTapOnly = false;
                // A pan or pinch is consumed here and records isTapOnly = false for later checks.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each fixed-zoom menu item passes its percentage as text to InvokeSetZoom. The other
        /// three items pick the one-page, two-page and page-width fit modes.
        /// </summary>
        private void MenuItemZoom200_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeSetZoom("200");
        }

        private void MenuItemZoom150_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeSetZoom("150");
        }

        private void MenuItemZoom100_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeSetZoom("100");
        }

        private void MenuItemZoom75_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeSetZoom("75");
        }

        private void MenuItemZoom50_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeSetZoom("50");
        }

        private void MenuItemZoom25_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeSetZoom("25");
        }

        private void MenuItemZoomOnePage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeZoomOnePage();
        }

        private void MenuItemZoomTwoPages_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeZoomTwoPages();
        }

        private void MenuItemZoomPageWidth_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.InvokeZoomPageWidth();
        }

        #endregion

        /// <summary>
        /// Occurs when a mouse button has been released over the item.
        /// </summary>
        private void View_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // When hand (pan) mode was active, one last move is replayed with the release position
            // before the mode is turned off, so the final drag offset is applied.
            if (this.IsHandModeActivated)
            {
                this.OnMouseMove(e);
                this.IsHandModeActivated = false;
            }

            // The cursor goes back to the arrow on every release, whatever hand mode or hover
            // logic set earlier.
            this.view.Cursor = System.Windows.Input.Cursors.Arrow;

            // Click processing runs on release, not on press. It can re-render the report, so it
            // runs before the page chosen in View_MouseDown is applied.
            this.View_Click(sender, e);
            // selectedCurrentPrintPage holds the index of the page visual hit on the last mouse
            // down. A value of -1 means no page was selected, and the current page is then left
            // alone.
            if (selectedCurrentPrintPage != -1)
                this.CurrentPrintPage = selectedCurrentPrintPage;

            // A left release passes the pointer to every hit component, including the page itself,
            // so chart interaction can finish a click. This only happens while charts are not set
            // to interact on first look.
            if (e.ChangedButton == MouseButton.Left)
            {
                Point pos = e.GetPosition(this.view);
                List<StiPage> pages = this.GetVisiblePages();
                foreach (StiPage page in pages)
                {
                    // The page is appended to its own component list so that clicks on empty page
                    // area are also hit-tested.
                    var comps = page.GetComponents();
                    comps.Add(page);

                    foreach (StiComponent comp in comps)
                    {
                        RectangleD val = GetComponentRectangle(comp);
                        // Every component whose rectangle contains the point is processed, not
                        // just the topmost. Overlapping components all get the mouse-up.
                        if (val.Contains(pos.X, pos.Y) && !StiOptions.Viewer.InteractionChartOnFirstLook)
                        {
                            ProcessChartInteractionMouseUp(pos, comp, val);
                        }
                    }
                }
            }

            // Any chart drag in progress is ended on every release, even a non-left button or a
            // release outside all components.
            if (!StiOptions.Viewer.InteractionChartOnFirstLook)
            {
                ProcessChartInteractionDragStop();
            }
        }

        /// <summary>
        /// Occurs when the item has been mouse downed.
        /// </summary>
        private void View_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // pageNumber counts only StiPageVisual entries among the view's visuals, so other
            // visuals do not shift the index. If no page contains the point,
            // selectedCurrentPrintPage keeps its previous value.
            int pageNumber = 0;
            foreach (UIElement visual in this.view.Visuals)
            {
                if (visual is StiPageVisual pageVisual)
                {
                    Rect rect = pageVisual.RectVisual;
                    if (rect.Contains(e.GetPosition(this.view)))
                    {
                        this.selectedCurrentPrintPage = pageNumber;
                        break;
                    }
                    // The counter advances only after a miss, so on a hit it equals the zero-based
                    // index of that page visual.
                    pageNumber++;
                }
            }
            // Remembered so that View_MouseMove can skip its hover work while the pointer has not
            // moved from this spot.
            this.lastPosition = Mouse.GetPosition(this.view);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // View_Click reads this flag later to allow drill-down, sorting and hyperlinks
                // only for left-button clicks.
                this.isLatestLeftMouseButtonPressed = true;

                #region Work with Tool Editor
                // In tool editor mode, a left press acts only on the editor's components and then
                // returns. Signature, chart and double-click handling below are skipped in that
                // case.
                if (this.IsToolEditorActivated)
                {
                    foreach (StiComponent component in this.TextEditor.Components)
                    {
                        Rect rect = GetComponentRect(component);
                        if (rect.Contains(e.GetPosition(this.view)))
                        {
                            if (component is Components.StiCheckBox)
                            {
                                Components.StiCheckBox checkBox = component as Components.StiCheckBox;
                                string[] temp = null;
                                // The checkbox's Values string is split on the first separator
                                // found, checked in the order '/', ';', ','. For example, "Yes/No"
                                // gives temp[0] = "Yes" and temp[1] = "No".
                                if (checkBox.Values.IndexOf('/') != -1)
                                    temp = checkBox.Values.Split('/');
                                else if (checkBox.Values.IndexOf(';') != -1)
                                    temp = checkBox.Values.Split(';');
                                else if (checkBox.Values.IndexOf(',') != -1)
                                    temp = checkBox.Values.Split(',');

                                // With no separator there is nothing to toggle. The break leaves
                                // the component loop, and the handler then returns at the end of
                                // the editor block.
                                if (temp == null)
                                    break;

                                // Toggles between the two values, comparing case-insensitively and
                                // trimmed. With "Yes/No", a null or "no" value becomes "Yes" and
                                // anything else becomes "No", so an unrecognised value flips to
                                // the second value.
                                if ((checkBox.CheckedValue == null) ||
                                    (checkBox.CheckedValue.ToString().ToLower(CultureInfo.InvariantCulture).Trim() == temp[1].ToLower(CultureInfo.InvariantCulture).Trim()))
                                    checkBox.CheckedValue = temp[0];
                                else
                                    checkBox.CheckedValue = temp[1];

                                #region Rerender Page Content
                                // Only the page that owns the checkbox is redrawn, both in the
                                // main view and in the thumbnail strip, so the new state shows
                                // without a full re-render.
                                var pageIndex = this.CurrentReport.RenderedPages.IndexOf(component.Page);
                                RerenderPageContent(pageIndex);
                                RerenderThumbnailPageContent(pageIndex);
                                #endregion

                                break;
                            }
                            else
                            {
                                // Clicking a different editable component moves the editor. The
                                // old editor is destroyed and its component is set back to the
                                // plain Show highlight. Index then points at the new component,
                                // which is marked Selected before a fresh editor is created and
                                // the highlights are repositioned.
                                this.TextEditor.DestroyEditor();
                                this.TextEditor.Component.HighlightState = StiHighlightState.Show;
                                this.TextEditor.Index = this.TextEditor.Components.IndexOf(component);
                                component.HighlightState = StiHighlightState.Selected;
                                this.TextEditor.CreateEditor();
                                this.UpdateHighlightsPlacement();

                                break;
                            }
                        }
                    }

                    // Every left press in editor mode ends here, whether or not a component was
                    // hit.
                    return;
                }
                #endregion
            }
            else
            {
                this.isLatestLeftMouseButtonPressed = false;
            }

            // Clears the signature linked to the clear-signature menu item. Only a right press
            // over a signature sets it again below, so the menu never keeps a stale target.
            this.menuItemClearSignature.Tag = null;

            // A left press over a component starts chart interaction when enabled and gives every
            // hit component, including the page, to signature handling.
            if (e.ChangedButton == MouseButton.Left)
            {
                Point pos = e.GetPosition(this.view);
                List<StiPage> pages = this.GetVisiblePages();
                foreach (StiPage page in pages)
                {
                    var comps = page.GetComponents();
                    comps.Add(page);

                    foreach (StiComponent comp in comps)
                    {
                        RectangleD val = GetComponentRectangle(comp);
                        if (val.Contains(pos.X, pos.Y))
                        {
                            if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                            {
                                ProcessChartInteractionMouseDown(pos, comp, val);
                            }

                            ProcessSignatureMouseDown(comp);
                        }
                    }
                }
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                // A right press looks only at electronic signatures. The first one under the
                // pointer becomes the target of the clear-signature menu item.
                Point pos = e.GetPosition(this.view);
                List<StiPage> pages = this.GetVisiblePages();
                bool isContinue = false;
                foreach (StiPage page in pages)
                {
                    // GetComponents<StiElectronicSignature> fills the collection passed by ref, so
                    // a fresh collection is needed for each page.
                    var comps = new StiComponentsCollection();
                    page.GetComponents<StiElectronicSignature>(ref comps);

                    foreach (StiElectronicSignature comp in comps)
                    {
                        RectangleD val = GetComponentRectangle(comp);
                        if (val.Contains(pos.X, pos.Y))
                        {
                            this.menuItemClearSignature.Tag = comp;
                            isContinue = true;
                            break;
                        }
                    }

                    // isContinue stops the outer page loop once a signature has been found on any
                    // page.
                    if (isContinue)
                        break;
                }
            }

            // A second press within the double-click interval also runs the double-click handler,
            // after the single-press work above.
            if (e.ClickCount == 2)
            {
                this.View_DoubleClick(sender, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Occurs when an item has been moved over.
        /// </summary>
        private void View_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Chart drag tracking runs on every move, before the unchanged-position check below.
            if (!StiOptions.Viewer.InteractionChartOnFirstLook)
            {
                Point pos = e.GetPosition(this.view);
                ProcessChartInteractionDrag(pos);
            }

            var p = Mouse.GetPosition(this.view);

            // Hover work runs only with a report loaded and a pointer that has moved since
            // lastPosition. lastPosition is updated on mouse down and when a hyperlink is found
            // below.
            if (this.CurrentReport != null && this.lastPosition != p)
            {
                System.Windows.Input.Cursor c = Cursors.Arrow;
                // Work with Tool Editor
                if (this.IsToolEditorActivated)
                {
                    // In tool editor mode, only the cursor changes: a hand over a checkbox, an
                    // I-beam over other editable components, and an arrow elsewhere. The handler
                    // then returns without tooltips or hover events.
                    StiComponent comp = null;
                    Point posTE = e.GetPosition(this.view);
                    foreach (StiComponent component in this.TextEditor.Components)
                    {
                        Rect rect = GetComponentRect(component);
                        if (rect.Contains(posTE.X, posTE.Y))
                        {
                            comp = component;
                            break;
                        }
                    }
                    if (comp != null)
                        c = (comp is Components.StiCheckBox) ? c = Cursors.Hand : Cursors.IBeam;
                    else
                        c = Cursors.Arrow;

                    this.view.Cursor = c;
                    return;
                }

                // In interaction mode, a single pass over the visible components collects the
                // hyperlink, tooltip and interaction flags for everything under the pointer. It
                // also fires enter and leave events as components gain and lose the pointer.
                if (this.AllowInteractions)
                {
                    string hyp = string.Empty;
                    string toolTip = string.Empty;
                    bool needSorting = false;
                    bool needCollapsing = false;
                    bool needDrilldown = false;

                    Point pos = e.GetPosition(this.view);
                    List<StiPage> pages = this.GetVisiblePages();
                    bool isQuit = false;
                    foreach (StiPage page in pages)
                    {
                        // The page itself is not added here, so pages do not take part in enter or
                        // leave tracking.
                        StiComponentsCollection comps = page.GetComponents();

                        foreach (StiComponent comp in comps)
                        {
                            RectangleD val = GetComponentRectangle(comp);
                            if (val.Contains(pos.X, pos.Y))
                            {
                                isQuit = true;
                                // Later hits overwrite earlier ones, so when components overlap,
                                // the last one in collection order decides the hyperlink and
                                // tooltip.
                                if (comp.HyperlinkValue != null)
                                    hyp = ProcessHyperlink(comp.HyperlinkValue.ToString());
                                // A hyperlink embedded in markdown or HTML text at the exact point
                                // takes precedence over the component's own HyperlinkValue.
                                if (comp is StiMarkdown)
                                {
                                    var hyperlink = StiMarkdownGdiPainter.GetHyperlinkAt((StiMarkdown)comp, val, new System.Drawing.Point((int)pos.X, (int)pos.Y));
                                    if (hyperlink != null)
                                        hyp = hyperlink;
                                }
                                else if (comp is StiText)
                                {
                                    var hyperlink = StiTextHelper.CheckHyperlinkFromHtmlText(comp, val, new System.Drawing.Point((int)pos.X, (int)pos.Y));
                                    if (hyperlink != null)
                                        hyp = hyperlink;
                                }
                                if (comp.ToolTipValue != null)
                                    toolTip = comp.ToolTipValue.ToString();

                                // Interaction settings only decide the cursor here. Sorting needs
                                // a non-empty SortingColumn, and drill-down needs a target page or
                                // report.
                                var interactionComp = comp as IStiInteraction;
                                if ((interactionComp != null) && (interactionComp.Interaction != null))
                                {
                                    var interaction = interactionComp.Interaction;
                                    if (interaction.SortingEnabled && !string.IsNullOrEmpty(interaction.SortingColumn))
                                    {
                                        c = System.Windows.Input.Cursors.Hand;
                                        needSorting = true;
                                    }

                                    if (interaction.DrillDownEnabled)
                                    {
                                        if ((interaction.DrillDownPageGuid != null) || (interaction.DrillDownReport != null))
                                            needDrilldown = true;
                                    }

                                    // Collapsing can come from a band interaction or from a
                                    // cross-tab header interaction. Either one sets the same flag.
                                    var bandInteraction = interaction as StiBandInteraction;
                                    if ((bandInteraction != null) && bandInteraction.CollapsingEnabled)
                                    {
                                        needCollapsing = true;
                                    }

                                    var crossBandInteraction = interaction as StiCrossHeaderInteraction;
                                    if ((crossBandInteraction != null) && crossBandInteraction.CollapsingEnabled)
                                    {
                                        needCollapsing = true;
                                    }
                                }

                                // componentsMouseOver works as a set of hovered components. No
                                // entry for the component means the pointer has just entered it,
                                // so the enter events fire once and the component is recorded.
                                if (this.componentsMouseOver[comp] == null)
                                {
                                    this.componentsMouseOver.Add(comp, comp);

                                    comp.InvokeMouseEnter(comp, new EventArgs());
                                    this.InvokeMouseEnterComponent(comp, new EventArgs());

                                    // A tooltip or hyperlink supplied by chart interaction on
                                    // enter overrides the values collected from the component.
                                    if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                                    {
                                        var chartInteraction = ProcessChartInteractionMouseEnter(pos, comp, val);
                                        if (!string.IsNullOrEmpty(chartInteraction.ToolTipString))
                                            toolTip = chartInteraction.ToolTipString;
                                        if (!string.IsNullOrEmpty(chartInteraction.HyperlinkString))
                                            hyp = chartInteraction.HyperlinkString;
                                    }
                                }
                                else if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                                {
                                    // While the pointer stays over an already hovered component,
                                    // chart interaction still runs so it can move between chart
                                    // elements. Its tooltip and hyperlink override the component's
                                    // values.
                                    var chartInteraction = ProcessChartInteractionOldLeaveNewEnter(pos, comp, val);
                                    if (!string.IsNullOrEmpty(chartInteraction.ToolTipString))
                                        toolTip = chartInteraction.ToolTipString;
                                    if (!string.IsNullOrEmpty(chartInteraction.HyperlinkString))
                                        hyp = chartInteraction.HyperlinkString;
                                }
                            }
                            else if (this.componentsMouseOver[comp] != null)
                            {
                                // The pointer has left a hovered component. The entry is removed
                                // first, then the leave events fire on the component, on the
                                // viewer and on the chart.
                                this.componentsMouseOver.Remove(comp);

                                comp.InvokeMouseLeave(comp, new EventArgs());
                                this.InvokeMouseLeaveComponent(comp, new System.EventArgs());

                                if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                                {
                                    ProcessChartInteractionMouseLeave(comp);
                                }
                            }
                        }
                        // Runs after each page. It is reached only when a tooltip has already been
                        // collected and the pointer lies over this page. The page's own tooltip is
                        // shown only if isQuit is still false. A page hyperlink sets the cursor
                        // and ends the handler.
                        if (toolTip.Length > 0)
                        {
                            if (this.GetComponentRect(page).Contains(pos.X, pos.Y))
                            {
                                if ((page.ToolTipValue != null) && !isQuit)
                                {
                                    this.view.Cursor = c;
                                    this.ShowToolTip((((StiComponent)page).ToolTipValue).ToString());
                                    return;
                                }

                                if (page.HyperlinkValue != null)
                                {
                                    toolTip = page.HyperlinkValue.ToString();
                                    this.view.Cursor = c;
                                    return;
                                }
                            }
                        }
                    }

                    // A hyperlink always gives a hand cursor. Without one, the hand cursor also
                    // marks sortable, collapsible or drill-down components, and everything else
                    // gets the arrow.
                    if (hyp.Length > 0)
                    {
                        c = System.Windows.Input.Cursors.Hand;
                        this.lastPosition = p;
                    }
                    else if (needSorting || needCollapsing || needDrilldown)
                        c = System.Windows.Input.Cursors.Hand;
                    else
                        c = System.Windows.Input.Cursors.Arrow;

                    // A tooltip wins over a hyperlink preview. Setting hyp to null makes the
                    // hyperlink branch below remove any shown hyperlink.
                    if (!string.IsNullOrEmpty(toolTip))
                    {
                        this.ShowToolTip(toolTip);
                        hyp = null;
                    }
                    else
                    {
                        this.RemoveToolTip();
                    }

                    // The hyperlink preview appears only when
                    // StiOptions.Viewer.ShowHyperlinkToolTip allows it.
                    if (!string.IsNullOrEmpty(hyp) && StiOptions.Viewer.ShowHyperlinkToolTip)
                    {
                        // Everything from the "#GUID#" marker onward is cut off before display.
                        // For example, "Target#GUID#x" is shown as "Target".
                        if (hyp.Contains("#GUID#"))
                            hyp = hyp.Substring(0, hyp.IndexOf("#GUID#"));

                        this.ShowHyperlink(hyp);
                    }
                    else
                    {
                        this.RemoveHyperlink();
                    }

                    this.view.Cursor = c;
                }
            }
        }

        /// <summary>
        /// Occurs when the pointer leaves the item.
        /// </summary>
        private void View_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Once the pointer leaves the view, every component still recorded as hovered gets its
            // leave events, and the set is emptied. Re-entering the view then fires enter events
            // again.
            if (this.componentsMouseOver != null)
            {
                foreach (StiComponent comp in this.componentsMouseOver.Values)
                {
                    comp.InvokeMouseLeave(comp, new EventArgs());
                    this.InvokeMouseLeaveComponent(comp, new EventArgs());

                    if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                    {
                        ProcessChartInteractionMouseLeave(comp);
                    }
                }
                this.componentsMouseOver.Clear();
            }
        }

        private void View_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            #region Control Pressed
            // Only Ctrl on its own counts; Ctrl combined with Shift or Alt falls through to the
            // scroll branch.
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                if (this.ShowZoom || this.ShowHorScrollBar || this.ShowVertScrollBar)
                {
                    // Each wheel step scales the zoom by (1 + Delta/1000), rounded to two
                    // decimals. For example, zoom 1.0 with Delta 120 gives (1000 + 120) / 1000 =
                    // 1.12, and zoom 0.5 with Delta -120 gives (500 - 60) / 1000 = 0.44. The
                    // result is clamped to the range 0.1 to 10.
                    double v = this.Zoom * 1000;
                    v += e.Delta * this.Zoom;
                    v = Math.Round(v / 1000, 2);
                    if (v < 0.1)
                        v = 0.1;
                    if (v > 10d)
                        v = 10;

                    this.Zoom = v;
                }
            }
            else
            {
                // In single-page mode with more than one rendered page, the wheel turns pages: up
                // goes to the previous page and down to the next. The event is handled so the
                // scroll viewer does not scroll as well.
                if ((this.PageViewMode == StiPageViewMode.SinglePage) && (this.CurrentReport != null) && (this.CurrentReport.RenderedPages.Count > 1))
                {
                    if (e.Delta > 0)
                        this.InvokePagePrevious();
                    else
                        this.InvokePageNext();
                    e.Handled = true;
                    return;
                }
                // Otherwise the view scrolls by the wheel delta, but only while the vertical
                // scrollbar is shown.
                if (this.scrollViewer.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
                {
                    this.scrollViewer.ScrollToVerticalOffset(this.scrollViewer.VerticalOffset - e.Delta);
                }
            }
            #endregion
        }

        private void View_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            bool interactionApplied = false;
            // Called from View_MouseUp. The pointer is read again here rather than taken from the
            // event arguments.
            Point pos = Mouse.GetPosition(this.view);
            List<StiPage> pages = this.GetVisiblePages();
            foreach (StiPage page in pages)
            {
                var comps = page.GetComponents();
                // Every component under the pointer, plus the page itself, receives the click.
                // Overlapping components therefore all get click events.
                comps.Add(page);

                foreach (StiComponent comp in comps)
                {
                    RectangleD rect = GetComponentRectangle(comp);
                    if (rect.Contains(pos.X, pos.Y))
                    {
                        // Invoke embedded click event
                        comp.InvokeClick(comp, new EventArgs());

                        // Invoke viewer.CurrentReport click event
                        this.CurrentReport.InvokeClick(comp, new EventArgs());

                        // Invoke global click event
                        StiOptions.Engine.GlobalEvents.InvokeClick(comp, new EventArgs());

                        // The WPF button is mapped to its Windows Forms counterpart for the global
                        // mouse-click event. Any unmapped button stays None.
                        System.Windows.Forms.MouseButtons mb = System.Windows.Forms.MouseButtons.None;
                        switch (e.ChangedButton)
                        {
                            case System.Windows.Input.MouseButton.Left:
                                mb = System.Windows.Forms.MouseButtons.Left;
                                break;
                            case System.Windows.Input.MouseButton.Right:
                                mb = System.Windows.Forms.MouseButtons.Right;
                                break;
                            case System.Windows.Input.MouseButton.Middle:
                                mb = System.Windows.Forms.MouseButtons.Middle;
                                break;
                            case System.Windows.Input.MouseButton.XButton1:
                                mb = System.Windows.Forms.MouseButtons.XButton1;
                                break;
                            case System.Windows.Input.MouseButton.XButton2:
                                mb = System.Windows.Forms.MouseButtons.XButton2;
                                break;
                        }
                        // Only the button and click count are passed on. Position and wheel delta
                        // are sent as zero.
                        System.Windows.Forms.MouseEventArgs args = new System.Windows.Forms.MouseEventArgs(mb, e.ClickCount, 0, 0, 0);

                        StiOptions.Engine.GlobalEvents.InvokeMouseClick(comp, args);

                        this.InvokeClickComponent(comp, new RoutedEventArgs());

                        #region ProcessChartInteractionClick
                        // A chart click first gives its hyperlink to the hyperlink-processing
                        // event. The viewer opens it itself only when that event returns false.
                        if (!StiOptions.Viewer.InteractionChartOnFirstLook)
                        {
                            var chart = ProcessChartInteractionClick(pos, comp, rect);
                            if (!this.InvokeHyperlinkProcessing(this, chart.HyperlinkString))
                            {
                                if (!string.IsNullOrEmpty(chart.HyperlinkString))
                                    ProcessHyperlinkString(chart.HyperlinkString);
                            }

                            // A left click on a chart series with drill-down enabled drills down
                            // and ends click handling at once. No sorting, collapsing or re-render
                            // follows.
                            if (this.isLatestLeftMouseButtonPressed &&
                                (chart.InteractionData != null) &&
                                (chart.InteractionData.Series != null) &&
                                (chart.InteractionData.Series.Interaction != null) &&
                                chart.InteractionData.Series.Interaction.DrillDownEnabled)
                            {
                                ProcessDrillDown(comp, null, chart.InteractionData);
                                return;
                            }
                        }
                        #endregion

                        // Sorting, drill-down and hyperlinks react only to the left button, using
                        // the state recorded in View_MouseDown.
                        if (this.isLatestLeftMouseButtonPressed)
                        {
                            IStiInteraction interaction = comp as IStiInteraction;
                            // If a report tab already has this interaction as its Tag, that tab is
                            // selected instead of drilling down again. Setting interaction to null
                            // then skips the sorting and drill-down steps below.
                            if (interaction != null && (interaction.Interaction != null) && interaction.Interaction.DrillDownEnabled && !IsToolEditorActivated)
                            {
                                int index = 0;
                                foreach (StiTopTabItem tabItem in tabStripReports.Items)
                                {
                                    if (tabItem.Tag == interaction)
                                    {
                                        tabStripReports.SelectedIndex = index;
                                        interaction = null;
                                        break;
                                    }
                                    index++;
                                }
                            }

                            if (interaction != null && (interaction.Interaction != null))
                            {
                                // The compiled report is used when there is one, so interaction
                                // state is stored on the instance that renders.
                                var report = this.Report.CompiledReport != null
                                    ? this.Report.CompiledReport
                                    : this.Report;

                                bool isInteractionFromPaginatedComponents = false;
                                // If sorting came from paginated components, the sorting step has
                                // already handled it, so the handler returns without the re-render
                                // below. Otherwise a successful sort only leaves the component
                                // loop for this page; later pages are still checked.
                                interactionApplied = ProcessInteractionSorting(interaction, report, page, comp, ref isInteractionFromPaginatedComponents);
                                if (isInteractionFromPaginatedComponents)
                                    return;
                                if (interactionApplied)
                                    break;


                                // Drill-down comes after sorting, so a component that sorts
                                // successfully never drills down on the same click.
                                var itn = interaction.Interaction;
                                if (itn != null && itn.DrillDownEnabled)
                                {
                                    ProcessDrillDown(comp, itn, null);
                                    return;
                                }
                            }

                            // The component's hyperlink is opened only if it is non-empty and the
                            // hyperlink-processing event returns false. A markdown link under the
                            // pointer is then handled the same way.
                            if ((comp.HyperlinkValue != null) &&
                                (comp.HyperlinkValue.ToString().Length > 0) &&
                                !this.InvokeHyperlinkProcessing(this, comp.HyperlinkValue.ToString()))
                            {
                                ProcessHyperlinkString(comp.HyperlinkValue.ToString());
                            }
                            if (comp is StiMarkdown)
                            {
                                var hyperlink = StiMarkdownGdiPainter.GetHyperlinkAt((StiMarkdown)comp, rect, new System.Drawing.Point((int)pos.X, (int)pos.Y));
                                if (!string.IsNullOrEmpty(hyperlink) && !this.InvokeHyperlinkProcessing(this, hyperlink))
                                {
                                    this.ProcessHyperlinkString(hyperlink);
                                }
                            }
                        }
                    }
                }
            }

            // Collapsing is tried only when no sort was applied. This pass uses GetComponentRect,
            // unlike the first pass, and skips components without an Interaction.
            if (!interactionApplied)
            {
                foreach (StiPage page in pages)
                {
                    var comps = page.GetComponents();
                    comps.Add(page);

                    foreach (var comp in comps)
                    {
                        if (!GetComponentRect(comp).Contains(pos.X, pos.Y))
                            continue;

                        if (comp == null || comp.Interaction == null)
                            continue;

                        var report = this.Report.CompiledReport ?? this.Report;

                        #region CollapsingEnabled

                        var bandInteraction = comp.Interaction as StiBandInteraction;

                        if ((bandInteraction != null) && bandInteraction.CollapsingEnabled)
                        {
                            // Containers supply their CollapsingIndex. Any other component uses
                            // index 0.
                            int cidx = 0;
                            if (comp is StiContainer)
                                cidx = ((StiContainer)comp).CollapsingIndex;

                            if (report.InteractionCollapsingStates == null)
                                report.InteractionCollapsingStates = new Hashtable();

                            // Collapsing state is keyed by component name, prefixed with the
                            // container's CollapsingTreePath when it has one. This keeps copies of
                            // the same band at different tree positions apart.
                            var key = comp.Name;
                            var cont = comp as StiContainer;
                            if ((cont != null) && (cont.CollapsingTreePath != null))
                            {
                                key = cont.CollapsingTreePath + comp.Name;
                            }

                            // Each key maps to a table from collapsing index to a collapsed flag.
                            // The table is created on first use for that key.
                            var cc = report.InteractionCollapsingStates[key] as Hashtable;
                            if (cc == null)
                            {
                                cc = new Hashtable();
                                report.InteractionCollapsingStates[key] = (object)cc;
                            }

                            // Stores the inverse of the current collapsed state, so each click
                            // toggles the band. The new state takes effect in the re-render below.
                            cc[cidx] = !StiDataBandV2Builder.IsCollapsed(comp as StiContainer, false);

                            interactionApplied = true;
                        }

                        #endregion

                        #region CrossHeaderCollapsingEnabled

                        var crossBandInteraction = comp.Interaction as StiCrossHeaderInteraction;

                        // A cross-tab header toggles its own collapsed state straight through the
                        // cross-tab builder.
                        if ((crossBandInteraction != null) && crossBandInteraction.CollapsingEnabled)
                        {
                            var header = comp as StiCrossHeader;

                            // If the component is not a StiCrossHeader, header becomes null and is
                            // passed to the builder as is.
                            StiCrossTabV2Builder.SetCollapsed(header, !StiCrossTabV2Builder.IsCollapsed(header));
                            interactionApplied = true;
                        }

                        #endregion
                    }
                }
            }

            // Any applied sort or collapse re-renders the whole report, then restores the page
            // that was current before rendering.
            if (interactionApplied)
            {
                var cur = this.CurrentPrintPage;

                // View_Rendering is attached only for the length of this render, to show progress
                // in the page label. The finally block detaches it even if rendering fails.
                this.Report.Rendering += this.View_Rendering;
                try
                {
                    // BlockHandMove and lockScrollToPage are set before rendering.
                    // IsInteractionRendering marks this as an interaction re-render rather than a
                    // fresh run.
                    this.BlockHandMove = true;
                    this.lockScrollToPage = true;
                    this.CurrentReport.IsInteractionRendering = true;
                    // RenderWithWpf(false) re-renders on this call. RefreshInteractions runs only
                    // if rendering succeeds.
                    this.Report.RenderWithWpf(false);

                    this.RefreshInteractions();
                }
                finally
                {
                    // Page label, layout, thumbnails and hand movement are restored even when
                    // rendering throws.
                    this.CurrentReport.IsInteractionRendering = false;
                    this.Report.Rendering -= this.View_Rendering;

                    this.RefreshPageNofM();
                    this.UpdatePagesPlacement();
                    this.BuildThumbs();
                    this.BlockHandMove = false;
                }
                // The page index saved before rendering is put back, because the re-render
                // rebuilds the page set.
                this.CurrentPrintPage = cur;

                // Runs last, after CurrentPrintPage has been restored.
                this.AssignNewReport();
            }
        }

        /// <summary>
        /// Expects the sender to be the StiReport being rendered and shows its status string in the
        /// page label while rendering runs.
        /// </summary>
        private void View_Rendering(object sender, EventArgs e)
        {
            StiReport report = (StiReport)sender;

            // Five trailing spaces pad the status text in the label.
            this.LabelPageNofM = report.StatusString + new string(' ', 5);
        }

        /// <summary>
        /// Raises double-click on every component under the pointer, including the page. Each one
        /// is reported to the component, the report, the global events and the viewer's own event,
        /// in that order.
        /// </summary>
        private void View_DoubleClick(object sender, RoutedEventArgs e)
        {
            Point pos = Mouse.GetPosition(this.view);
            List<StiPage> pages = this.GetVisiblePages();
            foreach (StiPage page in pages)
            {
                var comps = page.GetComponents();
                comps.Add(page);

                foreach (StiComponent comp in comps)
                {
                    if (this.GetComponentRect(comp).Contains(pos.X, pos.Y))
                    {
                        comp.InvokeDoubleClick(comp, new EventArgs());
                        this.CurrentReport.InvokeDoubleClick(comp, new EventArgs());

                        StiOptions.Engine.GlobalEvents.InvokeDoubleClick(comp, new EventArgs());

                        this.InvokeDoubleClickComponent(comp, new RoutedEventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Expands every node of the bookmarks tree, starting from its root items.
        /// </summary>
        private void MenuItemExpandAllClick(object sender, System.Windows.RoutedEventArgs e)
        {
            StiTreeViewHelper.ExpandAll(this.treeViewBookmarks.Items);
        }

        /// <summary>
        /// Collapses every node of the bookmarks tree.
        /// </summary>
        private void MenuItemCollapseAllClick(object sender, System.Windows.RoutedEventArgs e)
        {
            StiTreeViewHelper.CollapseAll(this.treeViewBookmarks);
        }

        /// <summary>
        /// Navigates to the selected bookmark. The item's Tag may hold a StiBookmark or a bookmark
        /// name string; whichever does not match stays null.
        /// </summary>
        private void treeViewBookmarks_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.CurrentReport != null)
            {
                // A selection that is not a StiTreeViewItem removes the current bookmark instead.
                if (this.treeViewBookmarks.SelectedItem is StiTreeViewItem)
                {
                    StiTreeViewItem item = (StiTreeViewItem)this.treeViewBookmarks.SelectedItem;
                    StiBookmark bookmark = item.Tag as StiBookmark;
                    string bookmarkName = item.Tag as string;

                    // Items directly under the tree are not navigated.
                    if (item.Parent == this.treeViewBookmarks)
                        return;

                    // Invoke processing event
                    if (this.InvokeBookmarkProcessing(this.treeViewBookmarks.SelectedItem, bookmark, bookmarkName))
                        return;

                    // Reached only when the bookmark-processing event returns false.
                    ProcessBookmarkItem(item, bookmark);
                }
                else RemoveBookmark();                
            }
        }
    }
    #endregion
}
