using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Controls.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Painters.Context.Animation;

namespace Stimulsoft.Dashboard.Viewer.Elements.Chart
{
    [ToolboxItem(false)]
    public class StiChartElementControl : StiAtomElementControl
    {
        #region Fields
        /// <summary>
        /// Replays mouse-down while a geom keeps requesting recall. It is created on the first
        /// recall request, reused after that, and disposed in ProcessChartInteractionDispose.
        /// </summary>
        private Timer chartInteractionRecallTimer = null;
        /// <summary>
        /// Maps the chart element to the geom that was under the pointer on the previous move, so
        /// the next move can tell whether the hovered geom changed. The code only uses this
        /// control's ChartElement as a key.
        /// </summary>
        private Hashtable chartComponentToInteraction = new Hashtable();
        /// <summary>
        /// Arguments saved at the first recalled mouse-down, together with the two fields below,
        /// and replayed by the timer tick. The tick does not read the cursor again, so repeats
        /// always hit the point of the original press.
        /// </summary>
        private StiChartElement chartInteractionLatestChart = null;
        private Point chartInteractionPoint;
        private RectangleD chartInteractionRect;

        /// <summary>
        /// Three tooltip kinds: toolTipMain lists structured series data, toolTipHtml shows the
        /// interaction's HTML tooltip text, and toolTipHyperlink shows the hyperlink text on hover.
        /// </summary>
        private StiChartToolTip toolTipMain;
        private StiHyperlinkToolTip toolTipHyperlink;
        private StiInteractiveHtmlToolTip toolTipHtml;

        /// <summary>
        /// Where the last mouse-down happened; it is the drag origin for pie and 3D rotation in
        /// OnMouseMove and is moved forward as rotation is applied. Once set it stays non-null, so
        /// the rotation code also checks that the left button is held.
        /// </summary>
        private Point? startPoint;
        #endregion

        /// <summary>
        /// Chart element.
        /// </summary>
        internal new StiChartElement ChartElement => Element as StiChartElement;

        /// <summary>
        /// Chart interaction properties
        /// </summary>
        protected StiChartDashboardInteraction Interaction => ChartElement?.DashboardInteraction as StiChartDashboardInteraction;

        /// <summary>
        /// Gets chart atom.
        /// </summary>
        protected new StiChartAtom ChartAtom => Atom as StiChartAtom;

        /// <summary>
        /// True when any series of the rendered chart is a 3D pie series.
        /// </summary>
        internal bool IsPie3D => ChartAtom.Chart.Series.OfType<StiPie3dSeries>().Count() > 0;

        internal bool IsAxis3d => ChartAtom.Chart.Area is IStiAxisArea3D;

        /// <summary>
        /// Click actions that depend on data are allowed when the element has at least one
        /// argument, has a non-null Series, or is a heatmap with at least one value.
        /// </summary>
        private bool IsAllowInteractive => ChartElement.Arguments.FirstOrDefault() != null || ChartElement.Series != null || (ChartElement.IsHeatmapChart && ChartElement.Values.FirstOrDefault() != null);

        private bool IsDrillAvailable => StiDrillDownHelper.IsDrillAvailable(Element);

        private bool IsDrillDownAvailable => StiDrillDownHelper.IsDrillDownAvailable(Element);

        /// <summary>
        /// On each move: hit-test and raise leave/enter, show at most one of the HTML or data
        /// tooltips, set the cursor for the click action, and, while the left button is held after
        /// a press, rotate a pie or 3D area by the drag distance.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // When both click and hover are None, the method returns here, so tooltips, cursor
            // changes and drag rotation are all skipped as well.
            if (Interaction == null || (Interaction.OnClick == StiInteractionOnClick.None && Interaction.OnHover == StiInteractionOnHover.None))
                return;

            // ToolTipText is filled only when the pointer stays on the same geom as on the
            // previous move. The HTML tooltip therefore appears from the second move over a geom,
            // while the data tooltip is available on the first.
            var chartInteraction = ProcessChartInteractionOldLeaveNewEnter();

            var toolTipDatas = chartInteraction.ToolTipDatas;

