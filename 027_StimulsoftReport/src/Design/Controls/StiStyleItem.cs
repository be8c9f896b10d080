using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// The gallery button of the styles of a report: shows the style of the selected components
    /// and opens the styles to choose from. The settings tell which kind of component its
    /// previews show.
    /// </summary>
    [ToolboxItem(false)]
    public class StiStyleItem : StiButtonItemX
    {
        #region Properties
        /// <summary>
        /// Gets or sets the style the button shows as chosen.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBaseStyle SelectedStyle
        {
            get
            {
                return selectedStyle;
            }
            set
            {
                selectedStyle = value;
                Text = value?.Name ?? string.Empty;
                Refresh();
            }
        }
        private StiBaseStyle selectedStyle;

        [DefaultValue(false)]
        public bool AddGaugeRange { get; set; }

        [DefaultValue(StiGaugeType.FullCircular)]
        public StiGaugeType? GaugeType { get; set; } = StiGaugeType.FullCircular;

        [DefaultValue(StiFontIcons.Rating4)]
        public StiFontIcons IndicatorFontIcons { get; set; } = StiFontIcons.Rating4;

        [DefaultValue(StiProgressElementMode.Circle)]
        public StiProgressElementMode ProgressMode { get; set; } = StiProgressElementMode.Circle;

        [DefaultValue("USA")]
        public string MapIdent { get; set; } = "USA";

        [DefaultValue(false)]
        public bool IsDashboardAutoStyle { get; set; }

        [DefaultValue(false)]
        public bool IsDashboardPage { get; set; }

        [DefaultValue(false)]
        public bool IsOnRibbonBar { get; set; }

        [DefaultValue(true)]
        public bool IsRootItem { get; set; } = true;

        [DefaultValue(false)]
        public bool IsShowMore { get; set; }

        [DefaultValue(false)]
        public bool IsSingleLineRibbon { get; set; }

        [DefaultValue(false)]
        public bool ShowArrowIfNoSubItems { get; set; }

        [DefaultValue(0)]
        public int SubItemsExpandWidth { get; set; }

        /// <summary>
        /// Gets the bounds of the button on the screen.
        /// </summary>
        [Browsable(false)]
        public Rectangle ScreenRectangle
        {
            get
            {
                var container = ContainerControl;
                return container != null ? container.RectangleToScreen(Bounds) : Bounds;
            }
        }
        #endregion
    }
}
