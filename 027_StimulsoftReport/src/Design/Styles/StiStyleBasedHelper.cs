using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Design.Styles
{
    /// <summary>
    /// The styles on which the style designer bases a new style of a kind: the built-in chart styles for a chart
    /// style, the palette of the cross-tab styles for a cross-tab style. The one last chosen is kept in the
    /// settings as the kind's default.
    /// </summary>
    public static class StiStyleBasedHelper
    {
        /// <summary>
        /// The scale that the WPF designers' style previews are drawn at while set (null: the system's).
        /// </summary>
        public static double? WindowsScaleInternal { get; set; }

        #region class StyleInfo
        public class StyleInfo
        {
            #region Fields
            private readonly Type styleType;
            #endregion

            #region Properties
            /// <summary>
            /// The styles offered to base the new style on.
            /// </summary>
            public List<StiBaseStyle> Styles { get; }
            #endregion

            #region Methods
            public string GetDefaultStyle()
            {
                return StiSettings.GetStr("StiStyleBasedHelper", styleType.Name, string.Empty);
            }

            public void SetDefaultStyle(string styleName)
            {
                StiSettings.Set("StiStyleBasedHelper", styleType.Name, styleName);
                StiSettings.Save();
            }

            /// <summary>
            /// A new style with the settings of the chosen one (the designer names it).
            /// </summary>
            public StiBaseStyle GenerateStyle(StiBaseStyle baseStyle)
            {
                return (StiBaseStyle)baseStyle.Clone();
            }
            #endregion

            public StyleInfo(Type styleType, List<StiBaseStyle> styles)
            {
                this.styleType = styleType;
                this.Styles = styles;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The styles to base a new style of the type on, or null where the type has none.
        /// </summary>
        public static StyleInfo GetInfo(Type styleType, bool isDashboard)
        {
            if (styleType == typeof(StiCrossTabStyle))
            {
                var styles = StiOptions.Designer.CrossTab.StyleColors
                    .Select(color => (StiBaseStyle)new StiCrossTabStyle { Color = color }).ToList();

                return new StyleInfo(styleType, styles);
            }

            if (styleType == typeof(Stimulsoft.Report.StiChartStyle))
            {
                var styles = new List<StiBaseStyle>();
                foreach (var chartStyle in StiOptions.Services.ChartStyles)
                {
                    var chart = new StiChart { Style = (IStiChartStyle)chartStyle.Clone() };
                    var style = new Stimulsoft.Report.StiChartStyle(chartStyle.ToString());
                    style.GetStyleFromComponent(chart, StiStyleElements.All);
                    styles.Add(style);
                }
                return new StyleInfo(styleType, styles);
            }

            return null;
        }

        /// <summary>
        /// The name under which a style is offered: a cross-tab style of the palette has none of its own.
        /// </summary>
        public static string GetStyleName(StiBaseStyle style)
        {
            var crossTabStyle = style as StiCrossTabStyle;
            if (crossTabStyle != null && string.IsNullOrEmpty(crossTabStyle.Name))
                return GetCrossTabStyleName(crossTabStyle);

            return style.Name;
        }

        /// <summary>
        /// The name of an unnamed cross-tab style: the last five colors of the palette are the chart styles 21, 24,
        /// 25, 26 and 27 (from the last), the others and a color out of the palette go by the color's name.
        /// </summary>
        public static string GetCrossTabStyleName(StiCrossTabStyle style)
        {
            var colors = StiOptions.Designer.CrossTab.StyleColors;
            var index = Array.IndexOf(colors, style.Color);
            var fromLast = colors.Length - 1 - index;

            if (index == -1 || fromLast >= 5)
                return style.Color.Name;

            var numbers = new[] { 21, 24, 25, 26, 27 };
            return StiLocalization.Get("Chart", "Style") + numbers[fromLast];
        }
        #endregion
    }
}