            //toolTipMain
            if (!string.IsNullOrWhiteSpace(Interaction.ToolTip) && !string.IsNullOrEmpty(chartInteraction.ToolTipText))
            {
                // The HTML tooltip takes priority over the data tooltip whenever the interaction
                // has a non-blank tooltip template and the hit geoms produced text.
                if (toolTipHtml == null)
                    toolTipHtml = new StiInteractiveHtmlToolTip();

                // When the text changes, the tooltip instance is replaced instead of updated. When
                // the text is the same, the existing tooltip is left alone.
                if (toolTipHtml.HtmlText != chartInteraction.ToolTipText)
                {
                    toolTipHtml.Dispose();
                    toolTipHtml = new StiInteractiveHtmlToolTip();
                    toolTipHtml.SetHtmlToolTip(this, chartInteraction.ToolTipText);
                }

                // Colors, corner radius and border come from the chart style's core theme, but
                // only when the element has a ToolTip object.
                if (ChartElement.ToolTip != null)
                {
                    var theme = ChartAtom.Chart.Style.Core;
                    toolTipHtml.Brush = theme.ToolTipBrush;
                    toolTipHtml.TextBrush = theme.ToolTipTextBrush;
                    toolTipHtml.CornerRadius = theme.ToolTipCornerRadius;
                    toolTipHtml.Border = theme.ToolTipBorder;
                }
            }
            else if (toolTipDatas != null && toolTipDatas.Any())
            {
                try
                {
                    // The JSON form of the tooltip data is the change key compared with
                    // toolTipMain.Text. It decides whether the tooltip is recreated and whether it
                    // is shown and positioned again.
                    var toolTipString = JsonConvert.SerializeObject(toolTipDatas);

                    if (toolTipMain == null)
                        toolTipMain = new StiChartToolTip();
                    else if (toolTipMain.Text != toolTipString)
                    {
                        toolTipMain.Dispose();
                        toolTipMain = new StiChartToolTip();
                    }

                    // Items are rebuilt on every move. Each empty Argument, XValue, YValue or
                    // Weight becomes a null line; each non-empty one is prefixed with its
                    // localized label.
                    toolTipMain.ClearItems();
                    foreach (var toolTip in toolTipDatas)
                    {
                        toolTipMain.AddItem(
                            toolTip.Color, 
                            toolTip.Value,
                            !string.IsNullOrEmpty(toolTip.Argument) ? $"{Loc.Get("PropertyMain", "Argument")}: {toolTip.Argument}" : null,
                            !string.IsNullOrEmpty(toolTip.XValue) ? $"{Loc.Get("PropertyMain", "XValue")}: {toolTip.XValue}" : null,
                            !string.IsNullOrEmpty(toolTip.YValue) ? $"{Loc.Get("PropertyMain", "YValue")}: {toolTip.YValue}" : null,
                            !string.IsNullOrEmpty(toolTip.Weight) ? $"{Loc.Get("PropertyMain", "Weight")}: {toolTip.Weight}" : null);
                    }

                    if (ChartElement.ToolTip != null)
                    {
                        var theme = ChartAtom.Chart.Style.Core;
                        toolTipMain.Brush = theme.ToolTipBrush;
                        toolTipMain.TextBrush = theme.ToolTipTextBrush;
                        toolTipMain.CornerRadius = theme.ToolTipCornerRadius;
                        toolTipMain.Border = theme.ToolTipBorder;
                    }

                    if (toolTipMain.Text != toolTipString)
                    {
                        // When the geom gives no anchor, the tooltip is anchored at the cursor and
                        // placed above it, centered.
                        var tooltipPoint = chartInteraction.InteractionTooltipPoint;
                        if (tooltipPoint == null)
                        {
                            tooltipPoint = new StiInteractionToolTipPointOptions
                            {
                                ToolTipPoint = PointToClient(Cursor.Position),
                                ToolTipAlignment = StiToolTipAlignment.TopCenter
                            };
                        }

                        var options = tooltipPoint;
                        var rect = toolTipMain.MeasureSize();
                        // The tooltip is offset from the anchor by its measured size plus a 4-unit
                        // gap scaled by StiScaleUI.XXI. For example, TopCenter with a 100x40
                        // tooltip anchored at (200,150) gives (150, 110 minus the gap).
                        PointF toolTipPoint = options.ToolTipPoint.GetValueOrDefault();
                        switch (options.ToolTipAlignment)
                        {
                            case StiToolTipAlignment.LeftCenter:
                                toolTipPoint = new PointF(toolTipPoint.X - rect.Width - StiScaleUI.XXI(4d), toolTipPoint.Y - rect.Height / 2);
                                break;

                            case StiToolTipAlignment.TopCenter:
                                toolTipPoint = new PointF(toolTipPoint.X - rect.Width / 2, toolTipPoint.Y - rect.Height - StiScaleUI.XXI(4d));
                                break;

                            case StiToolTipAlignment.RightCenter:
                                toolTipPoint = new PointF(toolTipPoint.X + StiScaleUI.XXI(4d), toolTipPoint.Y - rect.Height / 2);
                                break;

                            case StiToolTipAlignment.BottomCenter:
                                toolTipPoint = new PointF(toolTipPoint.X - rect.Width / 2, toolTipPoint.Y + StiScaleUI.XXI(4d));
                                break;
                        }



                        toolTipMain.ShowToolTip(this, toolTipString, toolTipPoint);
                    }
                }
                catch
                {
                    // Any exception while building or showing the data tooltip ends the whole
                    // handler, so the cursor update and drag rotation below are skipped for this
                    // move.
                    return;
                }
            }
            else
            {
                // With nothing to show, the data tooltip is discarded, while the HTML tooltip is
                // only hidden and can be reused.
                toolTipMain?.Hide(this);
                toolTipMain?.Dispose();
                toolTipMain = null;

                toolTipHtml?.Hide(this);
            }

            //hyperlink
            var needSetDefaultCursor = true;
            var hyperlink = !string.IsNullOrEmpty(chartInteraction.HyperlinkString) ? chartInteraction.HyperlinkString : "";
            // With OpenHyperlink, the cursor becomes a hand only over a non-blank hyperlink and is
            // otherwise set to the default cursor.
            if (Interaction.OnClick == StiInteractionOnClick.OpenHyperlink)
            {
                Cursor = !string.IsNullOrWhiteSpace(hyperlink) ? Cursors.Hand : Cursors.Default;
                needSetDefaultCursor = false;
            }

