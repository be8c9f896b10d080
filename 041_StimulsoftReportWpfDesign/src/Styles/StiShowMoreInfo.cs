/*
 * A plain property bag holding a style list, the selected style and flags named for component
 * kinds; the shown code gives it no logic.
 */
using System.Collections.Generic;

namespace Stimulsoft.Report.WpfDesign.Styles
{
    internal sealed class StiShowMoreInfo
    {
        public bool IsCrossTabOnly { get; set; }

        public bool IsChartOnly { get; set; }

        public bool IsGaugeOnly { get; set; }

        public bool IsMapOnly { get; set; }

        public bool IsDialogOnly { get; set; }

        public bool IsTableOnly { get; set; }

        public bool IsCompsOnly { get; set; }

        public StiBaseStyle SelectedStyle { get; set; }

        public List<StiBaseStyle> Styles { get; set; }
    }
}
