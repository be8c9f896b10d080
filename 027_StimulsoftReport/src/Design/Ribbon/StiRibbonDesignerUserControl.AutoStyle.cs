/*
 * Picks a built-in style whose identifier matches the current dashboard page's style, for one kind
 * of dashboard element, and refreshes the report-level ribbon buttons. GetAutoStyle reads the
 * page's style ident once. It then takes the branch for the first true flag in a fixed order and
 * searches that element kind's style list from StiOptions.Services, falling back to the list's
 * first entry. RefreshReport asks StiActions.Report.States about the current Designer and copies
 * the answers onto ribbon items. Both methods read Designer, and GetAutoStyle only returns a style
 * when the current page implements IStiDashboardElementStyle.
 */
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl : UserControl, Base.Drawing.IStiVisualThemeControl
    {
        #region Style
        /// <summary>
        /// The flags are tested in the order gauge, chart, map, indicator, control, progress, table
        /// or table UI, pivot, cards, and only the first true one counts. For example, passing both
        /// the gauge and chart flags as true returns a gauge style. If every flag is false, no
        /// branch runs and null is returned.
        /// </summary>
        private StiBaseStyle GetAutoStyle(bool isGaugeElementOnly, bool isChartElementOnly, bool isMapRegionElementOnly, bool isIndicatorElement, bool isControlElement, bool isProgressElement, bool isTableElementOnly, bool isPivotElementOnly, bool isCardsElementOnly, bool isTableUIOnly)
        {
            StiBaseStyle style = null;

            // A page that does not implement IStiDashboardElementStyle makes the method return
            // null at once, before any style list is read.
            var dash = Designer.Report.GetCurrentPage() as IStiDashboardElementStyle;
            if (dash == null)
            {
                return null;
            }
            StiElementStyleIdent elementStyle = dash.Style;

            if (isGaugeElementOnly)
            {
                // Gauge, chart and map styles are filtered by AllowDashboard in both the search
                // and the fallback. A style without that flag is never returned, even when its
                // StyleIdent matches.
                foreach (StiGaugeStyleXF gaugeStyleIF in StiOptions.Services.GaugeStyles.Where(x => x.AllowDashboard))
                {
                    if (gaugeStyleIF.StyleIdent == elementStyle)
                    {
                        style = gaugeStyleIF;
                        break;
                    }
                }
                if (style == null)
                {
                    // When no dashboard-allowed gauge style matches the page ident, the first
                    // allowed one is used. If none is allowed, the result stays null.
                    style = StiOptions.Services.GaugeStyles.Where(x => x.AllowDashboard).FirstOrDefault();
                }
            }
            else if (isChartElementOnly)
            {
                foreach (Stimulsoft.Report.Chart.StiChartStyle chartStyle in StiOptions.Services.ChartStyles.Where(x => x.AllowDashboard))
                {
                    if (chartStyle.StyleIdent == elementStyle)
                    {
                        style = chartStyle;
                        break;
                    }
                }
                if (style == null)
                {
                    style = StiOptions.Services.ChartStyles.Where(x => x.AllowDashboard).FirstOrDefault();
                }
            }
            else if (isMapRegionElementOnly)
            {
                foreach (StiMapStyleFX mapStyle in StiOptions.Services.MapStyles.Where(x => x.AllowDashboard))
                {
                    if (mapStyle.StyleIdent == elementStyle)
                    {
                        style = mapStyle;
                        break;
                    }
                }
                if (style == null)
                {
                    style = StiOptions.Services.MapStyles.Where(x => x.AllowDashboard).FirstOrDefault();
                }
            }
            else if (isIndicatorElement)
            {
                // The dashboard element lists (indicator, control, progress, table, pivot, cards)
                // are not filtered by AllowDashboard. They are matched on Ident rather than
                // StyleIdent.
                foreach (StiIndicatorElementStyle indicatorStyle in StiOptions.Services.Dashboards.IndicatorStyles)
                {
                    if (indicatorStyle.Ident == elementStyle)
                    {
                        style = indicatorStyle;
                        break;
                    }
                }
                if (style == null)
                {
                    // The fallback is the first indicator style in the list, or null when the list
                    // is empty. The later branches follow the same pattern.
                    style = StiOptions.Services.Dashboards.IndicatorStyles.FirstOrDefault();
                }
            }
            else if (isControlElement)
            {
                foreach (StiControlElementStyle controlStyle in StiOptions.Services.Dashboards.ControlStyles)
                {
                    if (controlStyle.Ident == elementStyle)
                    {
                        style = controlStyle;
                        break;
                    }
                }
                if (style == null)
                {
                    style = StiOptions.Services.Dashboards.ControlStyles.FirstOrDefault();
                }
            }
            else if (isProgressElement)
            {
                foreach (StiProgressElementStyle progressStyle in StiOptions.Services.Dashboards.ProgressStyles)
                {
                    if (progressStyle.Ident == elementStyle)
                    {
                        style = progressStyle;
                        break;
                    }
                }
                if (style == null)
                {
                    style = StiOptions.Services.Dashboards.ProgressStyles.FirstOrDefault();
                }
            }
            else if (isTableElementOnly || isTableUIOnly)
            {
                foreach (StiTableElementStyle tableStyle in StiOptions.Services.Dashboards.TableStyles)
                {
                    if (tableStyle.Ident == elementStyle)
                    {
                        style = tableStyle;
                        break;
                    }
                }
                if (style == null)
                {
                    style = StiOptions.Services.Dashboards.TableStyles.FirstOrDefault();
                }
            }
            else if (isPivotElementOnly)
            {
                foreach (StiPivotElementStyle pivotStyle in StiOptions.Services.Dashboards.PivotStyles)
                {
                    if (pivotStyle.Ident == elementStyle)
                    {
                        style = pivotStyle;
                        break;
                    }
                }
                if (style == null)
                {
                    style = StiOptions.Services.Dashboards.PivotStyles.FirstOrDefault();
                }
            }
            else if (isCardsElementOnly)
            {
                foreach (StiCardsElementStyle cardsStyle in StiOptions.Services.Dashboards.CardsStyles)
                {
                    if (cardsStyle.Ident == elementStyle)
                    {
                        style = cardsStyle;
                        break;
                    }
                }
                if (style == null)
                {
                    style = StiOptions.Services.Dashboards.CardsStyles.FirstOrDefault();
                }
            }

            // Whichever branch ran, the caller receives the result typed as StiBaseStyle.
            return style;
        }
        #endregion

        #region Methods
        public virtual void RefreshReport()
        {
            // The chained assignment gives all five report buttons the single enabled state
            // returned by one GetReportEnabled call.
            biReportOptions.Enabled = biPreviewSettings.Enabled = biExportSettings.Enabled = biGlobalization.Enabled = biReportProperties.Enabled = StiActions.Report.States.GetReportEnabled(Designer);

            // Markers are set independently of the enabled state, so a button's marker is assigned
            // even when the button is disabled.
            biPreviewSettings.ShowMarker = StiActions.Report.States.GetPreviewSettingsMarked(Designer);
            biExportSettings.ShowMarker = StiActions.Report.States.GetExportSettingsMarked(Designer);
            biGlobalization.ShowMarker = StiActions.Report.States.GetGlobalizationMarked(Designer);

            // The dialog launcher's visibility follows the report enabled state, obtained here
            // through a second GetReportEnabled call.
            ribbonBarReport.DialogLauncherVisible = StiActions.Report.States.GetReportEnabled(Designer);
        }
        #endregion
    }
}