            // Over any hit geom, the cursor becomes a hand for ShowDashboard or ApplyFilter, and
            // also whenever IsDrillAvailable is true, whatever the click action is.
            if ((Interaction.OnClick == StiInteractionOnClick.ShowDashboard || Interaction.OnClick == StiInteractionOnClick.ApplyFilter ||
                (Interaction.OnClick == StiInteractionOnClick.DrillDown && IsDrillAvailable) || IsDrillAvailable) && chartInteraction.Geom != null)
            {
                Cursor = Cursors.Hand;
                needSetDefaultCursor = false;
            }

            // The hyperlink tooltip text is set only when it differs from the text already
            // attached to this control.
            if (Interaction.OnHover == StiInteractionOnHover.ShowHyperlink && !string.IsNullOrWhiteSpace(hyperlink))
            {
                if (toolTipHyperlink == null)
                    toolTipHyperlink = new StiHyperlinkToolTip();

                if (toolTipHyperlink.GetToolTip(this) != hyperlink)
                {
                    toolTipHyperlink.SetToolTip(this, hyperlink);
                }
            }


            if (needSetDefaultCursor)
                Cursor = Cursors.Default;

            // The drag distance in pixels is divided by the UI scale factor and then by 4. For
            // example, at factor 1 a 20 px move to the left (start.X − e.X = 20) gives deltaX 5.
            if (e.Button == MouseButtons.Left && startPoint != null)
            {
                var deltaX = (startPoint.Value.X - e.X) / (float)StiScaleUI.Factor / 4;
                var deltaY = (startPoint.Value.Y - e.Y) / (float)StiScaleUI.Factor / 4;

                var series = ChartAtom.Chart.Series.OfType<StiPieSeries>().FirstOrDefault();
                if (series != null && deltaX != 0)
                {
                    // Only X is moved forward, so each move adds just the new horizontal distance
                    // to the first pie series' start angle.
                    startPoint = new Point(e.X, startPoint.Value.Y);
                    series.StartAngle += deltaX;

                    Invalidate();
                    // The geom cache is reset so that later hit-tests are computed for the rotated
                    // layout.
                    StiChartElementInteractionHelper.ResetChartGeomCache();
                }
                else
                {
                    var area3d = ChartAtom.Chart.Area as StiAxisArea3D;
                    // A 3D axis area turns only once a delta exceeds 1, which is more than 4 px at
                    // factor 1. Smaller moves build up because startPoint is not moved until then.
                    // Horizontal drag changes RotationY and vertical drag changes RotationX.
                    if (area3d != null && (deltaX > 1 || deltaX < -1 || deltaY > 1 || deltaY < -1))
                    {
                        area3d.RotationY += deltaX;
                        area3d.RotationX += deltaY;
                        startPoint = new Point(e.X, e.Y);

                        Invalidate();
                        StiChartElementInteractionHelper.ResetChartGeomCache();
                    }
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            // The wheel rotates the first pie series. e.Delta / 70 is integer division, so a 120
            // notch adds 1 and any delta below 70 in magnitude adds nothing.
            var series = ChartAtom.Chart.Series.OfType<StiPieSeries>().FirstOrDefault();
            if (series != null)
            {
                series.StartAngle += e.Delta / 70;

                Invalidate();
                StiChartElementInteractionHelper.ResetChartGeomCache();
            }
        }

        /// <summary>
        /// The report component's Click event is raised first. Then either the drill selection is
        /// applied or the interaction's OnClick action runs.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            (Element as StiComponent).InvokeClick(Element, e);

            var parent = Parent as StiHolderElementControl;
            var isActivatedDrillSelection = parent != null && parent.IsDrillSelectionActivated;

            // While the parent holder is in drill-selection mode, a click only selects the geom
            // under the cursor, and no click action runs.
            if (isActivatedDrillSelection)
            {
                ProcessChartInteractionClick(true);
                return;
            }

            // Dispatch needs an interaction plus either interactive meters or a drill-down page
            // key. Other OnClick values fall through and do nothing.
            if ((IsAllowInteractive && Interaction != null) || (Interaction != null && !string.IsNullOrEmpty(Interaction.DrillDownPageKey)))
            {
                switch (Interaction.OnClick)
                {
                    case StiInteractionOnClick.ApplyFilter:
                        OnClick_ApplyFilter();
                        break;

                    case StiInteractionOnClick.ShowDashboard:
                        OnClick_ShowDashboard();
                        break;

                    case StiInteractionOnClick.OpenHyperlink:
                        OnClick_OpenHyperlink();
                        break;

                    case StiInteractionOnClick.DrillDown:
                        OnClick_DrillDown();
                        break;
                }
            }
        }

        #region OnClick

        /// <summary>
        /// The click selects the geom under the cursor. In single-filter mode every other geom is
        /// then deselected, so only the clicked one stays selected.
        /// </summary>
        private void OnClick_ApplyFilter()
        {
            var chartInteraction = ProcessChartInteractionClick(true);

            var isFilterMulti = StiActionButtonsHelper.GetFilterMultiOption(Element);
            if (!isFilterMulti)
            {
                RemoveFilter(chartInteraction.Geom);
            }

            // When no series geom is selected after the click, the interaction data is dropped and
            // the constants get placeholder values: "" for text fields, 0 for SeriesIndex, null
            // for Value and EndValue.
            var isSelectedSeries = StiChartElementInteractionHelper
                .GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, GetContentRect(), GetZoom())
                .Any(g => g.IsSelected);

