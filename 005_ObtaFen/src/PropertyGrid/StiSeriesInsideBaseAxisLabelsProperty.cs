/*
 * Builds a WPF editor panel for the inside-base-axis label settings of the first selected object,
 * one row per setting in a fixed order. The constructor calls Initialize once. Initialize reads
 * Objs[0], fills a new StackPanel and sets it as Content. The AllowApplyStyle row is given
 * AllowApplyStyleChanged, which calls Initialize again. That rebuilds the whole panel, so the
 * style-dependent rows match the current flag.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// DesignTimeVisible(false) hides this class from design-time component lists.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesInsideBaseAxisLabelsProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            // Only Objs[0] is read. A different type throws InvalidCastException at this cast, and
            // an empty array throws before any row exists.
            var labels = (StiInsideBaseAxisLabels)Objs[0];

            var stackPanel = new StackPanel();
            // AllowApplyStyle alone gets a handler, since it alone changes which rows are built.
            AddCheckBox(ref stackPanel, labels, "AllowApplyStyle", labels.AllowApplyStyle, AllowApplyStyleChanged);
            AddTextBoxFloat(ref stackPanel, labels, "Angle", labels.Angle);
            AddCheckBox(ref stackPanel, labels, "Antialiasing", labels.Antialiasing);
            AddCheckBox(ref stackPanel, labels, "DrawBorder", labels.DrawBorder);

            // When AllowApplyStyle is true, the border color, brush and font rows are skipped.
            if (!labels.AllowApplyStyle)
            {
                AddColorButton(ref stackPanel, labels, "BorderColor", labels.BorderColor.ToWpfColor());
                AddBrushControl(ref stackPanel, labels, "Brush", labels.Brush);
                AddFontControl(ref stackPanel, labels, "Font", labels.Font);
            }

            AddTextBoxString(ref stackPanel, labels, "Format", labels.Format);

            // Label color follows the same flag. The panel holds 26 rows when AllowApplyStyle is
            // false and 22 when it is true.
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

            // Assigning Content last replaces the previous panel with a complete one.
            this.Content = stackPanel;
        }

        /// <summary>
        /// Rebuilding from the start keeps rows in their original order instead of patching the
        /// existing panel.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The constructor performs the first build, after the base constructor has been given
        /// objs.
        /// </summary>
        public StiSeriesInsideBaseAxisLabelsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, null)
        {
            this.Initialize();
        }
        #endregion
    }
}
