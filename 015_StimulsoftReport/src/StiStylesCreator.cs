#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Makes a collection of styles of one color for the bands of a report: a style for each kind of band chosen (the
    /// report title and summary, page header and footer, and, at each nested level, the group headers and footers,
    /// headers, data and footers), each applied by its placement condition. Headers take the color, footers a light
    /// tint of it, the titles its text color; the nested factor sets how much the color changes from level to level.
    /// </summary>
    public class StiStylesCreator
    {
        #region Fields
        private readonly IEnumerable<StiBaseStyle> existingStyles;
        #endregion

        #region Properties
        public bool ShowBorders { get; set; } = true;

        public int MaxNestedLevel { get; set; } = 1;

        public StiNestedFactor NestedFactor { get; set; } = StiNestedFactor.Normal;

        public bool ShowReportTitles { get; set; } = true;

        public bool ShowReportSummaries { get; set; } = true;

        public bool ShowPageHeaders { get; set; } = true;

        public bool ShowPageFooters { get; set; } = true;

        public bool ShowGroupHeaders { get; set; } = true;

        public bool ShowGroupFooters { get; set; } = true;

        public bool ShowHeaders { get; set; } = true;

        public bool ShowDatas { get; set; } = true;

        public bool ShowFooters { get; set; } = true;

        /// <summary>
        /// Low changes the color most from level to level, High least.
        /// </summary>
        private float ColorFactor => NestedFactor == StiNestedFactor.Low ? 1.5f : NestedFactor == StiNestedFactor.Normal ? 1f : 0.5f;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the styles of the collection (their names start with the collection's name and are new among the
        /// existing styles).
        /// </summary>
        public List<StiBaseStyle> CreateStyles(string collectionName, Color baseColor)
        {
            var styles = new List<StiBaseStyle>();
            var isLight = (baseColor.R + baseColor.G + baseColor.B) / 3f > 150;
            var textColor = isLight ? StiColorUtils.Dark(baseColor, 200) : baseColor;
            var borderColor = StiColorUtils.Dark(baseColor, (byte)(100 * ColorFactor));

            if (ShowReportTitles)
                styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.ReportTitle, 0, Color.Transparent, textColor, 14, false, borderColor));

            if (ShowReportSummaries)
                styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.ReportSummary, 0, Color.Transparent, textColor, 10, false, borderColor));

            if (ShowPageHeaders)
                styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.PageHeader, 0, Color.Transparent, textColor, 10, false, borderColor));

            if (ShowPageFooters)
                styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.PageFooter, 0, Color.Transparent, textColor, 8, false, borderColor));

            for (var level = 1; level <= Math.Max(1, MaxNestedLevel); level++)
            {
                var levelColor = StiColorUtils.Light(baseColor, (byte)Math.Min(255, (level - 1) * 30 * ColorFactor));
                var levelTextColor = (levelColor.R + levelColor.G + levelColor.B) / 3f > 150 ? StiColorUtils.Dark(levelColor, 200) : Color.White;
                var footerColor = StiColorUtils.Light(levelColor, (byte)Math.Min(255, 20 * ColorFactor + 100));

                if (ShowGroupHeaders)
                    styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.GroupHeader, level, levelColor, levelTextColor, 10, true, borderColor));

                if (ShowHeaders)
                    styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.Header, level, levelColor, levelTextColor, 9, true, borderColor));

                if (ShowDatas)
                    styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.Data, level, Color.White, Color.Black, 8, false, borderColor));

                if (ShowFooters)
                    styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.Footer, level, footerColor, Color.Black, 9, true, borderColor));

                if (ShowGroupFooters)
                    styles.Add(CreateStyle(collectionName, StiStyleComponentPlacement.GroupFooter, level, footerColor, Color.Black, 9, true, borderColor));
            }

            return styles;
        }

        private StiStyle CreateStyle(string collectionName, StiStyleComponentPlacement placement, int level,
            Color backColor, Color textColor, float fontSize, bool bold, Color borderColor)
        {
            var name = $"{collectionName}_{placement}{(level > 1 ? level.ToString() : string.Empty)}";
            var style = new StiStyle(GetNewName(name))
            {
                CollectionName = collectionName,
                Description = StiLocalization.Get("Components", "Sti" + placement + "Band"),
                Brush = new StiSolidBrush(backColor),
                TextBrush = new StiSolidBrush(textColor),
                Font = new Font("Arial", fontSize, bold ? FontStyle.Bold : FontStyle.Regular),
                Border = ShowBorders
                    ? new StiBorder(StiBorderSides.All, borderColor, 1, StiPenStyle.Solid)
                    : new StiBorder()
            };

            var type = level > 0 ? StiStyleConditionType.Placement | StiStyleConditionType.PlacementNestedLevel : StiStyleConditionType.Placement;
            style.Conditions.Add(new StiStyleCondition(type,
                StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo,
                StiStyleConditionOperation.EqualTo, StiStyleConditionOperation.EqualTo,
                placement, Math.Max(1, level), StiStyleComponentType.Text, StiStyleLocation.None, string.Empty));

            createdNames.Add(style.Name);
            return style;
        }

        private readonly HashSet<string> createdNames = new HashSet<string>();

        private string GetNewName(string name)
        {
            var names = new HashSet<string>(existingStyles.Select(s => s.Name).Concat(createdNames));
            if (!names.Contains(name)) return name;

            var index = 2;
            while (names.Contains(name + index)) index++;
            return name + index;
        }
        #endregion

        #region this
        /// <summary>
        /// Makes styles whose names are new among the report's styles.
        /// </summary>
        public StiStylesCreator(StiReport report) : this(report?.Styles.ToList() ?? new List<StiBaseStyle>())
        {
        }

        /// <summary>
        /// Makes styles whose names are new among the styles given (the style designer's).
        /// </summary>
        public StiStylesCreator(IEnumerable<StiBaseStyle> existingStyles)
        {
            this.existingStyles = existingStyles ?? new List<StiBaseStyle>();
        }
        #endregion
    }
}
