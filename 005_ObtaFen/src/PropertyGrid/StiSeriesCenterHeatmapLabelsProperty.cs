/*
 * Builds a WPF editor panel for the center heatmap label settings of the first selected object.
 * The constructor calls Initialize once, which reads Objs[0], adds 24 rows to a new StackPanel in
 * a fixed order and sets it as Content. No row here has a rebuild handler, and no row is
 * conditional, so the panel's layout does not depend on any setting's value.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// DesignTimeVisible(false) keeps the class out of design-time component lists.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesCenterHeatmapLabelsProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            // Only the first entry of Objs is edited. An object of another type makes this cast
            // throw InvalidCastException.
            var labels = (StiCenterHeatmapLabels)Objs[0];

            var stackPanel = new StackPanel();
            // No change handler is passed for AllowApplyStyle, and nothing in this class rebuilds
            // the panel when it changes.
            AddCheckBox(ref stackPanel, labels, "AllowApplyStyle", labels.AllowApplyStyle);
            AddTextBoxFloat(ref stackPanel, labels, "Angle", labels.Angle);
            AddCheckBox(ref stackPanel, labels, "Antialiasing", labels.Antialiasing);
            AddCheckBox(ref stackPanel, labels, "DrawBorder", labels.DrawBorder);
            // The border color, brush, font and label color rows are always shown here, whatever
            // AllowApplyStyle holds.
            AddColorButton(ref stackPanel, labels, "BorderColor", labels.BorderColor.ToWpfColor());
            AddBrushControl(ref stackPanel, labels, "Brush", labels.Brush);
            AddFontControl(ref stackPanel, labels, "Font", labels.Font);
            AddTextBoxString(ref stackPanel, labels, "Format", labels.Format);
            AddColorButton(ref stackPanel, labels, "LabelColor", labels.LabelColor.ToWpfColor());
            AddComboBoxEnum(ref stackPanel, labels, "LegendValueType", typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            AddComboBoxEnum(ref stackPanel, labels, "MarkerAlignment", typeof(StiMarkerAlignment), labels.MarkerAlignment);
            AddTextBoxSizeInt(ref stackPanel, labels, "MarkerSize", labels.MarkerSize);
            // PreventIntersection and ShowInPercent rows are not part of this panel.
            AddCheckBox(ref stackPanel, labels, "MarkerVisible", labels.MarkerVisible);
            AddCheckBox(ref stackPanel, labels, "ShowNulls", labels.ShowNulls);
            AddCheckBox(ref stackPanel, labels, "ShowZeros", labels.ShowZeros);
            AddTextBoxInt(ref stackPanel, labels, "Step", labels.Step);
            AddTextBoxString(ref stackPanel, labels, "TextAfter", labels.TextAfter);
            AddTextBoxString(ref stackPanel, labels, "TextBefore", labels.TextBefore);
            AddCheckBox(ref stackPanel, labels, "UseSeriesColor", labels.UseSeriesColor);
            AddComboBoxEnum(ref stackPanel, labels, "ValueType", typeof(StiSeriesLabelsValueType), labels.ValueType);
            AddTextBoxString(ref stackPanel, labels, "ValueTypeSeparator", labels.ValueTypeSeparator);
            AddCheckBox(ref stackPanel, labels, "Visible", labels.Visible);
            AddTextBoxInt(ref stackPanel, labels, "Width", labels.Width);
            AddCheckBox(ref stackPanel, labels, "WordWrap", labels.WordWrap);

            // Content is assigned once, after all 24 rows are in place.
            this.Content = stackPanel;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize is the only builder and runs once here, after the base constructor has been
        /// given objs.
        /// </summary>
        public StiSeriesCenterHeatmapLabelsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null)
        {
            this.Initialize();
        }
        #endregion
    }
}