            bool allowNull = false;
            if (!isSelectedSeries)
            {
                chartInteraction.InteractionData = null;
                allowNull = true;
            }

            // Parameters are set before RefreshFilter rebuilds UserFilters from the current
            // selection.
            StiApplyFilterParametersHelper.Init(Element, Interaction.DrillDownParameters, GetConstants(chartInteraction, allowNull));
            RefreshFilter();
        }

        private void OnClick_ShowDashboard()
        {
            // Hit-tests without selecting. Nothing happens unless there is interaction data and a
            // page whose Guid matches the drill-down page key.
            var chartInteraction = ProcessChartInteractionClick(false);
            if (chartInteraction?.InteractionData == null || string.IsNullOrWhiteSpace(Interaction.DrillDownPageKey))
                return;

            var page = Element.Report.Pages.ToList().FirstOrDefault(p => p.Guid == Interaction.DrillDownPageKey) as StiPage;
            if (page == null)
                return;

            var constants = GetConstants(chartInteraction);
            var parameters = Interaction.DrillDownParameters
                .Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, Element, false, constants, true))).ToList();

            // The tab title defaults to the clicked argument's text. A parameter named
            // "reportalias", in any letter case, replaces it with its evaluated value.
            var tabName = chartInteraction.InteractionData.Argument.ToString();

            var aliasList = parameters.Where(p => p.Key?.ToString().ToLowerInvariant() == "reportalias").ToList();
            if (aliasList.Count > 0)
                tabName = aliasList[0].Value.ToString();

            NewTab(page, tabName, parameters);
        }

        private void OnClick_OpenHyperlink()
        {
            try
            {
                // A global hyperlink handler gets the first chance. The link is started as a
                // process only when InvokeHyperlinkClick returns false. Any exception is shown in
                // a message box instead of being thrown.
                var chartInteraction = ProcessChartInteractionClick(false);
                if (string.IsNullOrWhiteSpace(chartInteraction?.HyperlinkString))
                    return;

                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(Element, chartInteraction?.HyperlinkString))
                    StiProcess.Start(chartInteraction.HyperlinkString);
            }
            catch (Exception ex)
            {
                StiMessageBox.Show(FindForm(), ex.Message, Loc.Get("FormViewer", "title"));
            }
        }

        private void OnClick_DrillDown()
        {
            if (!IsDrillDownAvailable)
                return;

            // The clicked geom is selected so that GetFilters(true) includes it. After drilling,
            // the selection is cleared and the viewer is refreshed.
            var chartInteraction = ProcessChartInteractionClick(true);
            if (chartInteraction?.InteractionData == null)
                return;

            StiDrillDownHelper.DrillDown(ChartElement, GetFilters(true));
            RemoveFilter();
            RefreshViewer();
        }

        #endregion

        #region Animation

        private void AnimationEngine_Animation(StiComponent component)
        {
            // Animation frames raised for other components are ignored.
            if (ChartAtom.Chart == component)
                Invalidate();
        }

        private void AnimationEngine_ReverseEnd()
        {
            // Runs after a reverse animation ends. The data table that RefreshChild saved in
            // AnimationEngine.Tag is applied now, with the engine speed set to 0.5.
            AnimationEngine.Speed = 0.5;
            RefreshChild(AnimationEngine.Tag as StiDataTable);
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // The drag origin uses the event location, while the hit-test below uses the current
            // cursor position. calledFromTimer is false, so a recall request starts the timer.
            startPoint = e.Location;

            var pts = PointToClient(Cursor.Position);
            var rect = GetContentRect();

            ProcessChartInteractionMouseDown(pts, ChartElement, rect, false);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing the button stops any running recall before the release is sent to a geom.
            ProcessChartInteractionMouseUp();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // The stored hovered geom gets its leave event, and then all tooltips are hidden and
            // the cursor reset.
            ProcessChartInteractionMouseLeave();

            toolTipMain?.Hide(this);
            toolTipMain?.Dispose();
            toolTipHtml?.Hide(this);
            toolTipHyperlink?.Hide(this);

            Cursor = Cursors.Default;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Every paint calls Continue on the animation engine. AnimationEngine_Animation
            // invalidates this control when a frame belongs to this chart.
            AnimationEngine.Continue();
        }

        #endregion

        /// <summary>
        /// Builds the named values that drill-down parameter expressions can use. Returns null
        /// without interaction data unless allowNull is set, in which case placeholders are used.
        /// </summary>
        private Dictionary<string, object> GetConstants(StiChartInteractionResult chartInteraction, bool allowNull = false)
        {
            var interactionData = chartInteraction?.InteractionData;
            if (interactionData == null && !allowNull)
                return null;

            var dict = new Dictionary<string, object>
            {
                {"Argument", interactionData != null ? interactionData.Argument : ""},
                {"Value", interactionData?.Value},
                {"EndValue", interactionData?.EndValue},
                {"Series", interactionData != null ? interactionData.Series.CoreTitle : ""},
                {"X", interactionData != null ? interactionData.X : ""},
                {"Y", interactionData != null ? interactionData.Y : ""},
                {"SeriesIndex", interactionData != null ? interactionData.PointIndex : 0},
                {"SeriesColor", interactionData != null ? GetSeriesColor(chartInteraction).ToHex() : ""}
            };

            // Only an original argument that is an array of more than one value adds per-part
            // keys. For example, arguments labelled Region and Year give Argument_Region and
            // Argument_Year, matched by position. If two parts produce the same key, the first one
            // is kept.
            var originalArgument = interactionData?.OriginalArgument as object[];
            if (originalArgument != null && originalArgument.Length > 1)
            {
                var index = 0;
                originalArgument.ToList().ForEach(a =>
                {
                    var arg = ChartElement.Arguments[index];
                    var ident = $"Argument_{GetIdentFromArgument(arg, index + 1)}";
                    if (!dict.ContainsKey(ident))
                        dict.Add(ident, a);

                    index++;
                });
            }

            return dict;
        }

        private Color GetSeriesColor(StiChartInteractionResult chartInteraction)
        {
            // SeriesBrush is read by reflection, so any geom type that has that property works. A
            // geom without it, or with a value that is not a StiBrush, gives gray.
            var prop = chartInteraction.Geom?.GetType()?.GetProperty("SeriesBrush");
            var brush = prop?.GetValue(chartInteraction.Geom) as StiBrush;
            if (brush == null)
                return Color.Gray;

            return StiBrush.ToColor(brush);
        }

        /// <summary>
        /// The identifier is chosen in this order: the label with symbols replaced; then the
        /// expression's first argument after its first dot, e.g. "Orders.Region" gives "Region";
        /// and otherwise the 1-based position.
        /// </summary>
        private string GetIdentFromArgument(StiArgumentChartMeter arg, int index)
        {
            if (!string.IsNullOrWhiteSpace(arg.Label))
                return StiCodeDomSerializator.ReplaceSymbols(arg.Label);

            var ident = StiExpressionHelper.GetFirstArgumentFromExpression(arg.Expression);
            var dotIndex = ident.IndexOf(".");
            if (dotIndex != -1)
                ident = ident.Substring(dotIndex + 1);

            if (!string.IsNullOrEmpty(ident))
                return ident;

            return index.ToString();
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            if (Child != null)
            {
                var painter = new StiElementGdiPainter();
                // The child control is visible only when the painter reports that there is a
                // result for this table.
                Child.Visible = !painter.IsNoResult(Element, dataTable);
            }

            var rect = GetContentRect();

            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;
            // Same table: only the location changes, and the atom and animation state stay as they
            // are.
            if (Atom?.DataTable == dataTable)
            {
                Atom.Location = rect;
            }
            else if (AnimationEngine.IsReverse)
            {
                var chartAtom = StiElementAtom.Get(rect, Element, dataTable, AnimationEngine) as StiChartAtom;

                // The new atom is built only for this check. If either chart has no series, or the
                // first series cannot animate from the current first series, the previous
                // animations are cleared. The Count checks come first so that index 0 is never
                // read on an empty list.
                if (chartAtom.Chart.Series.Count <= 0 || ChartAtom.Chart.Series.Count <= 0 || !StiChartHelper.GetAnimationCompatibilitySeries(chartAtom.Chart.Series[0], ChartAtom.Chart.Series[0]))
                    ChartAtom.Chart.PreviousAnimations.Clear();

                // The new table waits in Tag until AnimationEngine_ReverseEnd applies it through
                // another RefreshChild.
                AnimationEngine.Tag = dataTable;
            }
            else if (Element.Page == Viewer.Dashboard)
            {
                ((IStiChartElement)Element).PreviousAnimations = ChartAtom.Chart.PreviousAnimations;
                // The current animations are handed to the element before the atom is rebuilt, so
                // the new chart can animate from the old state. This runs only for the dashboard
                // the viewer is showing.
                Atom = StiElementAtom.Get(rect, Element, dataTable, AnimationEngine);
                AnimationEngine.Start();
            }

            StiChartElementInteractionHelper.ResetChartGeomCache();
            Invalidate();
        }

        /// <summary>
        /// Collects filter rules from every selected geom that has an interaction. Returns null
        /// when the element is not interactive. isDrillDown is passed on to the filter helper.
        /// </summary>
        internal List<StiDataFilterRule> GetFilters(bool isDrillDown = false)
        {
            var rect = GetContentRect();
            var zoom = GetZoom();

            var geoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, rect, zoom).Where(g => g.Interaction != null);
            if (!IsAllowInteractive || geoms == null)
                return null;

            var filterList = new List<StiDataFilterRule>();
            geoms.ToList().ForEach(x => filterList.AddRange(StiChartElementFilterHelper.GetElementGeomFilters(ChartElement, x, isDrillDown)));

            return filterList;
        }

        private void RefreshFilter()
        {
            // filters is null only for a non-interactive element.
            var filters = GetFilters();

            if (filters == null)
                return;

            var hasFilters = !(filters == null || filters.Count == 0);
            var hasUserFilters = !(ChartElement.UserFilters == null || ChartElement.UserFilters.Count == 0);

            // When the selection is empty but user filters exist, UserFilters is set to the empty
            // list, which clears them. When both are empty, nothing is written and the viewer is
            // not refreshed.
            if (!hasFilters && !hasUserFilters)
                return;

            ChartElement.UserFilters = filters;
            RefreshViewerData();
        }

        public override void RemoveFilter()
        {
            RemoveFilter(null);
        }
        
        /// <summary>
        /// Deselects every geom except skipGeom, and with null it deselects all of them. 3D geoms
        /// are compared by hash key instead of by reference, so every selected geom that shares the
        /// clicked geom's key stays selected.
        /// </summary>
        private void RemoveFilter(IStiGeomInteraction skipGeom)
        {
            var rect = GetContentRect();
            var zoom = GetZoom();

            if (skipGeom is StiPie3dMainSideSeriesElementGeom || skipGeom is StiSeriesElementGeom3D)
            {
                var hashKey = ((IStiSeriesElement)skipGeom).GetHashKey();
                var selectedGeoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, rect, zoom);
                selectedGeoms.Where(g => g.GetHashKey() != hashKey).ToList().ForEach(g => g.IsSelected = false);
            }
            else
            {
                var geoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, rect, zoom);
                geoms.Where(g => g != skipGeom).ToList().ForEach(g => g.IsSelected = false);
            }

            Invalidate();
        }

        /// <summary>
        /// Clears the selection only; it does not redraw or recompute filters.
        /// </summary>
        public void ResetGeomSelection()
        {
            var rect = GetContentRect();
            var zoom = GetZoom();

            var geoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, rect, zoom);
            geoms.ToList().ForEach(g => g.IsSelected = false);
        }

        /// <summary>
        /// When switching to single-filter mode, only the first selected geom in the helper's order
        /// is kept, and the filters are rebuilt from it.
        /// </summary>
        public override void SwitchFilterMultiOption()
        {
            var isFilterMulti = StiActionButtonsHelper.GetFilterMultiOption(Element);
            if (isFilterMulti)
                return;

            var rect = GetContentRect();
            var zoom = GetZoom();

            var geoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, rect, zoom);
            geoms.Skip(1).ToList().ForEach(g => g.IsSelected = false);
            RefreshFilter();
            Invalidate();
        }

        #region ProcessChartInteraction

        private void ProcessChartInteractionDispose()
        {
            // Errors from stopping or disposing the timer are ignored, so disposal always reaches
            // the animation engine.
            StiChartElementInteractionHelper.ResetChartGeomCache();

            try
            {
                chartInteractionRecallTimer?.Stop();
                chartInteractionRecallTimer?.Dispose();
                chartInteractionRecallTimer = null;
            }
            catch { }
        }

        private RectangleD GetContentRect()
        {
            // The content area covers the whole control in client coordinates, starting at the
            // origin.
            return new RectangleD(0, 0, Width, Height);
        }

        private float GetZoom()
        {
            // Zoom is fixed at 1. The hit-test scale passed to the helper is zoom times
            // StiScaleUI.X.
            return 1;
        }

        private void StopRecallTimer()
        {
            chartInteractionRecallTimer?.Stop();
        }

        #region MouveUp

        private void ProcessChartInteractionMouseUp()
        {
            var pts = PointToClient(Cursor.Position);
            var rect = GetContentRect();

            // The timer is stopped before the hit-test, so a held action ends even when no geom is
            // under the cursor or the atom is missing.
            StopRecallTimer();

            if (ChartAtom == null)
                return;

            var zoom = GetZoom();
            var geom = StiChartElementInteractionHelper.GetInteraction(ChartAtom.Chart, ChartElement, rect, pts.X, pts.Y, out StiCellGeom _, zoom * (float)StiScaleUI.X);

            if (geom == null)
                return;

            var options = new StiInteractionOptions();
            geom.InvokeMouseUp(options);
            if (options.UpdateContext)
            {
                Invalidate();
                StiChartElementInteractionHelper.ResetChartGeomCache();
            }
        }

        #endregion

        #region MouseDown

        /// <summary>
        /// Sends mouse-down to the geom under pts. The redraw needs UpdateContext, and the recall
        /// needs both UpdateContext and RecallEvent.
        /// </summary>
        private void ProcessChartInteractionMouseDown(Point pts, StiChartElement chartElement, RectangleD rect, bool calledFromTimer)
        {
            var zoom = GetZoom();
            if (ChartAtom == null)
                return;

            var geom = StiChartElementInteractionHelper.GetInteraction(ChartAtom.Chart, chartElement, rect, pts.X, pts.Y, out StiCellGeom parent, zoom * (float)StiScaleUI.X);
            if (geom == null)
                return;

            var options = new StiInteractionOptions();
            if (calledFromTimer)
                options.IsRecalled = true;

            if (geom is StiCellGeom && parent != null)
            {
                // For a cell geom inside a parent, the mouse point is made relative to the cell's
                // own rectangle.
                var cellRect = parent.GetRect((StiCellGeom)geom);
                options.MousePoint = new PointF((float) (pts.X - cellRect.X - rect.X),
                    (float) (pts.Y - cellRect.Y - rect.Y));
            }

            geom.InvokeMouseDown(options);
            if (!options.UpdateContext)
                return;

            Invalidate();
            StiChartElementInteractionHelper.ResetChartGeomCache();

            if (!options.RecallEvent)
                return;

            // On a real press, the timer is created once and stopped if it already exists. Its
            // interval comes from the options, the arguments are saved for replay, and it is
            // started.
            if (!calledFromTimer)
            {
                if (chartInteractionRecallTimer == null)
                {
                    chartInteractionRecallTimer = new Timer();
                    chartInteractionRecallTimer.Tick += (sender, e) =>
                    {
                        ProcessChartInteractionMouseDown(
                            chartInteractionPoint,
                            chartInteractionLatestChart,
                            chartInteractionRect, true);
                    };
                }
                else
                {
                    StopRecallTimer();
                }

                // The interval is taken from RecallTime in milliseconds; for example, 0.5 s gives
                // 500.
                chartInteractionRecallTimer.Interval = (int)options.RecallTime.TotalMilliseconds;

                chartInteractionLatestChart = chartElement;
                chartInteractionPoint = pts;
                chartInteractionRect = rect;

                chartInteractionRecallTimer.Start();
                return;
            }

            // A replay restarts the timer with the interval the geom just returned, so a geom can
            // change its repeat rate.
            if (chartInteractionRecallTimer != null)
            {
                chartInteractionRecallTimer.Stop();
                chartInteractionRecallTimer.Interval = (int)options.RecallTime.TotalMilliseconds;
                chartInteractionRecallTimer.Start();
            }
        }

        #endregion

        #region MouveOver

        /// <summary>
        /// Compares the topmost hit geom with the geom stored for the previous move. If it changed,
        /// the old one gets leave and the new one gets enter, and the new one is stored. If it is
        /// the same, enter is raised again to refresh the data, and the HTML text is gathered too.
        /// </summary>
        private StiChartInteractionResult ProcessChartInteractionOldLeaveNewEnter()
        {
            var pts = PointToClient(Cursor.Position);
            var rect = GetContentRect();

            var result = new StiChartInteractionResult();

            if (ChartAtom == null)
                return result;

            var zoom = GetZoom();
            var geoms = StiChartElementInteractionHelper.GetInteractions(ChartAtom.Chart, ChartElement, rect, pts.X, pts.Y, out StiCellGeom _, zoom * (float)StiScaleUI.X);
            // The first geom in the list is treated as the hovered one. All hit geoms contribute
            // to the tooltips.
            var geom = geoms.FirstOrDefault();
            var oldChartInteraction = chartComponentToInteraction[ChartElement] as IStiGeomInteraction;

            if (oldChartInteraction != geom)
            {
                var needUpdateContext = false;

                //old
                if (oldChartInteraction != null)
                {
                    var options = new StiInteractionOptions();
                    oldChartInteraction.InvokeMouseLeave(options);
                    if (options.UpdateContext)
                        needUpdateContext = true;

                    StopRecallTimer();
                }

                //new
                if (geom != null)
                {
                    var options = new StiInteractionOptions();
                    geom.InvokeMouseEnter(options);
                    if (options.UpdateContext)
                        needUpdateContext = true;

                    result.ToolTipDatas = GetToolTips(geoms);
                    result.HyperlinkString = options.InteractionHyperlink;
                    result.InteractionData = options.SeriesInteractionData;
                    result.InteractionTooltipPoint = StiChartElementInteractionHelper.GetInteractionTooltipAbsolutePoint((StiCellGeom)geom, ChartAtom.Chart, ChartElement, rect, zoom * (float)StiScaleUI.X);
                }

                chartComponentToInteraction[ChartElement] = geom;

                // A redraw happens only when the hovered geom changed and one of the events asked
                // for it.
                if (needUpdateContext)
                    Invalidate();
            }
            else if (geom != null)
            {
                // need update interaction for to tooltipdatas array
                var options = new StiInteractionOptions();
                geom.InvokeMouseEnter(options);
                result.ToolTipText = GetInteractionToolTips(geoms);
                result.ToolTipDatas = GetToolTips(geoms);
                result.HyperlinkString = options.InteractionHyperlink;
                result.InteractionData = options.SeriesInteractionData;
                result.InteractionTooltipPoint = StiChartElementInteractionHelper.GetInteractionTooltipAbsolutePoint((StiCellGeom)geom, ChartAtom.Chart, ChartElement, rect, zoom * (float)StiScaleUI.X);
            }

            return result;
        }

        /// <summary>
        /// Raises MouseEnter on each hit geom to read its HTML tooltip. Despite its name, isEmpty
        /// is true when there is text, and each entry after which more geoms follow is followed by
        /// a double break.
        /// </summary>
        private string GetInteractionToolTips(List<IStiGeomInteraction> chartInteraction)
        {
            var sb = new StringBuilder();

            for (var index = 0; index < chartInteraction.Count; index++)
            {
                var geom = chartInteraction[index];
                var options = new StiInteractionOptions();
                geom.InvokeMouseEnter(options);

                var isEmpty = !string.IsNullOrEmpty(options.InteractionToolTip);
                if (isEmpty)
                {
                    sb.AppendLine(options.InteractionToolTip);
                    if (index < chartInteraction.Count - 1)
                        sb.AppendLine("<br /><br />");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Parses each tooltip-capable geom's JSON. Entries whose HashKey is empty or already seen
        /// are dropped, and the first occurrences keep their order.
        /// </summary>
        private List<StiChartToolTipData> GetToolTips(List<IStiGeomInteraction> chartInteraction)
        {
            var tooltipDatas = new List<StiChartToolTipData>();
            var keys = new HashSet<string>();

            foreach (var geom in chartInteraction)
            {
                if (geom is IStiSeriesElementToolTip tooltip)
                {
                    string tooltipStr = tooltip.GetToolTip();
                    var tooltipData = StiChartToolTipData.FromJson(tooltipStr);

                    if (tooltipData != null)
                    {
                        string key = tooltipData.HashKey();

                        if (!string.IsNullOrEmpty(key) && !keys.Contains(key))
                        {
                            tooltipDatas.Add(tooltipData);
                            keys.Add(key);
                        }
                    }
                }
            }

            return tooltipDatas;
        }

        #endregion

        #region MouseLeave

        private void ProcessChartInteractionMouseLeave()
        {
            // The stored geom is not removed here; only its leave event is raised.
            if (!(chartComponentToInteraction[ChartElement] is IStiGeomInteraction chartInteraction))
                return;

            var options = new StiInteractionOptions();
            chartInteraction.InvokeMouseLeave(options);
            StopRecallTimer();
            if (options.UpdateContext)
                Invalidate();
        }

        #endregion

        #region Click

        /// <summary>
        /// Hit-tests at the cursor, lets the geom select itself when selectOnClick is true, applies
        /// the multi-filter deselection, and returns the hyperlink, interaction data and geom for
        /// the click actions.
        /// </summary>
        private StiChartInteractionResult ProcessChartInteractionClick(bool selectOnClick)
        {
            var pts = PointToClient(Cursor.Position);
            var rect = GetContentRect();
            var result = new StiChartInteractionResult();

            if (ChartAtom == null)
                return result;

            var zoom = GetZoom();
            var geom = StiChartElementInteractionHelper.GetInteraction(ChartAtom.Chart, ChartElement, rect, pts.X, pts.Y, out StiCellGeom _, zoom * (float)StiScaleUI.X, typeof(StiConstantLinesVerticalGeom));
            
            if (geom == null)
                return result;

            var options = new StiInteractionOptions();
            options.SelectOnClick = selectOnClick;
            geom.InvokeClick(options);
            // This runs after InvokeClick because it reads the IsSelected state that the click
            // left.
            ProcessCheckMultiUnSelected(geom);
            if (options.UpdateContext)
            {
                Invalidate();
                StiChartElementInteractionHelper.ResetChartGeomCache();
            }

            result.HyperlinkString = options.InteractionHyperlink;
            result.InteractionData = options.SeriesInteractionData;
            result.Geom = geom;

            return result;
        }

        /// <summary>
        /// Only in multi-filter mode: if the click left a series geom unselected, every selected
        /// geom whose rules all appear among that geom's rules is deselected too.
        /// </summary>
        private void ProcessCheckMultiUnSelected(IStiGeomInteraction chartInteraction)
        {
            var isFilterMulti = StiActionButtonsHelper.GetFilterMultiOption(Element);
            if (!isFilterMulti)
                return;

            if (chartInteraction is IStiSeriesElement seriesInteraction && !seriesInteraction.IsSelected)
            {
                var filters = StiChartElementFilterHelper.GetElementGeomFilters(ChartElement, seriesInteraction, false);
                UnSelectedSeriesElementGeomsByFilter(filters);
            }
        }

        private void UnSelectedSeriesElementGeomsByFilter(List<StiDataFilterRule> filters)
        {
            var rect = GetContentRect();
            var zoom = GetZoom();

            var geom = StiChartElementInteractionHelper.GetChartGeom(ChartAtom.Chart, ChartElement, rect, zoom);
            UnSelectedSeriesElementGeomsByFilter(filters, geom.ChildGeoms);
        }

        /// <summary>
        /// Walks the geom tree recursively. Rules are compared by their string form. A selected
        /// geom with no rules is deselected, because actual stays true.
        /// </summary>
        private void UnSelectedSeriesElementGeomsByFilter(List<StiDataFilterRule> filters, List<StiCellGeom> geoms)
        {
            if (geoms == null)
                return;

            foreach (var geom in geoms)
            {
                if (geom is IStiSeriesElement seriesInteraction && seriesInteraction.IsSelected)
                {
                    var elementFilters = StiChartElementFilterHelper.GetElementGeomFilters(ChartElement, seriesInteraction, false);
                    var actual = true;
                    foreach (var geomfilter in elementFilters)
                    {
                        var isyEquals = filters.Any(f => f.ToString() == geomfilter.ToString());
                        if (!isyEquals)
                        {
                            actual = false;
                            break;
                        }
                    }

                    if (actual)
                        seriesInteraction.IsSelected = false;
                }

                UnSelectedSeriesElementGeomsByFilter(filters, geom.ChildGeoms);
            }
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTipMain?.Dispose();
                toolTipHyperlink?.Dispose();
                toolTipHtml?.Dispose();

                ProcessChartInteractionDispose();
                if (AnimationEngine != null)
                {
                    // Handlers are detached before the engine is disposed, which reverses the
                    // subscription made in the constructor.
                    AnimationEngine.Animation -= this.AnimationEngine_Animation;
                    AnimationEngine.ReverseEnd -= this.AnimationEngine_ReverseEnd;
                    AnimationEngine.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates a new instance of the class StiChartElementControl.
        /// </summary>
        public StiChartElementControl(IStiElement element) : base(element)
        {
            // Animation frames invalidate this control, and the end of a reverse animation applies
            // the pending data table.
            this.AnimationEngine.Animation += this.AnimationEngine_Animation;
            this.AnimationEngine.ReverseEnd += this.AnimationEngine_ReverseEnd;
        }
    }
}
