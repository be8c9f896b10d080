/*
 * Shows the value-axis label settings of the first selected chart object as a flat list of
 * editors, one per setting, built at construction without an expander. Each editor is created by a
 * base-class helper from the object, a property name and the current value, in the order they
 * appear here. BorderColor, Brush, Font and LabelColor get editors only when AllowApplyStyle is
 * off. The AllowApplyStyle check box is given a callback that rebuilds the whole list, so those
 * editors appear or vanish as it is toggled.
 */
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiSeriesValueAxisLabelsProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            // Only the first object is read and edited, and the cast requires it to be a
            // StiValueAxisLabels.
            var valueAxisLabels = (Stimulsoft.Report.Chart.StiValueAxisLabels)this.Objs[0];

            var panel = new System.Windows.Controls.StackPanel();

            this.AddCheckBox(ref panel, valueAxisLabels, "AllowApplyStyle", valueAxisLabels.AllowApplyStyle, this.AllowApplyStyleChanged);
            this.AddTextBoxFloat(ref panel, valueAxisLabels, "Angle", valueAxisLabels.Angle);
            this.AddCheckBox(ref panel, valueAxisLabels, "Antialiasing", valueAxisLabels.Antialiasing);
            this.AddCheckBox(ref panel, valueAxisLabels, "DrawBorder", valueAxisLabels.DrawBorder);
            // These appearance editors are left out while AllowApplyStyle is on. The condition is
            // read once per build, so a rebuild is needed before the list reflects a new setting.
            if (!valueAxisLabels.AllowApplyStyle)
                this.AddColorButton(ref panel, valueAxisLabels, "BorderColor", valueAxisLabels.BorderColor.ToWpfColor());
            if (!valueAxisLabels.AllowApplyStyle)
                this.AddBrushControl(ref panel, valueAxisLabels, "Brush", valueAxisLabels.Brush);
            if (!valueAxisLabels.AllowApplyStyle)
                this.AddFontControl(ref panel, valueAxisLabels, "Font", valueAxisLabels.Font);
            this.AddTextBoxString(ref panel, valueAxisLabels, "Format", valueAxisLabels.Format);
            if (!valueAxisLabels.AllowApplyStyle)
                this.AddColorButton(ref panel, valueAxisLabels, "LabelColor", valueAxisLabels.LabelColor.ToWpfColor());
            this.AddComboBoxEnum(ref panel, valueAxisLabels, "LegendValueType", typeof(Stimulsoft.Report.Chart.StiSeriesLabelsValueType), valueAxisLabels.LegendValueType);
            this.AddComboBoxEnum(ref panel, valueAxisLabels, "MarkerAlignment", typeof(Stimulsoft.Report.Chart.StiMarkerAlignment), valueAxisLabels.MarkerAlignment);
            this.AddTextBoxSizeInt(ref panel, valueAxisLabels, "MarkerSize", valueAxisLabels.MarkerSize);
            this.AddCheckBox(ref panel, valueAxisLabels, "MarkerVisible", valueAxisLabels.MarkerVisible);
            this.AddCheckBox(ref panel, valueAxisLabels, "PreventIntersection", valueAxisLabels.PreventIntersection);
            this.AddCheckBox(ref panel, valueAxisLabels, "ShowInPercent", valueAxisLabels.ShowInPercent);
            this.AddCheckBox(ref panel, valueAxisLabels, "ShowNulls", valueAxisLabels.ShowNulls);
            this.AddCheckBox(ref panel, valueAxisLabels, "ShowZeros", valueAxisLabels.ShowZeros);
            this.AddTextBoxInt(ref panel, valueAxisLabels, "Step", valueAxisLabels.Step);
            this.AddTextBoxString(ref panel, valueAxisLabels, "TextAfter", valueAxisLabels.TextAfter);
            this.AddTextBoxString(ref panel, valueAxisLabels, "TextBefore", valueAxisLabels.TextBefore);
            this.AddCheckBox(ref panel, valueAxisLabels, "UseSeriesColor", valueAxisLabels.UseSeriesColor);
            this.AddComboBoxEnum(ref panel, valueAxisLabels, "ValueType", typeof(Stimulsoft.Report.Chart.StiSeriesLabelsValueType), valueAxisLabels.ValueType);
            this.AddTextBoxString(ref panel, valueAxisLabels, "ValueTypeSeparator", valueAxisLabels.ValueTypeSeparator);
            this.AddCheckBox(ref panel, valueAxisLabels, "Visible", valueAxisLabels.Visible);
            this.AddTextBoxInt(ref panel, valueAxisLabels, "Width", valueAxisLabels.Width);
            this.AddCheckBox(ref panel, valueAxisLabels, "WordWrap", valueAxisLabels.WordWrap);

            // Replacing Content discards any earlier panel, so each rebuild shows freshly read
            // values.
            this.Content = panel;
        }

        /// <summary>
        /// Runs Initialize again. That re-reads every value from the object, including the new
        /// AllowApplyStyle, and swaps in a new panel.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }
        #endregion

        /// <summary>
        /// No property name is passed to the base, and the panel is built immediately rather than
        /// on load or on expansion.
        /// </summary>
        public StiSeriesValueAxisLabelsProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base (propertyGrid, objs, null)
        {
            this.Initialize();
        }
    }
}
