/*
 * Builds a WPF editor panel for a StiNoneLabels object in a property grid. The constructor calls
 * Initialize, which casts the first element of Objs, adds one editor per label property to a
 * StackPanel and sets it as Content. Unlike the other label panels in this folder, it has no
 * style-dependent editors and no rebuild callback, so the panel is built once per instance.
 */
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    /// <summary>
    /// Hidden from design-time component lists; created through the constructor.
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed class StiSeriesNoneLabelsProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            // Only Objs[0] is edited; an empty array or a first element of another type throws at
            // this cast.
            var labels = (StiNoneLabels)Objs[0];
            var panel = new StackPanel();

            // No callback is passed, so toggling this check box leaves the panel as it is. There
            // are no colour, brush or font editors here to show or hide.
            AddCheckBox(ref panel, labels, "AllowApplyStyle", labels.AllowApplyStyle);
            AddTextBoxFloat(ref panel, labels, "Angle", labels.Angle);
            AddCheckBox(ref panel, labels, "DrawBorder", labels.DrawBorder);
            AddTextBoxString(ref panel, labels, "Format", labels.Format);
            AddComboBoxEnum(ref panel, labels, "LegendValueType", typeof(StiSeriesLabelsValueType), labels.LegendValueType);
            AddComboBoxEnum(ref panel, labels, "MarkerAlignment", typeof(StiMarkerAlignment), labels.MarkerAlignment);
            AddTextBoxSizeInt(ref panel, labels, "MarkerSize", labels.MarkerSize);
            AddCheckBox(ref panel, labels, "MarkerVisible", labels.MarkerVisible);
            AddCheckBox(ref panel, labels, "PreventIntersection", labels.PreventIntersection);
            AddCheckBox(ref panel, labels, "ShowNulls", labels.ShowNulls);
            AddCheckBox(ref panel, labels, "ShowZeros", labels.ShowZeros);
            AddTextBoxInt(ref panel, labels, "Step", labels.Step);
            AddTextBoxString(ref panel, labels, "TextAfter", labels.TextAfter);
            AddTextBoxString(ref panel, labels, "TextBefore", labels.TextBefore);
            AddCheckBox(ref panel, labels, "UseSeriesColor", labels.UseSeriesColor);
            AddComboBoxEnum(ref panel, labels, "ValueType", typeof(StiSeriesLabelsValueType), labels.ValueType);
            AddTextBoxString(ref panel, labels, "ValueTypeSeparator", labels.ValueTypeSeparator);
            AddTextBoxInt(ref panel, labels, "Width", labels.Width);
            AddCheckBox(ref panel, labels, "WordWrap", labels.WordWrap);

            // The panel becomes Content only after every editor is in it.
            Content = panel;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initialize reads Objs, so it runs after the base constructor and the panel exists as
        /// soon as construction finishes.
        /// </summary>
        public StiSeriesNoneLabelsProperty(IStiPropertyGrid propertyGrid, object[] objs) : base(propertyGrid, objs)
        {
            Initialize();
        }
        #endregion
    }
}
