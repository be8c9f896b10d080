/*
 * A plain mutable holder with no behavior, so every value is whatever its creator assigns.
 */
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Gauge;

namespace ObtaFen.Styles
{
    internal sealed class StiShowMoreInfo
    {
        #region Properties

        public bool IsCrossTabOnly { get; set; }

        public bool IsChartOnly { get; set; }

        public bool IsGaugeOnly { get; set; }

        public bool IsMapOnly { get; set; }

        public bool IsDialogOnly { get; set; }

        public bool IsTableOnly { get; set; }

        public bool IsCompsOnly { get; set; }

        public StiBaseStyle SelectedStyle { get; set; }

        public List<StiBaseStyle> Styles { get; set; }

        /// <summary>
        /// Nullable, so it can stay unset (null), unlike the bool flags, which default to false.
        /// </summary>
        public StiGaugeType? GaugeType { get; set; }

        #endregion
    }
}
