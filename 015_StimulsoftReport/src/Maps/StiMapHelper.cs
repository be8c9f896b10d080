using System.Drawing;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// What the map component and its painters share: the map a new map shows, the colors of the regions, the
    /// short text of an ISO code.
    /// </summary>
    public static class StiMapHelper
    {
        #region Properties
        /// <summary>
        /// Gets or sets the map that a new map component shows.
        /// </summary>
        public static string DefaultMapId { get; set; } = "USA";
        #endregion

        #region Methods
        /// <summary>
        /// The colors the regions of a map get in turn.
        /// </summary>
        public static Color[] GetColors()
        {
            return new[]
            {
                Color.FromArgb(35, 154, 218), Color.FromArgb(236, 85, 66), Color.FromArgb(143, 189, 65),
                Color.FromArgb(251, 177, 37), Color.FromArgb(123, 90, 172), Color.FromArgb(27, 188, 156),
                Color.FromArgb(232, 126, 4), Color.FromArgb(52, 73, 94)
            };
        }

        /// <summary>
        /// A map of the default map on the page of a new report, for the map styles' previews (drawn at the page's zoom).
        /// </summary>
        public static StiMap GetMapSample()
        {
            var report = new StiReport();
            var map = GetMapSample(report, DefaultMapId);
            report.Pages[0].Components.Add(map);
            return map;
        }

        /// <summary>
        /// A map of the ident for the style galleries' samples, in the report given (a new one where none is).
        /// </summary>
        public static StiMap GetMapSample(StiReport report, string mapIdent)
        {
            if (report == null)
                report = new StiReport();

            var map = new StiMap { MapIdent = mapIdent };
            map.Report = report;
            return map;
        }

        /// <summary>
        /// The short text of an ISO code: the part after its country ("US-CA" gives "CA").
        /// </summary>
        public static string PrepareIsoCode(string isoCode)
        {
            if (string.IsNullOrEmpty(isoCode)) return isoCode;
            var index = isoCode.IndexOf('-');
            return index >= 0 ? isoCode.Substring(index + 1) : isoCode;
        }
        #endregion
    }
}
