/*
 * Draws a dashboard chart element on a clipped canvas and turns mouse input over the chart into
 * tooltips, hyperlinks, filtering, drill-down and opening another dashboard page. The click,
 * press, release and hover paths all begin the same way: the mouse position and the control's full
 * size go to StiChartElementInteractionHelper.GetInteraction, which returns the chart geom under
 * the pointer, and that geom's Invoke methods fill a StiInteractionOptions with tooltip, hyperlink
 * and series data. Selection lives on the geoms as IsSelected; filter rules are rebuilt from the
 * selected geoms and written to the element's UserFilters before the viewer data is refreshed. The
 * last hovered geom is kept per element so leaving one geom and entering another can be told
 * apart, and a DispatcherTimer replays a mouse-down for as long as the pressed geom asks for it.
 * New data, pie rotation and disposal each reset the helper's shared geom cache.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Drawing.Wpf;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Dashboard.Drawing.Wpf.Controls;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Context;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Viewer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
#endregion Using

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Chart
{
    /// <summary>
    /// Chart element control that also serves as the infographics chart control the chart atom is
    /// given in PaintAtom, exposing tooltip, hyperlink, filter and drill-down entry points.
    /// </summary>
    public class StiWpfChartElementControl : StiWpfAtomElementControl, IStiWpfInfographicsChartControl
    {
        #region Fields
        /// <summary>
        /// Clipped canvas set as the control's Content and handed to the atom on every paint; it is
        /// cleared when the empty-data or no-result placeholder is drawn.
        /// </summary>
        private Canvas canvas;
        /// <summary>
        /// Dashboard interaction settings captured once in the constructor; ShowToolTip reads this
        /// field, while the click paths read the Interaction property each time.
        /// </summary>
        private StiChartDashboardInteraction interaction;
        /// <summary>
        /// HTML text last shown by ShowToolTip; it is cleared at the start of ShowToolTip and by
        /// ShowHyperlink so the two kinds of tooltip never both count as current.
        /// </summary>
        private string htmlTooltipText;
        /// <summary>
        /// Hyperlink text last shown; ShowHyperlink rebuilds the tooltip content only when the new
        /// text differs from it or the tooltip is closed.
        /// </summary>
        private string hyperlinkTooltipText;
        /// <summary>
        /// Created on the first press whose geom asks to be recalled; each tick replays the
        /// mouse-down with the stored point, element and rect.
        /// </summary>
        private DispatcherTimer chartInteractionRecallTimer;
        /// <summary>
        /// Element, point and rect of the press being replayed by the recall timer, so every tick
        /// uses the original press position even if the mouse has moved.
        /// </summary>
        private StiChartElement chartInteractionLatestChart;
        private Point chartInteractionPoint;
        private RectangleD chartInteractionRect;
        /// <summary>
        /// Single tooltip shared by all tooltip and hyperlink paths; it is created lazily from the
        /// chart style and dropped on mouse leave so the next hover builds a fresh one.
        /// </summary>
        private StiToolTip toolTip;
        /// <summary>
        /// Builds structured tooltip content from the JSON series fields; it is reset before each
        /// use and set to null whenever the HTML or hyperlink path takes over.
        /// </summary>
        private StiWpfChartToolTipContentCreator toolTipCreator;
        /// <summary>
        /// Position of the latest mouse press relative to this control.
        /// </summary>
        private Point startPoint;
        #endregion

        #region Event handlers
        /// <summary>
        /// Handles any button press: the geom under the pointer gets its mouse-down, which may
        /// start the recall timer.
        /// </summary>
        protected void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            startPoint = Mouse.GetPosition(this);

            var point = Mouse.GetPosition(this);
            var rect = GetContentRect();
            // Passing false marks this as a real press rather than a timer replay, so a recall
            // timer can be started here.
            ProcessChartInteractionMouseDown(point, ChartElement, rect, false);
        }

        /// <summary>
        /// Releasing any button stops repeated mouse-down replays and forwards mouse-up to the geom
        /// under the pointer.
        /// </summary>
        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            ProcessChartInteractionMouseUp();
        }

        /// <summary>
        /// Raises leave on the last hovered geom and stops any replay.
        /// </summary>
        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            ProcessChartInteractionMouseLeave();
            // Dropping the reference makes the next tooltip or hyperlink call build a new tooltip
            // from the current chart style.
            this.toolTip = null;
        }
        #endregion

        #region Methods.Dispose
        /// <summary>
        /// Stops the recall timer and clears the shared geom cache before the base control is
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            ProcessChartInteractionDispose();

            base.Dispose();
        }
        #endregion

        #region Methods.Events
        /// <summary>
        /// Rotates the first 3D pie series with the wheel; charts without such a series ignore the
        /// wheel.
        /// </summary>
        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            var series = ChartAtom.Chart.Series.OfType<StiPie3dSeries>().FirstOrDefault();
            if (series != null)
            {
                // Integer division: a standard notch of 120 turns the pie by 120 / 70 = 1 degree
                // and -120 turns it by -1, while a delta smaller than 70 in magnitude changes
                // nothing.
                series.StartAngle += e.Delta / 70;

                this.InvalidateVisual();

                // The rotated pie has new slice geometry, so cached hit-test geoms must be
                // discarded or clicks would hit the old slices.
                StiChartElementInteractionHelper.ResetChartGeomCache();
            }
        }
        #endregion

        #region Methods.OnClick
        /// <summary>
        /// Left click: in drill selection mode it only toggles the selection of the clicked geom;
        /// otherwise it runs the action chosen by the interaction's OnClick setting.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // The holder may be the direct parent or sit one level up behind a Grid, so both
            // layouts are checked.
            var holderElement = Parent as StiWpfHolderElementControl;

            if (holderElement == null)
            {
                var grid = Parent as System.Windows.Controls.Grid;
                if (grid != null)
                    holderElement = grid.Parent as StiWpfHolderElementControl;
            }

            bool isDrillSelectionActivated = holderElement != null && holderElement.IsDrillSelectionActivated;
            if (isDrillSelectionActivated)
            {
                this.ProcessChartInteractionClick(true);
                return;
            }

            // Clicks act when the chart has arguments, series or heatmap values, or when a
            // drill-down page is set even without them; an OnClick value not listed in the switch
            // does nothing.
            if ((IsAllowInteractive && Interaction != null) ||
                (Interaction != null && !string.IsNullOrEmpty(Interaction.DrillDownPageKey)))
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

        /// <summary>
        /// Toggles the clicked geom's selection, then turns the set of selected geoms into filter
        /// rules and pushes drill-down parameters built from the clicked point.
        /// </summary>
        private void OnClick_ApplyFilter()
        {
            var chartInteraction = this.ProcessChartInteractionClick(true);

            var isMultiSelectedInPrevSessionFilter = StiWpfActionButtonsHelper.GetFilterMultiOption(Element);
            // Single-select mode: every other geom is deselected so only the clicked one can stay
            // selected; a miss gives a null Geom, which deselects everything.
            if (!isMultiSelectedInPrevSessionFilter)
                RemoveFilter(chartInteraction.Geom);

            var isApplyFilterGeomExists =
                StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, GetContentRect(), GetZoom()).Any(g => g.IsSelected);

            var isDrillOnClick = false;
            // When the click left nothing selected, the point data is dropped and allowNull keeps
            // the constants dictionary with empty Argument, Series, X and Y, null Value and
            // EndValue and SeriesIndex 0 instead of returning null.
            if (!isApplyFilterGeomExists)
            {
                chartInteraction.InteractionData = null;
                isDrillOnClick = true;
            }

            StiApplyFilterParametersHelper.Init(Element, Interaction.DrillDownParameters, GetConstants(chartInteraction, isDrillOnClick));

            RefreshFilter();
        }

        /// <summary>
        /// Opens the dashboard page whose Guid matches DrillDownPageKey in a new tab, with
        /// drill-down parameters evaluated against the clicked point.
        /// </summary>
        private void OnClick_ShowDashboard()
        {
            #region Click
            var chartInteraction = this.ProcessChartInteractionClick(false);

            // Nothing opens when the click hit no data point or no target page is configured.
            if (chartInteraction?.InteractionData == null || String.IsNullOrWhiteSpace(Interaction.DrillDownPageKey))
                return;
            #endregion

            var report = Element.Report;

            var page = report.Pages.ToList().FirstOrDefault(p => p.Guid == Interaction.DrillDownPageKey);
            if (page == null) return;

            var constants = this.GetConstants(chartInteraction);

            // Each drill-down parameter expression is parsed with the point constants (Argument,
            // Value, Series and the rest) available to it.
            var pars = new List<DictionaryEntry>(Interaction.DrillDownParameters.Select(d => new DictionaryEntry(d.Name, StiReportParser.Parse(d.Expression, Element, false, constants, true, false))));

            // The tab alias defaults to the clicked argument; a parameter named reportalias,
            // matched without regard to case, overrides it with its parsed value.
            var reportAlias = chartInteraction.InteractionData.Argument.ToString();
            var reportAliasPars = pars.Where(p => p.Key?.ToString().ToLowerInvariant() == "reportalias").ToList();
            if (reportAliasPars.Count > 0)
                reportAlias = reportAliasPars[0].Value.ToString();

            NewTab(page, reportAlias, pars);
        }

        /// <summary>
        /// Opens the clicked geom's hyperlink unless a global hyperlink handler reports it has
        /// handled it; any exception from the click or the launch ends in a localized message box.
        /// </summary>
        private void OnClick_OpenHyperlink()
        {
            try
            {
                var chartInteraction = this.ProcessChartInteractionClick(false);
                if (string.IsNullOrWhiteSpace(chartInteraction?.HyperlinkString))
                    return;

                if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(Element, chartInteraction?.HyperlinkString))
                {
                    StiProcess.Start(chartInteraction.HyperlinkString);
                }
            }
            catch
            {
                StiMessageBox.Show(Loc.Get("FormViewer", "title"));
            }
        }

        /// <summary>
        /// Drills down one level using filters from the selected geoms, then clears the selection
        /// and refreshes the viewer so the next level is shown.
        /// </summary>
        private void OnClick_DrillDown()
        {
            // Nothing happens when the element has no further drill-down level available.
            if (!IsDrillDownAvailable) return;

            var chartInteraction = this.ProcessChartInteractionClick(true);
            if (chartInteraction?.InteractionData == null)
                return;

            // Filters are read before RemoveFilter runs, because RemoveFilter deselects the geoms
            // they are built from.
            StiDrillDownHelper.DrillDown(ChartElement, GetFilters(true));
            RemoveFilter();
            RefreshViewer();
        }

        /// <summary>
        /// Public counterpart of the apply-filter click for callers outside this control; it
        /// hit-tests the current mouse position itself and invalidates only when asked.
        /// </summary>
        public void ProcessApplyFilter(IStiGeomInteraction geom, bool invalidate)
        {
            var chartInteraction = this.ProcessChartInteractionClick(true);

            var isMultiSelectedInPrevSessionFilter = StiWpfActionButtonsHelper.GetFilterMultiOption(Element);
            if (!isMultiSelectedInPrevSessionFilter)
                RemoveFilter(chartInteraction.Geom);

            // Without allowNull, a click that hit no data point passes null constants to the
            // parameter helper.
            StiApplyFilterParametersHelper.Init(Element, Interaction.DrillDownParameters, GetConstants(chartInteraction));

            RefreshFilter();

            if (invalidate)
                InvalidateVisual();
        }

        /// <summary>
        /// Drill-down for callers outside this control that already hold an interaction result; a
        /// result without point data is ignored.
        /// </summary>
        public void ProcessDrillDown(IStiGeomInteraction geom, StiWpfChartInteractionResult result, bool invalidate)
        {
            if (result?.InteractionData == null)
                return;

            StiDrillDownHelper.DrillDown(ChartElement, GetFilters(true));
            RemoveFilter();
            RefreshViewer();
        }

        public void ProcessShowDashboard(IStiGeomInteraction geom, StiWpfChartInteractionResult result)
        {
        }
        #endregion

        #region ToolTips and Hyperlinks
        /// <summary>
        /// Shows hover tooltips: when the interaction has a tooltip template, the text between a
        /// text-align tag pair is shown; otherwise str is shown either as a JSON-built series card
        /// or as HTML.
        /// </summary>
        public void ShowToolTip(string str, MouseEventArgs mouseEventArgs)
        {
            // With neither click nor hover behavior configured, any open tooltip is hidden and
            // nothing else is done.
            if ((interaction.OnClick == StiInteractionOnClick.None) && (interaction.OnHover == StiInteractionOnHover.None))
            {
                if (toolTip != null) toolTip.IsOpen = false;
                return;
            }

            htmlTooltipText = null;
            hyperlinkTooltipText = null;

            // Runs the leave and enter logic for the geom under the pointer and returns its
            // tooltip, hyperlink and point data; the result is empty when nothing is hit.
            var chartInteraction = this.ProcessChartInteractionOldLeaveNewEnter();

            var editToolTipString = !string.IsNullOrEmpty(chartInteraction.ToolTipString) ? chartInteraction.ToolTipString : "";

            var style = ((Stimulsoft.Report.Chart.StiChartStyle)ChartAtom.Chart.Style).Core;

            // Template path: for "<text-align=center>A<br/>B</text-align>" the '>' search starts
            // at offset 10, past the tag name, the text between the tags is "A<br/>B", and each br
            // becomes a line break; a missing marker returns without showing anything.
            if (!string.IsNullOrEmpty(editToolTipString) && !string.IsNullOrWhiteSpace(interaction.ToolTip))
            {
                var posStartStr = editToolTipString.IndexOf("<text-align");
                if (posStartStr == -1) return;

                var posEndStr = editToolTipString.IndexOf(">", posStartStr + 10);
                if (posEndStr == -1) return;

                var textEndStr = editToolTipString.IndexOf("</text-align>", posEndStr);
                if (textEndStr == -1) return;

                var textEditStr = editToolTipString.Substring(posEndStr + 1, (textEndStr) - (posEndStr + 1));
                textEditStr = textEditStr.Replace("<br />", Environment.NewLine);
                textEditStr = textEditStr.Replace("<br/>", Environment.NewLine);

                // The tooltip is created only when a style exists; the content is then replaced
                // with plain Arial 16 text.
                if ((toolTip == null) && (style != null)) toolTip = CreateToolTip(style, editToolTipString);
                toolTip.Content = new TextBlock()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    FontFamily = new System.Windows.Media.FontFamily("Arial"),
                    FontSize = 16,
                    Text = textEditStr
                };

                toolTip.IsOpen = true;
            }
            else
            {
                // A string starting with "{" is tried as a JSON object holding StiColor, StiValue,
                // StiArgument and StiWeight; a parse or cast failure falls through to the HTML
                // path below.
                if (!string.IsNullOrEmpty(str) && str.StartsWith("{"))
                {
                    try
                    {
                        var json = JToken.Parse(str);
                        var items = ((IEnumerable)json).Cast<KeyValuePair<string, JToken>>();

                        var seriesColor = items.FirstOrDefault(a => a.Key == "StiColor").Value;
                        var value = items.FirstOrDefault(a => a.Key == "StiValue").Value;
                        var argument = items.FirstOrDefault(a => a.Key == "StiArgument").Value;
                        var weight = items.FirstOrDefault(a => a.Key == "StiWeight").Value;

                        var actionColors = StiControlColorCollection.GetActionColors(Element);

                        if ((toolTip == null) && (style != null)) toolTip = CreateToolTip(style, editToolTipString);
                        if (toolTipCreator == null) toolTipCreator = new StiWpfChartToolTipContentCreator();

                        toolTipCreator.Reset();

                        if (value != null) toolTipCreator.Value = value.ToString();
                        if (argument != null) toolTipCreator.Argument = argument.ToString();
                        if (weight != null) toolTipCreator.Weight = weight.ToString();
                        if (seriesColor != null) toolTipCreator.ColorSeries = System.Drawing.ColorTranslator.FromHtml(seriesColor.ToString());
                        // With a weight present the point is shown as argument and weight, so both
                        // values get localized labels in front of them.
                        if (weight != null)
                        {
                            toolTipCreator.Weight = Loc.Get("PropertyMain", "Weight") + ": " + toolTipCreator.Weight;
                            toolTipCreator.Argument = Loc.Get("PropertyMain", "Argument") + ": " + toolTipCreator.Argument;
                        }
                        // The tooltip is closed and reopened only when the content changed or it
                        // was closed, so an unchanged hover leaves it in place; placement follows
                        // the mouse.
                        if (toolTipCreator.IsChanged || !toolTip.IsOpen)
                        {
                            toolTip.IsOpen = false;
                            toolTip.Content = toolTipCreator.Get();
                            toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse;
                            toolTip.IsOpen = true;
                        }

                        return;
                    }
                    catch
                    {
                    }
                }

                // HTML path: clearing the other tooltip modes keeps a later JSON or hyperlink call
                // from treating its content as current.
                hyperlinkTooltipText = null;
                toolTipCreator = null;

                if (this.htmlTooltipText != str)
                {
                    // A new tooltip starts with the interaction's tooltip string as content; an
                    // existing one gets an HTML control for str in the style's text color.
                    if ((toolTip == null) && (style != null)) toolTip = CreateToolTip(style, editToolTipString);
                    else if (toolTip != null && style != null)
                    {
                        toolTip.Content = new StiHtmlToolTipControl(str)
                        {
                            TextColor = StiBrush.ToColor(style.ToolTipTextBrush),
                        };
                    }
                    this.htmlTooltipText = str;
                    this.toolTip.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Shows str as an HTML tooltip, reusing the shared tooltip and clearing the HTML and JSON
        /// tooltip state.
        /// </summary>
        public void ShowHyperlink(string str, MouseEventArgs mouseEventArgs)
        {
            var style = ((Stimulsoft.Report.Chart.StiChartStyle)ChartAtom.Chart.Style).Core;

            htmlTooltipText = null;
            toolTipCreator = null;

            if (toolTip == null)
                toolTip = CreateToolTip(style, str);

            // Content is rebuilt when the link text changed or the tooltip was closed, so repeated
            // hovers over the same link keep the open tooltip.
            if ((this.hyperlinkTooltipText != str) || !this.toolTip.IsOpen)
            {
                this.hyperlinkTooltipText = str;
                this.toolTip.Content = new StiHtmlToolTipControl(str)
                {
                    TextColor = StiBrush.ToColor(style.ToolTipTextBrush),
                };
                this.toolTip.IsOpen = true;
            }
        }

        /// <summary>
        /// Hides the tooltip but keeps it, so the next show reuses the same instance.
        /// </summary>
        public void RemoveToolTip()
        {
            if (this.toolTip != null)
            {
                this.toolTip.IsOpen = false;
            }
        }
        #endregion

        #region Create Tooltip
        /// <summary>
        /// Builds a tooltip styled from the chart style: background, border color, width, dash
        /// pattern, text color and the top-right corner radius, which is used for all corners, with
        /// 10 units of padding.
        /// </summary>
        private StiToolTip CreateToolTip(StiStyleCoreXF style, string toolTipStr)
        {
            var toolTip = new StiToolTip
            {
                Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,

                Content = new StiHtmlToolTipControl(toolTipStr)
                {
                    TextColor = StiBrush.ToColor(style.ToolTipTextBrush),
                },

                Background = style.ToolTipBrush.ToWpfBrush(),
                BorderBrush = StiColorHelper.ToWpfSolidColorBrush(style.ToolTipBorder.Color),
                Foreground = style.ToolTipTextBrush.ToWpfBrush(),

                StrokeThickness = style.ToolTipBorder.Size,
                BorderStyle = StiPenStyleHelper.GetStrokeDashArray(style.ToolTipBorder.Style),
                CornerRadius = style.ToolTipCornerRadius.TopRight,
                Padding = new Thickness(10),
            };

            return toolTip;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The chart-specific views below are casts of the base element, atom and interaction; they
        /// are null when the underlying object is of another type.
        /// </summary>
        internal StiChartElement ChartElement => Element as StiChartElement;

        protected StiWpfChartAtom ChartAtom => Atom as StiWpfChartAtom;

        protected StiChartDashboardInteraction Interaction => ChartElement?.DashboardInteraction as StiChartDashboardInteraction;

        /// <summary>
        /// True when the chart has at least one 3D pie series, the only series the mouse wheel
        /// rotates.
        /// </summary>
        internal bool IsPie3d => ChartAtom.Chart.Series.OfType<StiPie3dSeries>().Count() > 0;

        internal bool IsAxis3d => ChartAtom.Chart.Area is IStiAxisArea3D;

        /// <summary>
        /// The chart takes part in interaction when it has a first argument, a non-null series
        /// meter, or is a heatmap with at least one value.
        /// </summary>
        private bool IsAllowInteractive =>
            ChartElement.Arguments.FirstOrDefault() != null
            || ChartElement.Series != null
            || (ChartElement.IsHeatmapChart && ChartElement.Values.FirstOrDefault() != null);

        private bool IsDrillAvailable => StiDrillDownHelper.IsDrillAvailable(Element);

        private bool IsDrillDownAvailable => StiDrillDownHelper.IsDrillDownAvailable(Element);
        #endregion

        #region Methods
        /// <summary>
        /// Builds the named constants that drill-down parameter expressions can use; returns null
        /// when there is no point data unless allowNull is set.
        /// </summary>
        private Dictionary<string, object> GetConstants(StiWpfChartInteractionResult chartInteraction, bool allowNull = false)
        {
            var interactionData = chartInteraction?.InteractionData;
            if (interactionData == null && !allowNull) return null;

            var constants = new Dictionary<string, object>
            {
                { "Argument", interactionData != null ? interactionData.Argument : "" },
                { "Value", interactionData?.Value },
                { "EndValue", interactionData?.EndValue },
                { "Series", interactionData != null ? interactionData.Series.CoreTitle : "" },
                { "X", interactionData != null ? interactionData.X : "" },
                { "Y", interactionData != null ? interactionData.Y : "" },
                { "SeriesIndex", interactionData != null ? interactionData.PointIndex : 0 },
                { "SeriesColor", interactionData != null ? GetSeriesColor(chartInteraction).ToHex() : ""},
            };

            var dict = constants;
            var oArg = interactionData?.OriginalArgument as object[];
            // With more than one argument, each part of the original argument is also added by
            // position: labels "Region" and "Zone" with values North and East add Argument_Region
            // = North and Argument_Zone = East; a name already present keeps its first value.
            if (oArg?.Length > 1)
            {
                var index = 0;
                oArg.ToList().ForEach(a =>
                {
                    var meter = ChartElement.Arguments[index];
                    var ident = "Argument_" + GetIdentFromArgument(meter, index + 1);
                    if (!dict.ContainsKey(ident))
                        dict.Add(ident, a);
                    index++;
                });
            }

            return dict;
        }

        /// <summary>
        /// Reads a SeriesBrush property by reflection, since the geom type is not known here; a
        /// missing property or a non-StiBrush value gives gray.
        /// </summary>
        private System.Drawing.Color GetSeriesColor(StiWpfChartInteractionResult chartInteraction)
        {
            if (!(chartInteraction.Geom?.GetType()?.GetProperty("SeriesBrush")?.GetValue(chartInteraction.Geom) is StiBrush seriesBrush))
                return System.Drawing.Color.Gray;

            return StiBrush.ToColor(seriesBrush);
        }

        /// <summary>
        /// Builds the suffix for an Argument_ constant: the label with symbols replaced, otherwise
        /// the first argument found in the expression with everything up to its first dot removed
        /// (Orders.Country gives Country), otherwise the 1-based position.
        /// </summary>
        private string GetIdentFromArgument(StiArgumentChartMeter arg, int index)
        {
            if (!string.IsNullOrWhiteSpace(arg.Label))
                return StiCodeDomSerializator.ReplaceSymbols(arg.Label);

            var str = StiExpressionHelper.GetFirstArgumentFromExpression(arg.Expression);
            var pos = str.IndexOf(".");
            if (pos != -1)
                str = str.Substring(pos + 1);

            if (!string.IsNullOrEmpty(str))
                return str;

            return index.ToString();
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Paints the chart, or a placeholder for empty data or no result, over the full control
        /// size; nothing is painted while progress is shown or before an atom exists.
        /// </summary>
        public override void PaintAtom(DrawingContext dc)
        {
            if (this.IsShowProgress || Atom == null) return;

            var atom = (StiWpfChartAtom)Atom;
            // The atom is given the canvas and this control on every paint, along with the current
            // interactivity flag.
            atom.Canvas = canvas;
            atom.InfographicsViewerControl = this;
            atom.IsAllowInteractive = IsAllowInteractive;

            var painter = new StiChartElementWpfPainter();

            var rect = new RectangleD(0, 0, ActualWidth, ActualHeight);
            if (painter.IsEmptyData(Atom.Element, Atom.DataTable))
            {
                // Clearing the canvas removes child visuals left by an earlier chart so they do
                // not overlap the placeholder.
                if (atom.Canvas != null)
                    atom.Canvas.Children.Clear();

                painter.PaintEmptyData(dc, rect, Element);
            }
            else if (painter.IsNoResult(Atom.Element, Atom.DataTable))
            {
                if (atom.Canvas != null)
                    atom.Canvas.Children.Clear();

                painter.PaintNoResult(dc, rect, Element);
            }
            else
            {
                Atom.Location = rect;
                Atom.Paint(dc);
            }
        }

        /// <summary>
        /// Updates the control for a new data table: the child is hidden when there is no result,
        /// and the atom is only moved when the table is unchanged but rebuilt for a different one.
        /// </summary>
        public override void RefreshChild(StiDataTable dataTable)
        {
            if (this.Child != null)
            {
                var painter = new StiElementWpfPainter();
                this.Child.Visibility = painter.IsNoResult(this.Element, dataTable) ? Visibility.Collapsed : Visibility.Visible;
            }

            var rect = GetContentRect();
            // A null table shows the no-result state, while a non-null empty table shows the
            // empty-data state.
            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            if (Atom.DataTable == dataTable)
            {
                Atom.Location = rect;
            }
            else
            {
                Atom = StiWpfElementAtom.Get(rect, Element, dataTable);
            }

            // New data or a new size means new geoms, so the shared hit-test cache must be
            // cleared.
            StiChartElementInteractionHelper.ResetChartGeomCache();
        }
        #endregion

        #region Filters
        /// <summary>
        /// Turns every selected geom that carries an interaction into filter rules; returns null
        /// when the chart is not interactive, and an empty list when nothing is selected.
        /// </summary>
        internal List<StiDataFilterRule> GetFilters(bool isDrillDown = false)
        {
            var contentRect = GetContentRect();
            var zoom = GetZoom();
            var geoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, contentRect, zoom).Where(g => g.Interaction != null);

            if (!IsAllowInteractive || geoms == null) return null;

            var filterList = new List<StiDataFilterRule>();

            geoms.ToList().ForEach(x => filterList.AddRange(StiWpfChartElementFilterHelper.GetElementGeomFilters(ChartElement, x, isDrillDown)));

            return filterList;
        }

        /// <summary>
        /// Writes the selection's filter rules to UserFilters and refreshes the data; the refresh
        /// is skipped when there are no new rules and no existing user filters, since nothing would
        /// change.
        /// </summary>
        private void RefreshFilter()
        {
            var filters = GetFilters();
            if (filters == null) return;

            var filter_is_null = filters == null || filters.Count == 0;
            var userFilter_is_null = ChartElement.UserFilters == null || ChartElement.UserFilters.Count == 0;
            if (filter_is_null && userFilter_is_null)
                return;

            // An empty list here still replaces earlier user filters, which clears the filtering
            // after the last geom is deselected.
            ChartElement.UserFilters = filters;

            RefreshViewerData();
        }

        public override void RemoveFilter()
        {
            RemoveFilter(null);
        }

        /// <summary>
        /// Deselects every geom except skipGeom; with null, everything is deselected.
        /// </summary>
        private void RemoveFilter(IStiGeomInteraction skipGeom)
        {
            var contentRect = GetContentRect();
            var zoom = GetZoom();
            // 3D pie sides and 3D series geoms are matched by hash key instead of by reference, so
            // every geom sharing the clicked one's key stays selected.
            if (skipGeom is StiPie3dMainSideSeriesElementGeom || skipGeom is StiSeriesElementGeom3D)
            {
                var skipKey = ((IStiSeriesElement)skipGeom).GetHashKey();
                var geoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, contentRect, zoom);
                geoms.Where(g => g.GetHashKey() != skipKey).ToList().ForEach(g => g.IsSelected = false);
            }
            else
            {
                var geoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, contentRect, zoom);
                geoms.Where(g => g != skipGeom).ToList().ForEach(g => g.IsSelected = false);
            }
        }

        /// <summary>
        /// Clears the selection on all geoms without touching UserFilters or repainting.
        /// </summary>
        public void ResetGeomSelection()
        {
            var contentRect = GetContentRect();
            var zoom = GetZoom();
            var selectedGeoms = StiChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartElement, contentRect, zoom);
            selectedGeoms.ToList().ForEach(g => g.IsSelected = false);
        }

        /// <summary>
        /// When multi-select is off, only the first selected geom is kept, and the filters and the
        /// drawing are refreshed to match; with multi-select on, nothing changes.
        /// </summary>
        public override void SwitchFilterMultiOption()
        {
            var isMultiSelectedInPrevSessionFilter = StiWpfActionButtonsHelper.GetFilterMultiOption(Element);
            if (isMultiSelectedInPrevSessionFilter)
                return;

            var rect = GetContentRect();
            var zoom = GetZoom();
            var selectedGeoms = StiWpfChartElementInteractionHelper.GetSeriesElementGeomsIsSelected(ChartAtom.Chart, ChartAtom, ChartElement, rect, zoom);
            selectedGeoms.Skip(1).ToList().ForEach(g => g.IsSelected = false);

            RefreshFilter();

            InvalidateVisual();
        }
        #endregion

        #region ChartInteraction
        /// <summary>
        /// Maps each chart element to the geom last hovered over it, so a move to another geom can
        /// raise leave on the old one and enter on the new one.
        /// </summary>
        private Hashtable chartComponentToInteraction = new Hashtable();

        /// <summary>
        /// Clears the geom cache and stops and drops the recall timer; any exception while stopping
        /// is swallowed so disposal continues.
        /// </summary>
        private void ProcessChartInteractionDispose()
        {
            StiChartElementInteractionHelper.ResetChartGeomCache();

            try
            {
                if (chartInteractionRecallTimer != null)
                {
                    chartInteractionRecallTimer.Stop();
                    chartInteractionRecallTimer = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The whole control surface; all hit tests and geom lookups in this class use it as the
        /// chart area.
        /// </summary>
        private RectangleD GetContentRect()
        {
            return new RectangleD(0, 0, ActualWidth, ActualHeight);
        }

        /// <summary>
        /// Fixed at 1, so the scale passed to the hit-test helpers is the UI scale factor alone.
        /// </summary>
        private float GetZoom()
        {
            return 1;
        }

        /// <summary>
        /// Stops replays but keeps the timer and its single Tick handler for reuse.
        /// </summary>
        private void StopRecallTimer()
        {
            if (chartInteractionRecallTimer != null)
                chartInteractionRecallTimer.Stop();
        }

        private void ProcessChartInteractionMouseUp()
        {
            var point = Mouse.GetPosition(this);
            var rect = GetContentRect();

            // The timer is stopped before the hit test, so releasing the button ends replays even
            // when it is released away from any geom.
            StopRecallTimer();

            if (ChartAtom == null) return;

            var zoom = GetZoom();
            var chartInteraction = StiChartElementInteractionHelper.GetInteraction(
                                                          ChartAtom.Chart,
                                                          this.ChartElement,
                                                          rect,
                                                          (float)point.X,
                                                          (float)point.Y,
                                                          out _,
                                                          zoom * (float)StiScaleUI.X);

            if (chartInteraction == null) return;

            var actInteraction = new StiInteractionOptions();
            chartInteraction.InvokeMouseUp(actInteraction);
        }

        /// <summary>
        /// Sends mouse-down to the geom under pts; the geom may ask for the press to be replayed,
        /// in which case the recall timer repeats this call with calledFromTimer set.
        /// </summary>
        private void ProcessChartInteractionMouseDown(Point pts, StiChartElement chartElement, RectangleD rect, bool calledFromTimer)
        {
            var zoom = GetZoom();

            if (ChartAtom == null)
                return;

            var chartInteraction = StiChartElementInteractionHelper.GetInteraction(ChartAtom.Chart, chartElement, rect, (float)pts.X, (float)pts.Y, out var outgeom, zoom * (float)StiScaleUI.X);
            if (chartInteraction == null) return;

            var options = new StiInteractionOptions();

            if (calledFromTimer)
                options.IsRecalled = true;

            // Cell geoms receive the point relative to their own rectangle: a press at (120, 80)
            // on a geom at (100, 50) in a rect at the origin gives (20, 30).
            if (chartInteraction is StiCellGeom cellGeom && outgeom != null)
            {
                var temp = outgeom.GetRect(cellGeom);
                options.MousePoint = new System.Drawing.PointF((float)(pts.X - temp.X - rect.X), (float)(pts.Y - temp.Y - rect.Y));
            }

            chartInteraction.InvokeMouseDown(options);
            // A geom that did not set UpdateContext handled the press fully, so no replay is set
            // up.
            if (!options.UpdateContext) return;

            if (options.RecallEvent)
            {
                // On a real press the timer is created once or stopped, given the geom's recall
                // interval and started; on a timer tick it is only restarted, so the geom can
                // change the interval between replays.
                if (!calledFromTimer)
                {
                    if (chartInteractionRecallTimer == null)
                    {
                        chartInteractionRecallTimer = new DispatcherTimer();
                        chartInteractionRecallTimer.Tick += new EventHandler((object a, EventArgs b) => { ProcessChartInteractionMouseDown(chartInteractionPoint, chartInteractionLatestChart, chartInteractionRect, true); });
                    }
                    else
                        StopRecallTimer();

                    chartInteractionRecallTimer.Interval = TimeSpan.FromMilliseconds((int)options.RecallTime.TotalMilliseconds);
                    // Stores the point, element and rect in fields so each tick replays the same
                    // mouse-down at the position where the button was first pressed, marking the
                    // call as recalled. The handler is added only when the timer is first created.
                    chartInteractionLatestChart = chartElement;
                    chartInteractionPoint = pts;
                    chartInteractionRect = rect;
                    chartInteractionRecallTimer.Start();
                }
                else
                {
                    if (chartInteractionRecallTimer != null)
                    {
                        chartInteractionRecallTimer.Stop();
                        chartInteractionRecallTimer.Interval = TimeSpan.FromMilliseconds((int)options.RecallTime.TotalMilliseconds);
                        chartInteractionRecallTimer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests the mouse position and raises leave on the previously hovered geom and enter
        /// on the new one, returning the tooltip, hyperlink, point data and tooltip position from
        /// that enter.
        /// </summary>
        private StiChartInteractionResult ProcessChartInteractionOldLeaveNewEnter()
        {
            var point = Mouse.GetPosition(this);
            var rect = GetContentRect();

            var chartInteractionResult = new StiChartInteractionResult();

            if (ChartAtom == null)
                return chartInteractionResult;

            var zoom = GetZoom();
            var chartInteraction = StiChartElementInteractionHelper.GetInteraction(
                                                          ChartAtom.Chart,
                                                          this.ChartElement,
                                                          rect,
                                                          (float)point.X,
                                                          (float)point.Y,
                                                          out var geom,
                                                          zoom * (float)StiScaleUI.X);

            var oldChartInteraction = chartComponentToInteraction[this.ChartElement] as IStiGeomInteraction;
            // Moving to another geom, or off the chart, ends any press replay along with the
            // leave; the new geom, possibly null, is stored as the hovered one.
            if (oldChartInteraction != chartInteraction)
            {
                if (oldChartInteraction != null)
                {
                    var optionsLeave = new StiInteractionOptions();
                    oldChartInteraction.InvokeMouseLeave(optionsLeave);
                    this.StopRecallTimer();
                }

                if (chartInteraction != null)
                {
                    var optionsEnter = new StiInteractionOptions();
                    chartInteraction.InvokeMouseEnter(optionsEnter);

                    chartInteractionResult.ToolTipString = optionsEnter.InteractionToolTip;
                    chartInteractionResult.HyperlinkString = optionsEnter.InteractionHyperlink;
                    chartInteractionResult.InteractionData = optionsEnter.SeriesInteractionData;
                    chartInteractionResult.InteractionTooltipPoint = StiChartElementInteractionHelper.GetInteractionTooltipAbsolutePoint((StiCellGeom)chartInteraction, ChartAtom.Chart, ChartElement, rect, zoom * (float)StiScaleUI.X);
                }

                this.chartComponentToInteraction[this.ChartElement] = chartInteraction;
            }
            else if (chartInteraction != null)
            {
                var optionsEnter = new StiInteractionOptions();
                chartInteraction.InvokeMouseEnter(optionsEnter);
                chartInteractionResult.ToolTipString = optionsEnter.InteractionToolTip;
                chartInteractionResult.HyperlinkString = optionsEnter.InteractionHyperlink;
                chartInteractionResult.InteractionData = optionsEnter.SeriesInteractionData;
                chartInteractionResult.InteractionTooltipPoint = StiChartElementInteractionHelper.GetInteractionTooltipAbsolutePoint((StiCellGeom)chartInteraction, ChartAtom.Chart, ChartElement, rect, zoom * (float)StiScaleUI.X);
            }

            return chartInteractionResult;
        }

        /// <summary>
        /// Raises leave on the last hovered geom of this element, if any, and stops replays.
        /// </summary>
        private void ProcessChartInteractionMouseLeave()
        {
            var oldChartInteraction = chartComponentToInteraction[this.ChartElement] as IStiGeomInteraction;
            if (oldChartInteraction == null) return;

            var optionsLeave = new StiInteractionOptions();
            oldChartInteraction.InvokeMouseLeave(optionsLeave);

            this.StopRecallTimer();
        }

        /// <summary>
        /// Sends a click to the geom under the mouse, with selectOnClick deciding whether the click
        /// toggles its selection; with no atom or no hit an empty result is returned, so callers
        /// must check its InteractionData or Geom.
        /// </summary>
        private StiWpfChartInteractionResult ProcessChartInteractionClick(bool selectOnClick)
        {
            var point = Mouse.GetPosition(this);
            var rect = GetContentRect();

            if (ChartAtom == null)
                return new StiWpfChartInteractionResult();

            var zoom = GetZoom();
            // The constant-lines geom type is passed as an extra argument to the hit test.
            var chartInteraction = StiChartElementInteractionHelper.GetInteraction(ChartAtom.Chart, ChartElement, rect, (float)point.X, (float)point.Y, out _, zoom * (float)StiScaleUI.X, typeof(StiConstantLinesGeom));
            if (chartInteraction == null)
                return new StiWpfChartInteractionResult();

            var options = new StiInteractionOptions() { SelectOnClick = selectOnClick };
            chartInteraction.InvokeClick(options);
            // In multi-select mode, a click that deselected a geom also deselects the other geoms
            // it covers.
            ProcessCheckMultiUnSelected(chartInteraction);

            return new StiWpfChartInteractionResult()
            {
                HyperlinkString = options.InteractionHyperlink,
                InteractionData = options.SeriesInteractionData,
                Geom = chartInteraction,
            };
        }

        /// <summary>
        /// Runs only in multi-select mode and only when the clicked series geom ended up
        /// unselected; its filter rules then decide which other selected geoms are deselected.
        /// </summary>
        private void ProcessCheckMultiUnSelected(IStiGeomInteraction chartInteraction)
        {
            var filterMultiOption = StiWpfActionButtonsHelper.GetFilterMultiOption(Element);
            if (!filterMultiOption)
                return;

            if (chartInteraction is IStiSeriesElement serie && !serie.IsSelected)
            {
                var filters = StiWpfChartElementFilterHelper.GetElementGeomFilters(ChartElement, serie, false);
                UnSelectedSeriesElementGeomsByFilter(filters);
            }
        }

        /// <summary>
        /// Starts the recursive deselection from the children of the full chart geom.
        /// </summary>
        private void UnSelectedSeriesElementGeomsByFilter(List<StiDataFilterRule> filters)
        {
            var rect = GetContentRect();
            var zoom = GetZoom();
            var geom = StiWpfChartElementInteractionHelper.GetChartGeom(ChartAtom.Chart, ChartElement, rect, zoom);

            UnSelectedSeriesElementGeomsByFilter(filters, geom.ChildGeoms);
        }

        /// <summary>
        /// Walks the geom tree depth-first; a selected series geom is deselected when each of its
        /// filter rules, compared by string form, appears among the given rules, so a geom with no
        /// rules is always deselected.
        /// </summary>
        private void UnSelectedSeriesElementGeomsByFilter(List<StiDataFilterRule> filters, List<StiCellGeom> geoms)
        {
            if (geoms == null) return;

            foreach (var geomSet in geoms)
            {
                if (geomSet is IStiSeriesElement geomserie && geomserie.IsSelected)
                {
                    var geomFilters = StiWpfChartElementFilterHelper.GetElementGeomFilters(ChartElement, geomserie, false);

                    var allFiltersAreTrue = true;
                    foreach (var geomfilter in geomFilters)
                    {
                        var any = filters.Any(f => f.ToString() == geomfilter.ToString());
                        if (!any)
                        {
                            allFiltersAreTrue = false;
                            break;
                        }
                    }

                    if (allFiltersAreTrue)
                    {
                        geomserie.IsSelected = false;
                    }
                }

                UnSelectedSeriesElementGeomsByFilter(filters, geomSet.ChildGeoms);
            }
        }
        #endregion

        /// <summary>
        /// Captures the dashboard interaction, sets the clipped canvas as the content and wires the
        /// mouse handlers; the element must be a StiChartElement or the cast throws.
        /// </summary>
        public StiWpfChartElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
            interaction = ((StiChartElement)element).DashboardInteraction as StiChartDashboardInteraction;

            canvas = new Canvas { ClipToBounds = true };
            Content = canvas;

            MouseLeftButtonDown += new MouseButtonEventHandler(OnMouseLeftButtonDown);
            MouseDown += new MouseButtonEventHandler(OnMouseDown);
            MouseUp += new MouseButtonEventHandler(OnMouseUp);
            MouseLeave += new MouseEventHandler(OnMouseLeave);
            MouseWheel += new MouseWheelEventHandler(OnMouseWheel);
        }
    }
}
