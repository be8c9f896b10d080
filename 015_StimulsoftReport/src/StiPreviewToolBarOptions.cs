using System.ComponentModel;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The options of the toolbar of the viewer for a report: the icon set its buttons are drawn
    /// and the dashboard viewer's buttons are drawn with; null follows the theme of the program.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class StiPreviewToolBarOptions
    {
        /// <summary>
        /// Gets or sets the icon set of the buttons of the report viewer.
        /// </summary>
        [DefaultValue(null)]
        public StiViewerUIIconSet? ReportIconSet { get; set; }

        /// <summary>
        /// Gets or sets the icon set of the buttons of the dashboard viewer.
        /// </summary>
        [DefaultValue(null)]
        public StiDashboardViewerUIIconSet? DashboardIconSet { get; set; }

        /// <summary>
        /// Gets or sets where the dashboard viewer's toolbar puts its buttons, and whether it lists them in reverse.
        /// </summary>
        [DefaultValue(StiHorAlignment.Left)]
        public StiHorAlignment DashboardToolbarHorAlignment { get; set; } = StiHorAlignment.Left;

        [DefaultValue(false)]
        public bool DashboardToolbarReverse { get; set; }

        /// <summary>
        /// Gets or sets where the report viewer's toolbar puts its buttons, and whether it lists them in reverse.
        /// </summary>
        [DefaultValue(StiHorAlignment.Left)]
        public StiHorAlignment ReportToolbarHorAlignment { get; set; } = StiHorAlignment.Left;

        [DefaultValue(false)]
        public bool ReportToolbarReverse { get; set; }

        /// <summary>
        /// Gets whether every option keeps its default value.
        /// </summary>
        [Browsable(false)]
        public bool IsDefault => ReportIconSet == null && DashboardIconSet == null && DashboardToolbarHorAlignment == StiHorAlignment.Left && !DashboardToolbarReverse &&
            ReportToolbarHorAlignment == StiHorAlignment.Left && !ReportToolbarReverse;
    }
}
