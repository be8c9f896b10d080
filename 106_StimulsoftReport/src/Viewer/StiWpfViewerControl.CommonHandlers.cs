/*
 * Handles the WPF report viewer's pointer, wheel, keyboard, search, thumbnail, report tab, drag
 * and drop and popup events, and keeps the zoom properties in sync. Mouse moves either drag-scroll
 * the view in hand mode or hit-test rendered components to raise enter and leave events and to
 * pick the cursor, tooltip and hyperlink. Search workers and progress updates are sent to the UI
 * dispatcher before they touch controls. Switching report tabs saves and restores each report's
 * zoom and scroll offsets, keyed by report. Zoom is held as a scale factor, a percentage and a
 * label, with lock flags stopping the three from updating each other in a loop.
 */
#region Using directives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Render;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Xbap;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report.Viewer
{

    #region StiWpfViewerControl
	public partial class StiWpfViewerControl : UserControl, IStiViewerControl, IStiThemeCustom, IStiParentPopup
    {
        #region Methods
        #region Common
        /// <summary>
        /// Compares the screen cursor position with lastPosition to drive two things: switching on
        /// hand mode while the left button is held, and per-move hover handling. Within this method
        /// lastPosition is updated only in hand mode and when a hyperlink is under the pointer.
        /// </summary>
        private void view_MouseMove(object sender, MouseEventArgs e)
        {
            // This position is in screen coordinates from Windows Forms, so drag distances do not
            // change as the view scrolls. Hit testing below uses view-relative coordinates from
            // the event instead.
            Point pos = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);

            // Hand mode starts only after the pointer moves more than 10 units from lastPosition.
            // For example, offsets of 6 and 8 give sqrt(36+64)=10, which is not greater, so
            // nothing changes. Offsets of 7 and 8 give about 10.63, which activates it.
            if (isLeftMouseButtonPressed && !IsHandModeActivated)
            {
                var diffX = Math.Abs(lastPosition.X - pos.X);
                var diffY = Math.Abs(lastPosition.Y - pos.Y);

                var diff = Math.Sqrt(diffX * diffX + diffY * diffY);

                if (diff > 10 && !blockHandMove)
                {
                    // Hand mode turns on only when at least one scrollbar is visible, because
                    // otherwise there is nothing to drag-scroll.
                    if (HorScrollBarVisibility == ScrollBarVisibility.Visible ||
                        VertScrollBarVisibility == ScrollBarVisibility.Visible)
                    {
                        IsHandModeActivated = true;

                        this.selectedCurrentPrintPage = -1;
                    }
                }
            }
            // The hover logic runs only when a report is loaded and the screen position differs
            // from lastPosition.
            if (CurrentReport != null && lastPosition != pos)
            {
                var cursor = Cursors.Arrow;

                // In tool editor mode, the cursor reflects the first component in
                // textEditor.AllComponents whose rectangle holds the point. It shows a hand for a
                // checkbox, an I-beam for any other component and an arrow when no component is
                // hit.
                if (IsToolEditorActivated)
                {
                    StiComponent comp = null;
                    Point cursorPos = e.GetPosition(this.view);
                    foreach (StiComponent c in this.textEditor.AllComponents)
                    {
                        var rectComp = GetComponentRect(c);
                        if (rectComp.Contains(cursorPos.X, cursorPos.Y))
                        {
                            comp = c;
                            break;
                        }
                    }
                    if (comp != null)
                    {
                        StiCheckBox check = comp as StiCheckBox;
                        if (check != null)
                        {
                            cursor = Cursors.Hand;
                        }
                        else
                        {
                            cursor = Cursors.IBeam;
                        }
                    }
                    else
                    {
                        cursor = Cursors.Arrow;
                    }
                    this.view.Cursor = cursor;
                }
                else
                {
                    // Drag-scrolls by the pointer's movement since the last event. For example, if
                    // lastPosition.X is 500 and pos.X is 480, dx is 20, so the horizontal offset
                    // grows by 20. Each axis scrolls only when its scrollbar is visible.
                    if (IsHandModeActivated)
                    {
                        cursor = cursorHandMove;

                        var dx = lastPosition.X - pos.X;
                        var dy = lastPosition.Y - pos.Y;

                        if (scrollViewer.HorizontalScrollBarVisibility == ScrollBarVisibility.Visible)
                            scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + dx);

                        if (scrollViewer.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
                            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + dy);

                        // Moving lastPosition forward keeps each scroll step incremental. Without
                        // it, every move would re-apply the whole distance from the drag start.
                        lastPosition = pos;
                    }
                    else
                    {
                        // Walks every component on every visible page. A later component
                        // containing the point overwrites the hyperlink and tooltip of an earlier
                        // one, so the last match in page and component order wins. An empty string
                        // means no value was found.
                        string hyperlink = "";
                        string thisToolTipValue = "";
                        bool insideComponentWithSortingInteraction = false;
                        bool insideComponentWithCollapsingInteraction = false;
                        bool insideComponentWithDrillDownInteraction = false;
                        Point cursorPos = e.GetPosition(this.view);
                        var pages = GetVisiblePages();
                        var insideVisibleComponent = false;
                        foreach (StiPage page in pages)
                        {
                            var components = page.GetComponents();

                            foreach (StiComponent comp in components)
                            {
                                var rectComp = GetComponentRect(comp);

                                if (rectComp.Contains(cursorPos.X, cursorPos.Y))
                                {
                                    insideVisibleComponent = true;

                                    if (comp.HyperlinkValue != null)
                                        hyperlink = comp.HyperlinkValue.ToString();

                                    if (comp.ToolTipValue != null)
                                        thisToolTipValue = comp.ToolTipValue.ToString();

                                    // A component counts as interactive in three cases. Sorting
                                    // needs SortingEnabled and a non-empty SortingColumn.
                                    // Drill-down needs DrillDownEnabled plus either a page guid or
                                    // a report. Collapsing needs a band interaction with
                                    // CollapsingEnabled. Any one of these gives the hand cursor
                                    // further down.
                                    IStiInteraction ci = comp;
                                    if (ci != null &&
                                        ci.Interaction != null)
                                    {
                                        StiInteraction interaction = ci.Interaction;

                                        if (interaction.SortingEnabled &&
                                            interaction.SortingColumn != null &&
                                            interaction.SortingColumn.Length > 0)
                                        {
                                            cursor = Cursors.Hand;
                                            insideComponentWithSortingInteraction = true;
                                        }

                                        if (interaction.DrillDownEnabled)
                                        {
                                            if (interaction.DrillDownPageGuid != null || interaction.DrillDownReport != null)
                                                insideComponentWithDrillDownInteraction = true;
                                        }

                                        StiBandInteraction bandInteraction = interaction as StiBandInteraction;
                                        if (bandInteraction != null && bandInteraction.CollapsingEnabled)
                                        {
                                            insideComponentWithCollapsingInteraction = true;
                                        }
                                    }

                                    // componentsMouseOver records the components the pointer is
                                    // inside. MouseEnter fires only the first time a component is
                                    // entered. MouseLeave fires only for a recorded component the
                                    // pointer has now left, so repeated moves inside one component
                                    // raise no further events.
                                    if (componentsMouseOver[comp] == null)
                                    {
                                        componentsMouseOver.Add(comp, comp);

                                        comp.InvokeMouseEnter(comp, EventArgs.Empty);
                                    }
                                }
                                else
                                {
                                    if (componentsMouseOver[comp] != null)
                                    {
                                        componentsMouseOver.Remove(comp);

                                        comp.InvokeMouseLeave(comp, EventArgs.Empty);
                                    }
                                }
                            }

                            // Falls back to the page's own tooltip or hyperlink only when no
                            // component tooltip has been found yet. insideVisibleComponent builds
                            // up across pages, so the page tooltip is used only when no component
                            // was hit. Both branches set the cursor and return at once, which
                            // skips later pages and the tooltip and hyperlink updates below.
                            if (thisToolTipValue.Length == 0)
                            {
                                var rectPage = GetComponentRect(page);
                                if (rectPage.Contains(cursorPos.X, cursorPos.Y))
                                {
                                    if (page.ToolTipValue != null && !insideVisibleComponent)
                                    {
                                        this.view.Cursor = cursor;

                                        ShowToolTip(page.ToolTipValue.ToString());
                                        return;
                                    }
                                    else if (page.HyperlinkValue != null)
                                    {
                                        hyperlink = page.HyperlinkValue.ToString();
                                        this.view.Cursor = cursor;
                                        return;
                                    }
                                }
                            }
                        }

                        // A hyperlink forces the hand cursor. Otherwise the cursor is a hand over
                        // any sorting, collapsing or drill-down component and an arrow elsewhere,
                        // which replaces the value set during the loop.
                        if (hyperlink.Length > 0)
                        {
                            cursor = Cursors.Hand;
                            lastPosition = pos;

                        }
                        else
                        {
                            if (insideComponentWithSortingInteraction || insideComponentWithCollapsingInteraction || insideComponentWithDrillDownInteraction)
                                cursor = Cursors.Hand;
                            else
                                cursor = Cursors.Arrow;
                        }

                        // A tooltip takes priority over a hyperlink. Clearing hyperlink here makes
                        // the next block call RemoveHyperlink, so at most one of the two is shown.
                        if (thisToolTipValue != null && thisToolTipValue.Length > 0)
                        {
                            ShowToolTip(thisToolTipValue);
                            hyperlink = null;
                        }
                        else
                        {
                            RemoveToolTip();
                        }

                        if (hyperlink != null && hyperlink.Length > 0)
                        {
                            ShowHyperlink(hyperlink);
                        }
                        else
                        {
                            RemoveHyperlink();
                        }
                    }
                }

                this.view.Cursor = cursor;
            }
        }

        /// <summary>
        /// Raises MouseLeave for every component still recorded as hovered, then empties the
        /// record, so re-entering the view raises MouseEnter again.
        /// </summary>
        private void view_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.componentsMouseOver != null)
            {
                foreach (StiComponent c in this.componentsMouseOver.Values)
                {
                    c.InvokeMouseLeave(c, EventArgs.Empty);
                }
            }
            this.componentsMouseOver.Clear();
        }

        /// <summary>
        /// Handles the wheel in priority order: exactly Ctrl held means zoom, single-page mode with
        /// several pages means page flipping, and anything else means vertical scrolling.
        /// </summary>
        private void view_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                // Multiplies the zoom by (1 + Delta/1000), rounds to two decimals and clamps it to
                // 0.1..10. For example, Zoom 1.0 with Delta 120 gives 1120/1000 = 1.12. Zoom 2.0
                // with Delta -120 gives (2000-240)/1000 = 1.76.
                var zoom = Zoom * 1000;

                zoom += e.Delta * Zoom;
                zoom = Math.Round(zoom / 1000, 2);

                if (zoom < 0.1)
                    zoom = 0.1;

                if (zoom > 10)
                    zoom = 10;

                Zoom = zoom;
                return;
            }
            // The timer throttles page flips to one per 0.15 seconds. While it is running, wheel
            // events fall through to the return and neither flip pages nor scroll. A positive
            // delta goes to the previous page and a negative one to the next page.
            if (PageViewMode == StiPageViewMode.SinglePage && CurrentReport != null && CurrentReport.RenderedPages.Count > 1)
            {
                if (mouseWheelPageRotationTimer == null || !mouseWheelPageRotationTimer.IsEnabled)
                {
                    if (mouseWheelPageRotationTimer == null)
                    {
                        mouseWheelPageRotationTimer = new DispatcherTimer();
                    }
                    mouseWheelPageRotationTimer.Interval = TimeSpan.FromSeconds(0.15);
                    mouseWheelPageRotationTimer.Start();

                    // Stopping the timer on its first tick clears IsEnabled, which lets the next
                    // wheel event flip a page again.
                    this.mouseWheelPageRotationTimer.Tick += (param0, param1) =>
                    {
                        this.mouseWheelPageRotationTimer.Stop();
                    };

                    if (e.Delta > 0)
                    {
                        InvokePagePrevious();
                    }
                    else
                    {
                        InvokePageNext();
                    }
                    e.Handled = true;
                }

                return;
            }

            // A positive wheel delta lowers the vertical offset, which moves the view toward the
            // top.
            if (scrollViewer.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
        }

        /// <summary>
        /// Shows rendering progress by copying the report's StatusString into LabelPageNofM with
        /// five trailing spaces. The sender is expected to be a StiReport.
        /// </summary>
        private void view_Click_Report_Rendering(object sender, EventArgs e)
        {
            StiReport rpt = sender as StiReport;
            this.LabelPageNofM = rpt.StatusString + new string(' ', 5);
        }

        /// <summary>
        /// Converts the screen cursor position into view coordinates and tests each visible page,
        /// adding the page itself to its component list so a click on bare page area is also
        /// caught. Every containing component is notified, not just the topmost. Each one is passed
        /// to its own handler, the report, the global engine events and this viewer's
        /// DoubleClickComponent event.
        /// </summary>
        private void view_DoubleClick(object sender, RoutedEventArgs e)
        {
            Point point = this.view.PointFromScreen(new Point(
                System.Windows.Forms.Cursor.Position.X,
                System.Windows.Forms.Cursor.Position.Y));

            List<StiPage> pages = GetVisiblePages();

            foreach (StiPage page in pages)
            {
                var components = page.GetComponents();

                components.Add(page);

                foreach (StiComponent comp in components)
                {
                    var compRect = GetComponentRect(comp);

                    if (compRect.Contains(point.X, point.Y))
                    {
                        comp.InvokeDoubleClick(comp, EventArgs.Empty);
                        this.CurrentReport.InvokeDoubleClick(comp, EventArgs.Empty);
                        StiOptions.Engine.GlobalEvents.InvokeDoubleClick(comp, EventArgs.Empty);
                        this.InvokeDoubleClickComponent(comp, new RoutedEventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Runs as a background worker job. Because reading textBoxFind.Text needs the UI thread,
        /// the search is sent through Dispatcher.Invoke when the call comes from another thread, so
        /// StartFind runs on the UI thread either way. Empty text is replaced by a new GUID string,
        /// so an empty search looks for a value unlikely to be found instead of an empty string.
        /// </summary>
        private void findWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.textBoxFind.Dispatcher.CheckAccess())
            {
                string text = this.textBoxFind.Text;
                if (text.Length == 0)
                    text = System.Guid.NewGuid().ToString();

                findHelper.StartFind(text, this.Report, this.isFindMatchCase, this.isFindMatchWholeWord);
            }
            else
            {
                this.textBoxFind.Dispatcher.Invoke(
                    DispatcherPriority.Normal,
                      new RoutedEventHandler((sender2, args) =>
                          {
                              string text = this.textBoxFind.Text;
                              if (text.Length == 0)
                                  text = System.Guid.NewGuid().ToString();

                              findHelper.StartFind(text, this.Report, this.isFindMatchCase, this.isFindMatchWholeWord);
                          }),
                      this,
                      new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Same flow as findWorker_DoWork, except that it searches backwards through
        /// StartFindPrevious.
        /// </summary>
        private void findWorkerPrevious_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.textBoxFind.Dispatcher.CheckAccess())
            {
                string text = this.textBoxFind.Text;
                if (text.Length == 0)
                    text = System.Guid.NewGuid().ToString();

                findHelper.StartFindPrevious(text, this.Report, this.isFindMatchCase, this.isFindMatchWholeWord);
            }
            else
            {
                this.textBoxFind.Dispatcher.Invoke(
                    DispatcherPriority.Normal,
                      new RoutedEventHandler((sender2, args) =>
                          {
                              string text = this.textBoxFind.Text;
                              if (text.Length == 0)
                                  text = System.Guid.NewGuid().ToString();

                              findHelper.StartFindPrevious(text, this.Report, this.isFindMatchCase, this.isFindMatchWholeWord);
                          }),
                      this,
                      new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Progress reports may arrive off the UI thread, so the progress bar update is sent to the
        /// find toolbar's dispatcher when needed. InvalidateVisual asks for a redraw after Maximum
        /// and Value change.
        /// </summary>
        private void OnFindProgressChanged(object sender, StiProgressChangedEventArgs e)
        {
            if (this.FindToolBar.Dispatcher.CheckAccess())
            {
                this.progressBarFind.Maximum = e.Maximum;
                this.progressBarFind.Value = e.Value;
                this.progressBarFind.InvalidateVisual();
            }
            else
            {
                this.FindToolBar.Dispatcher.Invoke(
                    DispatcherPriority.Normal,
                      new RoutedEventHandler((sender2, args) =>
                      {
                          this.progressBarFind.Maximum = e.Maximum;
                          this.progressBarFind.Value = e.Value;
                          this.progressBarFind.InvalidateVisual();
                      }),
                      this,
                      new RoutedEventArgs());
            }
        }

        /// <summary>
        /// The three key checks are separate: Enter runs the search, and Ctrl+F or Escape closes
        /// the find bar. Only Escape marks the event handled.
        /// </summary>
        private void textBoxFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.InvokeFind();
            }

            if (e.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control)
            {
                this.CloseFind();
            }

            if (e.Key == Key.Escape)
            {
                this.CloseFind();
                e.Handled = true;
            }
        }


        private void scrollViewerThumbnails_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            CheckThumbnailPagesContent();
        }

        /// <summary>
        /// Only width changes rebuild the thumbnails, and height-only resizes are ignored.
        /// </summary>
        private void scrollViewerThumbnails_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
                this.BuildThumbs();
        }

        /// <summary>
        /// The position of a thumbnail in canvasThumbnails.Visuals is used as the page index, and
        /// the first rectangle holding the point wins. For example, a click on the third visual
        /// sets CurrentPrintPage to 2 and scrolls that thumbnail into view.
        /// </summary>
        private void canvasThumbnails_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Point cursorPos = this.canvasThumbnails.PointFromScreen(new Point(
                System.Windows.Forms.Cursor.Position.X,
                System.Windows.Forms.Cursor.Position.Y));


            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var index = 0;
                foreach (StiPageVisual visual in canvasThumbnails.Visuals)
                {
                    var rect = new Rect(visual.Left, visual.Top, visual.Width, visual.Height);
                    if (rect.Contains(cursorPos))
                    {
                        this.CurrentPrintPage = index;
                        this.ScrollToRectInThumbs(rect);
                        break;
                    }
                    index++;
                }
            }
        }

        private void tabStripReports_TabIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the outgoing report's zoom and scroll offsets under that report, switches to the
        /// tab's report, then restores any saved values. The is-double checks skip entries that
        /// hold no double. The index is clamped: -1 becomes 0, and 5 with three reports becomes 2.
        /// </summary>
        private void tabStripReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tabStripReports.Items.Count == 0)
                return;

            if (Reports.Count == 0)
                return;

            reportsZooms[this.Report] = this.Zoom;
            reportsHScrollBars[this.Report] = this.scrollViewer.HorizontalOffset;
            reportsVScrollBars[this.Report] = this.scrollViewer.VerticalOffset;

            int tabIndex = tabStripReports.SelectedIndex;

            if (tabIndex < 0)
                tabIndex = 0;

            if (tabIndex >= Reports.Count)
                tabIndex = Reports.Count - 1;

            // LockRefreshReports is true only while Report is being assigned.
            this.LockRefreshReports = true;
            this.Report = Reports[tabIndex];
            this.LockRefreshReports = false;

            if (reportsHScrollBars[this.Report] is double)
                this.scrollViewer.ScrollToHorizontalOffset((double)reportsHScrollBars[report]);

            if (reportsVScrollBars[this.Report] is double)
                this.scrollViewer.ScrollToVerticalOffset((double)reportsVScrollBars[report]);

            if (reportsZooms[this.Report] is double)
            {
                // Turning animation off makes the Zoom setter pass false to UpdatePagesPlacement,
                // so the restored zoom is applied in one step.
                this.changeZoomWithAnimation = false;
                this.Zoom = (double)reportsZooms[report];
                this.changeZoomWithAnimation = true;
            }
        }

        /// <summary>
        /// Closing the last tab moves the selection to the previous index. Otherwise the same index
        /// now points at the next report. With three tabs, closing index 2 shows report 1, and
        /// closing index 0 shows the former report 1 at index 0. Reports shrinks before Report is
        /// read, so the index refers to the updated list.
        /// </summary>
        private void buttonCloseReport_Click(object sender, RoutedEventArgs e)
        {
            int tabIndex = tabStripReports.SelectedIndex;
            int removeIndex = tabIndex;
            if (tabIndex == tabStripReports.Items.Count - 1)
                tabIndex--;

            Reports.RemoveAt(removeIndex);
            this.LockRefreshReports = true;
            this.Report = Reports[tabIndex];
            this.LockRefreshReports = false;

            tabStripReports.SelectedIndex = tabIndex;
            tabStripReports.Items.RemoveAt(removeIndex);

            // Once a single tab is left, the tab strip is hidden and both the tab items and
            // Reports are emptied.
            if (tabStripReports.Items.Count == 1)
            {
                stackPanelReports.Visibility = Visibility.Collapsed;
                tabStripReports.Items.Clear();
                Reports.Clear();
            }
        }

        /// <summary>
        /// Only the first path of a file drop is loaded, through a StiLoadDropDialog bound to this
        /// viewer.
        /// </summary>
        private void Viewer_PreviewDrop(object sender, System.Windows.DragEventArgs e)
        {
            if (e.Data != null)
            {
                var data = (e.Data.GetData(System.Windows.DataFormats.FileDrop)) as string[];
                if (data != null && data.Length > 0)
                {
                    var stiLoadDialog = new StiLoadDropDialog(this);
                    stiLoadDialog.Load(data[0]);
                }
            }
        }

        #region StiIViewerControl.Zoom
        /// <summary>
        /// Holds lockZoom while writing the label and then restores its earlier value, so a caller
        /// that already holds the lock keeps it. The percentage is rounded to a whole number: a
        /// value of 1.234 shows as "123%".
        /// </summary>
        private void UpdateLabelZoom(double value)
        {
            var oldBlockUpdateLabelZoom = this.lockZoom;

            this.lockZoom = true;
            this.LabelZoom = Math.Round(value * 100).ToString() + "%";

            this.lockZoom = oldBlockUpdateLabelZoom;
        }

        /// <summary>
        /// Turns a ReportZoom percentage back into Zoom, for example 150 into 1.5. It is skipped
        /// while lockZoom or blockUpdateLabelZoom is set. During the assignment it locks zoom,
        /// blocks config saving and turns animation off, then calls SaveConfig once after the flags
        /// are cleared.
        /// </summary>
        private static void OnReportZoomChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var viewer = sender as StiWpfViewerControl;
            if (!viewer.blockUpdateLabelZoom && !viewer.lockZoom)
            {
                viewer.lockZoom = true;
                viewer.blockSaveConfig = true;
                viewer.changeZoomWithAnimation = false;
                viewer.Zoom = viewer.ReportZoom / 100;

                viewer.changeZoomWithAnimation = true;
                viewer.lockZoom = false;
                viewer.blockSaveConfig = false;
                viewer.SaveConfig();
            }
        }

        /// <summary>
        /// Zoom expressed as a percentage and stored in ReportZoomProperty. The Zoom setter keeps
        /// it at Zoom*100.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public double ReportZoom
        {
            get
            {
                return (double)GetValue(ReportZoomProperty);
            }
            set
            {
                SetValue(ReportZoomProperty, value);
            }
        }

        /// <summary>
        /// Zoom text such as "150%", stored in LabelZoomProperty and written by UpdateLabelZoom.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public string LabelZoom
        {
            get
            {
                return (string)GetValue(LabelZoomProperty);
            }
            set
            {
                SetValue(LabelZoomProperty, value);
            }
        }

        /// <summary>
        /// Scale factor, where 1.0 means 100%. The setter refreshes only when the value changes:
        /// label, percentage, cleared zoom fields, page content, placement (animated according to
        /// changeZoomWithAnimation), control state and the ZoomChanged event. The current report's
        /// Info.Zoom is written even when the value is unchanged.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public double Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                if (this.zoom != value)
                {
                    this.zoom = value;
                    UpdateLabelZoom(value);
                    this.ReportZoom = value * 100;
                    ClearZoomFields();
                    CheckPagesContent();
					UpdatePagesPlacement(this.changeZoomWithAnimation, 1);
					UpdateControlsState();
                    InvokeZoomChanged();
                }
                if (this.CurrentReport != null)
                {
                    this.CurrentReport.Info.Zoom = value;
                }
            }
        }
        #endregion StiIViewerControl.Zoom
        #endregion

        #region IStiParentPopup
        /// <summary>
        /// Removes the window from the popup host and closes the popup once no child windows
        /// remain.
        /// </summary>
        public void CloseWindow(Stimulsoft.Report.Xbap.StiWindow window)
        {
            if (window != null) 
            {
                popupXbapControl.Children.Remove(window);
                if (popupXbapControl.Children.Count == 0) 
                {
                    popupXbapWindow.IsOpen = false;
                }
            }
        }

        /// <summary>
        /// Records this viewer as the window's ParentPopup and adds it to the shared popup host,
        /// which is opened if closed. Several windows can be stacked in the host at once.
        /// </summary>
        public void ShowNewWindow(Stimulsoft.Report.Xbap.StiWindow window)
        {
            if (window != null) 
            {
                window.ParentPopup = this;
                popupXbapControl.Children.Add(window);
                if (!popupXbapWindow.IsOpen) 
                {
                    popupXbapWindow.IsOpen = true;
                }
            }
        }
        #endregion
        #endregion
    }
    #endregion
}
