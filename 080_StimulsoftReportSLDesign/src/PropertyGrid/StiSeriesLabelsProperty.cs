using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The SeriesLabels row of a chart: an expander whose sub-rows, built on the first opening, edit the first
    /// selected chart's series labels.
    /// </summary>
    public class StiSeriesLabelsProperty : StiProperty
    {
        #region Methods
        private void CreateEditor(StackPanel content)
        {
            var labels = (objs[0] as StiChart)?.SeriesLabels;
            if (labels == null) return;

            AddCheckBox(ref content, labels, "AllowApplyStyle", labels.AllowApplyStyle);
            AddCheckBox(ref content, labels, "Antialiasing", labels.Antialiasing);
            AddColorButton(ref content, labels, "BorderColor", labels.BorderColor);
            AddBrushControl(ref content, labels, "Brush", labels.Brush);
            AddFontControl(ref content, labels, "Font", labels.Font);
            AddTextBoxString(ref content, labels, "Format", labels.Format);
            AddColorButton(ref content, labels, "LabelColor", labels.LabelColor);
            AddCheckBox(ref content, labels, "Visible", labels.Visible);
        }
        #endregion

        public StiSeriesLabelsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "SeriesLabels", false, true, false)
        {
            var panel = new StackPanel();
            AddExpander(ref panel, propertyName, CreateEditor);
            Content = panel;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
    }
}
