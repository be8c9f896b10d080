/*
 * Builds a WPF editor panel for the center-axis label settings of the first selected object, with
 * one row per setting in a fixed order. The constructor calls Initialize once. Initialize reads
 * Objs[0], stacks the rows into a new StackPanel and installs that panel as Content. The
 * AllowApplyStyle row is given AllowApplyStyleChanged, which runs Initialize again. That rebuilds
 * the whole panel so the style-dependent rows appear or disappear to match the flag's current
 * value.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// DesignTimeVisible(false) keeps this class out of design-time component lists such as a
    /// toolbox.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesCenterAxisLabelsProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            // Only the first entry of Objs is read. A different type there makes the cast throw
            // InvalidCastException, and an empty array throws before any row is built.
            var labels = (StiCenterAxisLabels)Objs[0];

            var stackPanel = new StackPanel();
            // AllowApplyStyle is the only row given a handler, because it is the only value that
            // changes which rows exist.
            AddCheckBox(ref stackPanel, labels, "AllowApplyStyle", labels.AllowApplyStyle, AllowApplyStyleChanged);
            AddTextBoxFloat(ref stackPanel, labels, "Angle", labels.Angle);
            AddCheckBox(ref stackPanel, labels, "Antialiasing", labels.Antialiasing);
            AddCheckBox(ref stackPanel, labels, "DrawBorder", labels.DrawBorder);

            // When AllowApplyStyle is true, the border color, brush and font rows are skipped.
            // Together with the label color check below, this gives 26 rows when the flag is false
            // and 22 when it is true.
            if (!labels.AllowApplyStyle)
            {
                AddColorButton(ref stackPanel, labels, "BorderColor", labels.BorderColor.ToWpfColor());
                AddBrushControl(ref stackPanel, labels, "Brush", labels.Brush);
                AddFontControl(ref stackPanel, labels, "Font", labels.Font);
            }

            AddTextBoxString(ref stackPanel, labels, "Format", labels.Format);

            if (!labels.AllowApplyStyle)
            {
                AddColorButton(ref stackPanel, labels, "LabelColor", labels.LabelColor.ToWpfColor());
            }

            AddComboBoxEnum(ref stackPanel, labels, "LegendValueType", typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            AddComboBoxEnum(ref stackPanel, labels, "MarkerAlignment", typeof(StiMarkerAlignment), labels.MarkerAlignment);
            AddTextBoxSizeInt(ref stackPanel, labels, "MarkerSize", labels.MarkerSize);
            AddCheckBox(ref stackPanel, labels, "MarkerVisible", labels.MarkerVisible);
            AddCheckBox(ref stackPanel, labels, "PreventIntersection", labels.PreventIntersection);
            AddCheckBox(ref stackPanel, labels, "ShowInPercent", labels.ShowInPercent);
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

            // Content is assigned only after every row is added, so each rebuild swaps in a
            // finished panel in place of the old one.
            this.Content = stackPanel;
        }

        /// <summary>
        /// Rebuilding everything, rather than inserting or removing single rows, keeps the row
        /// order the same as on the first build.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize runs only after the base constructor has received objs. The constructor is
        /// the only place the panel is first built.
        /// </summary>
        public StiSeriesCenterAxisLabelsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null)
        {
            this.Initialize();
        }
        #endregion
    }
}
