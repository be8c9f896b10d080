using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// Describes a form for editing the chart element of the dashboard.
    /// </summary>
    public partial class StiChartElementEditorForm : StiElementEditorForm, IStiVisualThemeControl
    {
        #region Methods.Meter
        /// <summary>
        /// Sets the icon shown for a measure entry so it matches the chart type; any chart that is
        /// not a bubble chart gets the scatter icon.
        /// </summary>
        private void SetMeterImage(StiMeterItem item)
        {
            // IsBubble is read on each call, so the icon reflects the chart type at the time the
            // entry is set.
            item.Image = this.IsBubble ? StiMeterItemImage.Bubble : StiMeterItemImage.Scatter;
        }
        #endregion
    }
}
