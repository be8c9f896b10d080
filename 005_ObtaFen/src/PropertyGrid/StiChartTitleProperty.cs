/*
 * Builds a flat list of editors for a chart title taken from the first selected object, which must
 * implement IStiChartTitle. The Brush and Font rows appear only while AllowApplyStyle is false.
 * The AllowApplyStyle check box passes AllowApplyStyleChanged as its callback, which calls
 * Initialize again to build a new panel and replace Content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Represents a properties grid used for displaying a ChartTitle component properties.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartTitleProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var chart = (IStiChartTitle)Objs[0];
            var panel = new StackPanel();

            // Alignment uses System.Drawing.StringAlignment, so the combo box lists that enum's
            // members.
            this.AddComboBoxEnum(ref panel, chart, "Alignment", typeof(System.Drawing.StringAlignment), chart.Alignment);
            this.AddCheckBox(ref panel, chart, "AllowApplyStyle", chart.AllowApplyStyle, this.AllowApplyStyleChanged);
            this.AddCheckBox(ref panel, chart, "Antialiasing", chart.Antialiasing);
            // The Brush row, like the Font row below, is omitted while AllowApplyStyle is true.
            if (!chart.AllowApplyStyle) 
                this.AddBrushControl(ref panel, chart, "Brush", chart.Brush);
            this.AddComboBoxEnum(ref panel, chart, "Dock", typeof(StiChartTitleDock), chart.Dock);
            if (!chart.AllowApplyStyle) 
                this.AddFontControl(ref panel, chart, "Font", chart.Font);
            this.AddTextBoxInt(ref panel, chart, "Spacing", chart.Spacing);
            this.AddTextBoxString(ref panel, chart, "Text", chart.Text);
            this.AddCheckBox(ref panel, chart, "Visible", chart.Visible);
            this.Content = panel;
        }

        #region Handlers
        /// <summary>
        /// Rebuilding re-reads AllowApplyStyle and adds or removes the Brush and Font rows
        /// accordingly.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }
        #endregion
        #endregion

        public StiChartTitleProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Title")
        {
            this.Initialize();
        }
    }
}
