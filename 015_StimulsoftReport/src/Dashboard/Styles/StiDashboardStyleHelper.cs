using System.Drawing;
using System.Linq;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Surface;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// Gives the colors and fonts of dashboard elements from their styles.
    /// </summary>
    public static class StiDashboardStyleHelper
    {
        #region Methods
        /// <summary>
        /// The font that the element draws a part with: the styles of the elements set colors, not
        /// fonts, so the font of the part is kept.
        /// </summary>
        public static Font GetElementFontFromStyle(IStiElement element, Font font)
        {
            return font;
        }

        /// <summary>
        /// The font of the element (its own font), Arial 10 where it has none.
        /// </summary>
        public static Font GetFont(IStiElement element)
        {
            return (element as IStiFont)?.Font ?? new Font("Arial", 10);
        }

        /// <summary>
        /// The color of the lines that part a control element (the number box's box from its buttons): that of its
        /// control style.
        /// </summary>
        public static Color GetDialogSeparatorColor(IStiElement element)
        {
            return GetControlStyle(element).SeparatorColor;
        }

        /// <summary>
        /// The color of the placeholder that an element draws where it has no data (the empty scale of a
        /// gauge): the separator color of its control style; its text takes the style's glyph color.
        /// </summary>
        public static Color GetDataEmptyColor(IStiElement element)
        {
            return GetControlStyle(element).SeparatorColor;
        }

        public static Color GetDataEmptyForeColor(IStiElement element)
        {
            return GetControlStyle(element).GlyphColor;
        }

        /// <summary>
        /// The back color of a part of the element under the mouse: the hot back color of its control style.
        /// </summary>
        public static Color GetHotBackColor(IStiElement element)
        {
            return GetControlStyle(element).HotBackColor;
        }

        /// <summary>
        /// The font of the element (see GetFont).
        /// </summary>
        public static Font GetElementFontFromStyle(IStiElement element)
        {
            return GetFont(element);
        }

        /// <summary>
        /// The back color of the element: its own where it sets one, else the color of its style part,
        /// else white. Without opacity the color is made solid.
        /// </summary>
        public static Color GetBackColor(IStiElement element, Color? styleColor = null, bool allowOpacity = true)
        {
            var color = (element as IStiBackColor)?.BackColor ?? Color.Transparent;
            if (color.A == 0)
                color = styleColor ?? Color.White;

            return allowOpacity || color.A == 255 ? color : Color.FromArgb(255, color);
        }

        /// <summary>
        /// The fore color of the element: its own where it sets one, else the color of its style part
        /// where that is set, else black.
        /// </summary>
        public static Color GetForeColor(IStiElement element, Color? styleColor, bool allowOpacity)
        {
            var color = GetForeColor(element, styleColor);
            return allowOpacity || color.A == 255 ? color : Color.FromArgb(255, color);
        }

        /// <summary>
        /// As above; with allowExpression a color that an expression of the element gives for its ForeColor comes first.
        /// </summary>
        public static Color GetForeColor(IStiElement element, Color? styleColor, bool allowOpacity, bool allowExpression)
        {
            var color = allowExpression ? App.StiAppColorParser.GetForeColor(element, Color.Transparent) : Color.Transparent;
            if (color.A == 0)
                return GetForeColor(element, styleColor, allowOpacity);

            return allowOpacity || color.A == 255 ? color : Color.FromArgb(255, color);
        }

        public static Color GetForeColor(IStiElement element, Color? styleColor = null)
        {
            var color = (element as IStiForeColor)?.ForeColor ?? Color.Transparent;
            if (color.A > 0)
                return color;

            return styleColor != null && styleColor.Value.A > 0 ? styleColor.Value : Color.Black;
        }

        /// <summary>
        /// The fore color of the element's title (as its painter draws the title).
        /// </summary>
        public static Color GetTitleForeColor(IStiElement element)
        {
            return GetForeColor(element, (element as IStiTitleElement)?.Title?.ForeColor);
        }

        /// <summary>
        /// The back color of the dashboard: its own where it sets one, else white.
        /// </summary>
        public static Color GetDashboardBackColor(IStiSurface dashboard)
        {
            return GetDashboardBackColor(dashboard as IStiDashboard, true);
        }

        public static Color GetDashboardBackColor(IStiDashboard dashboard, bool allowOpacity)
        {
            var color = (dashboard as IStiBackColor)?.BackColor ?? Color.Transparent;
            if (color.A == 0)
                color = Color.White;

            return allowOpacity || color.A == 255 ? color : Color.FromArgb(255, color);
        }

        /// <summary>
        /// The style of the element: its own, or, where it takes the dashboard's (Auto), the style of
        /// its dashboard; a dashboard that sets none has the blue style.
        /// </summary>
        public static StiElementStyleIdent GetStyle(IStiElement element)
        {
            var style = (element as IStiDashboardElementStyle)?.Style ?? StiElementStyleIdent.Auto;
            if (style == StiElementStyleIdent.Auto && (element as StiComponent)?.Page is IStiDashboardElementStyle dashboard && dashboard != element)
                style = dashboard.Style;

            return style == StiElementStyleIdent.Auto ? StiElementStyleIdent.Blue : style;
        }

        /// <summary>
        /// The control style of the element's style (see GetStyle); a null element has the blue style.
        /// </summary>
        public static StiControlElementStyle GetControlStyle(IStiElement element)
        {
            return StiControlElementStyle.Get(GetStyle(element));
        }

        public static bool IsDarkStyle(IStiElement element)
        {
            return IsDarkStyle(GetStyle(element));
        }

        /// <summary>
        /// Whether the style draws light text on dark backs.
        /// </summary>
        public static bool IsDarkStyle(StiElementStyleIdent style)
        {
            switch (style)
            {
                case StiElementStyleIdent.Dark:
                case StiElementStyleIdent.Black:
                case StiElementStyleIdent.DarkTransparent:
                case StiElementStyleIdent.DarkTurquoise:
                case StiElementStyleIdent.Office2013DarkBlue:
                    return true;

                default:
                    return false;
            }
        }
        #endregion

        #region Methods.Report styles
        /// <summary>
        /// The gauge style of an element: the dark gauge style where the element's style is dark, else the blue one.
        /// </summary>
        public static Stimulsoft.Report.Gauge.IStiGaugeStyle GetGaugeStyle(IStiElement element)
        {
            return IsDarkStyle(element)
                ? new Stimulsoft.Report.Gauge.StiGaugeStyleXF27()
                : new Stimulsoft.Report.Gauge.StiGaugeStyleXF25();
        }

        /// <summary>
        /// The chart style of a dashboard style (the one chart style of the dashboards, StiStyle29).
        /// </summary>
        public static IStiChartStyle GetChartStyle(StiElementStyleIdent style)
        {
            return new StiStyle29();
        }

        /// <summary>
        /// A report chart style with the colors of the chart style (of a chart element: the style designer makes a
        /// report style of it).
        /// </summary>
        public static StiBaseStyle GetCopyChartStyle(IStiChartStyle chartStyle, IStiChartElement element)
        {
            var core = chartStyle.Core;
            return new StiChartStyle
            {
                Brush = core.ChartBrush,
                StyleColors = core.StyleColors,
                BasicStyleColor = core.BasicStyleColor,
                ChartAreaBrush = core.ChartAreaBrush,
                ChartAreaBorderColor = core.ChartAreaBorderColor,
                SeriesLabelsColor = core.SeriesLabelsColor,
                SeriesLabelsBrush = core.SeriesLabelsBrush,
                SeriesLabelsBorderColor = core.SeriesLabelsBorderColor,
                SeriesBorderColor = core.SeriesBorderColor,
                AxisLineColor = core.AxisLineColor,
                AxisLabelsColor = core.AxisLabelsColor,
                AxisTitleColor = core.AxisTitleColor,
                GridLinesColor = core.GridLinesColor,
                InterlacingBrush = core.InterlacingBrush,
                LegendBrush = core.LegendBrush,
                LegendLabelsColor = core.LegendLabelsColor,
                LegendBorderColor = core.LegendBorderColor,
                TitleColor = core.TitleColor
            };
        }

        /// <summary>
        /// The style of a table element: the report table style it names (Custom), else its built-in style.
        /// </summary>
        public static StiTableElementStyle GetTableStyle(IStiTableElement table)
        {
            return GetTableStyle((object)table);
        }

        /// <summary>
        /// The style of a table of an app's screen: the report table style it names (Custom), else its built-in style.
        /// </summary>
        public static StiTableElementStyle GetTableStyle(App.IStiTableUI table)
        {
            return GetTableStyle((object)table);
        }

        /// <summary>
        /// The style of the grid that shows an element's data (the viewer's view data window): the table style the
        /// element names (Custom), else the built-in one of its style.
        /// </summary>
        public static StiTableElementStyle GetStyleForDataViewTable(IStiElement element)
        {
            return GetTableStyle(element);
        }

        /// <summary>
        /// The built-in map style that stands for the style of a region map element (Style25 where none does).
        /// </summary>
        public static Maps.StiMapStyleIdent GetMapStyleIdent(IStiElement element)
        {
            var style = GetStyle(element);
            return System.Enum.GetValues(typeof(Maps.StiMapStyleIdent)).Cast<Maps.StiMapStyleIdent>()
                .Where(i => new Maps.StiMapStyleFX(i).StyleIdent == style).DefaultIfEmpty(Maps.StiMapStyleIdent.Style25).First();
        }

        /// <summary>
        /// The style of a pivot table element: the built-in one of its style.
        /// </summary>
        public static StiPivotElementStyle GetPivotTableStyle(IStiPivotTableElement pivot)
        {
            return new StiPivotElementStyle(GetStyleIdent(pivot));
        }

        private static StiTableElementStyle GetTableStyle(object table)
        {
            var reportStyle = GetCustomStyle<StiTableStyle>(table);
            return reportStyle != null ? new StiCustomTableElementStyle(reportStyle) : new StiTableElementStyle(GetStyleIdent(table));
        }

        /// <summary>
        /// The style of a cards element: the report cards style it names (Custom), else its built-in style.
        /// </summary>
        public static StiCardsElementStyle GetCardsStyle(IStiCardsElement element)
        {
            var reportStyle = GetCustomStyle<StiCardsStyle>(element);
            return reportStyle != null ? new StiCustomCardsElementStyle(reportStyle) : new StiCardsElementStyle(GetStyleIdent(element));
        }

        /// <summary>
        /// A report table style with the colors of the table element's style.
        /// </summary>
        public static StiBaseStyle GetCopyTableStyle(IStiTableElement table, StiTableElementStyle style)
        {
            return GetCopyTableStyle(style);
        }

        /// <summary>
        /// A report table style with the colors of the screen table's style.
        /// </summary>
        public static StiBaseStyle GetCopyTableStyle(App.IStiTableUI table, StiTableElementStyle style)
        {
            return GetCopyTableStyle(style);
        }

        private static StiBaseStyle GetCopyTableStyle(StiTableElementStyle style)
        {
            if (style is StiCustomTableElementStyle custom)
                return (StiBaseStyle)custom.TableStyle.Clone();

            var colors = StiControlElementStyle.Get(style.Ident);
            return new StiTableStyle
            {
                HeaderColor = colors.SelectedBackColor,
                FooterColor = colors.SelectedBackColor,
                DataColor = colors.BackColor,
                GridColor = colors.SeparatorColor
            };
        }

        /// <summary>
        /// A report cards style with the colors of the element's style.
        /// </summary>
        public static StiBaseStyle ConvertToReportCardsStyle(IStiCardsElement element)
        {
            var colors = GetControlStyle(element);
            return GetCustomStyle<StiCardsStyle>(element) ?? new StiCardsStyle
            {
                BackColor = colors.BackColor,
                ForeColor = colors.ForeColor,
                LineColor = colors.SeparatorColor,
                SeriesColors = new[] { colors.SelectedBackColor, Color.FromArgb(160, colors.SelectedBackColor), Color.FromArgb(90, colors.SelectedBackColor) }
            };
        }

        /// <summary>
        /// A report gauge style with the colors of the element's style.
        /// </summary>
        public static StiBaseStyle ConvertToReportGaugeStyle(IStiGaugeElement element)
        {
            var colors = GetControlStyle(element);
            return GetCustomStyle<StiGaugeStyle>(element) ?? new StiGaugeStyle
            {
                Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(colors.BackColor),
                BorderColor = colors.SeparatorColor,
                TickLabelMajorTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(colors.ForeColor)
            };
        }

        /// <summary>
        /// A report cross-tab style of the pivot table's color.
        /// </summary>
        public static StiBaseStyle ConvertToReportPivotTableStyle(IStiPivotTableElement element)
        {
            return GetCustomStyle<StiCrossTabStyle>(element) ?? new StiCrossTabStyle { Color = GetControlStyle(element).SelectedBackColor };
        }

        /// <summary>
        /// A report indicator style: a rising value takes the accent of the element's style.
        /// </summary>
        public static StiBaseStyle ConvertToReportIndicatorStyle(IStiIndicatorElement element)
        {
            return GetCustomStyle<StiIndicatorStyle>(element) ?? new StiIndicatorStyle { PositiveColor = GetControlStyle(element).SelectedBackColor };
        }

        /// <summary>
        /// The style of an indicator element: the report indicator style it names (Custom), else its built-in style.
        /// </summary>
        public static StiIndicatorElementStyle GetIndicatorStyle(IStiIndicatorElement element)
        {
            var reportStyle = GetCustomStyle<StiIndicatorStyle>(element);
            return reportStyle != null ? new StiCustomIndicatorElementStyle(reportStyle) : new StiIndicatorElementStyle(GetStyle(element));
        }

        /// <summary>
        /// The style of a progress element: the report progress style it names (Custom), else its built-in style.
        /// </summary>
        public static StiProgressElementStyle GetProgressStyle(IStiProgressElement element)
        {
            var reportStyle = GetCustomStyle<StiProgressStyle>(element);
            return reportStyle != null ? new StiCustomProgressElementStyle(reportStyle) : new StiProgressElementStyle(GetStyle(element));
        }

        /// <summary>
        /// A report progress style with the colors of the element's style.
        /// </summary>
        public static StiBaseStyle ConvertToReportProgressStyle(IStiProgressElement element)
        {
            var colors = GetControlStyle(element);
            return GetCustomStyle<StiProgressStyle>(element) ?? new StiProgressStyle
            {
                TrackColor = colors.SeparatorColor,
                BandColor = colors.SelectedBackColor,
                ForeColor = colors.ForeColor,
                BackColor = colors.BackColor
            };
        }

        /// <summary>
        /// A report map style with the colors of the element's style.
        /// </summary>
        public static StiBaseStyle ConvertToReportRegionMapStyle(IStiRegionMapElement element)
        {
            var colors = GetControlStyle(element);
            return GetCustomStyle<StiMapStyle>(element) ?? new StiMapStyle
            {
                BackColor = colors.BackColor,
                ForeColor = colors.ForeColor,
                IndividualColor = colors.SelectedBackColor,
                LabelForeground = colors.ForeColor
            };
        }

        /// <summary>
        /// A report dialog style with the back and text colors of the element's style.
        /// </summary>
        public static StiBaseStyle ConvertToReportControlStyle(IStiControlElement element)
        {
            var colors = GetControlStyle(element);
            return GetCustomStyle<StiDialogStyle>(element) ?? new StiDialogStyle { BackColor = colors.BackColor, ForeColor = colors.ForeColor };
        }

        /// <summary>
        /// A copy of the report style of the kind that the element names (Custom); null where it names none.
        /// </summary>
        private static T GetCustomStyle<T>(object element) where T : StiBaseStyle
        {
            var elementStyle = element as IStiDashboardElementStyle;
            if (elementStyle?.Style != StiElementStyleIdent.Custom || string.IsNullOrEmpty(elementStyle.CustomStyleName)) return null;

            var report = (element as StiComponent)?.Report;
            var style = report?.Styles.ToList().FirstOrDefault(s => s is T && s.Name == elementStyle.CustomStyleName);
            return (T)style?.Clone();
        }

        private static StiElementStyleIdent GetStyleIdent(object element)
        {
            if (element is IStiElement dashboardElement)
                return GetStyle(dashboardElement);

            var style = (element as IStiDashboardElementStyle)?.Style ?? StiElementStyleIdent.Auto;
            return style == StiElementStyleIdent.Auto || style == StiElementStyleIdent.Custom ? StiElementStyleIdent.Blue : style;
        }
        #endregion
    }
}