/*
 * Builds a WPF editor panel for a StiLeftAxisLabels object in a property grid. On construction,
 * Initialize casts the first element of Objs, adds one editor per label property to a fresh
 * StackPanel and makes that panel the Content. The border colour, brush, font and label colour
 * editors exist only while AllowApplyStyle is false. Toggling AllowApplyStyle triggers
 * AllowApplyStyleChanged, which repeats the whole build so those editors match the new value.
 */
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Hidden from design-time component lists; the grid creates it through the constructor.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesLeftAxisLabelsProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            // Edits only the first selected object; an empty Objs or a first element that is not
            // StiLeftAxisLabels throws here.
            var labels = (StiLeftAxisLabels)Objs[0];
            var panel = new StackPanel();

            // The callback argument is passed only here; no other check box rebuilds the panel.
            AddCheckBox(ref panel, labels, "AllowApplyStyle", labels.AllowApplyStyle, AllowApplyStyleChanged);
            AddTextBoxFloat(ref panel, labels, "Angle", labels.Angle);
            AddCheckBox(ref panel, labels, "Antialiasing", labels.Antialiasing);
            AddCheckBox(ref panel, labels, "DrawBorder", labels.DrawBorder);
            // Style-controlled editors are left out when AllowApplyStyle is true. For example,
            // turning the flag off and rebuilding adds BorderColor, Brush and Font here and
            // LabelColor after Format.
            if (!labels.AllowApplyStyle)
            {
                // ToWpfColor converts the stored colour into the WPF colour the button takes.
                AddColorButton(ref panel, labels, "BorderColor", labels.BorderColor.ToWpfColor());
                AddBrushControl(ref panel, labels, "Brush", labels.Brush);
                AddFontControl(ref panel, labels, "Font", labels.Font);
            }
            AddTextBoxString(ref panel, labels, "Format", labels.Format);
            if (!labels.AllowApplyStyle)
            {
                AddColorButton(ref panel, labels, "LabelColor", labels.LabelColor.ToWpfColor());
            }
            AddComboBoxEnum(ref panel, labels, "LegendValueType", typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            AddComboBoxEnum(ref panel, labels, "MarkerAlignment", typeof(StiMarkerAlignment), labels.MarkerAlignment);
            AddTextBoxSizeInt(ref panel, labels, "MarkerSize", labels.MarkerSize);
            AddCheckBox(ref panel, labels, "MarkerVisible", labels.MarkerVisible);
            AddCheckBox(ref panel, labels, "PreventIntersection", labels.PreventIntersection);
            AddCheckBox(ref panel, labels, "ShowInPercent", labels.ShowInPercent);
            AddCheckBox(ref panel, labels, "ShowNulls", labels.ShowNulls);
            AddCheckBox(ref panel, labels, "ShowZeros", labels.ShowZeros);
            AddTextBoxInt(ref panel, labels, "Step", labels.Step);
            AddTextBoxString(ref panel, labels, "TextAfter", labels.TextAfter);
            AddTextBoxString(ref panel, labels, "TextBefore", labels.TextBefore);
            AddCheckBox(ref panel, labels, "UseSeriesColor", labels.UseSeriesColor);
            AddComboBoxEnum(ref panel, labels, "ValueType", typeof(StiSeriesLabelsValueType), labels.ValueType);
            AddTextBoxString(ref panel, labels, "ValueTypeSeparator", labels.ValueTypeSeparator);
            AddCheckBox(ref panel, labels, "Visible", labels.Visible);
            AddTextBoxInt(ref panel, labels, "Width", labels.Width);
            AddCheckBox(ref panel, labels, "WordWrap", labels.WordWrap);

            // Set once at the end, so each rebuild replaces the previous panel and its editors as
            // a whole.
            Content = panel;
        }
        /// <summary>
        /// A full rebuild re-reads AllowApplyStyle and every other value, keeping editor order the
        /// same as on the first build.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            Initialize();
        }
        #endregion

        #region Constructors
        public StiSeriesLeftAxisLabelsProperty(IStiPropertyGrid propertyGrid, object[] objs) : base(propertyGrid, objs)
        {
            Initialize();
        }
        #endregion
    }
}
