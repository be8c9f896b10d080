/*
 * Builds the WPF editor panel for a chart legend in a property grid, reading the first object in
 * Objs as a StiLegend. Initialize creates a new StackPanel, appends one editor per legend property
 * through the base class Add helpers, and sets the panel as Content. The AllowApplyStyle check box
 * is given AllowApplyStyleChanged as its callback, which reruns Initialize so that the colour,
 * brush and font editors appear only while AllowApplyStyle is false.
 */
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    #region StiLegendProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiLegendProperty : StiProperty
    {
        #region Methods

        private void Initialize()
        {
            // Only the first selected object is read. An empty Objs throws
            // IndexOutOfRangeException, and an object that is not a StiLegend throws
            // InvalidCastException.
            var legend = (StiLegend)this.Objs[0];

            var mainStackPanel = new StackPanel();

            AddCheckBox(ref mainStackPanel, legend, "AllowApplyStyle", legend.AllowApplyStyle, AllowApplyStyleChanged);

            // With AllowApplyStyle true these editors are left out, and so are Font, LabelsColor
            // and TitleColor further down. TitleFont is still always shown.
            if (!legend.AllowApplyStyle)
            {
                AddColorButton(ref mainStackPanel, legend, "BorderColor", legend.BorderColor.ToWpfColor(), null);
                AddBrushControl(ref mainStackPanel, legend, "Brush", legend.Brush, null);
            }

            AddTextBoxInt(ref mainStackPanel, legend, "Columns", legend.Columns, null);
            AddComboBoxEnum(ref mainStackPanel, legend, "Direction", typeof(StiLegendDirection), legend.Direction, null);

            if (!legend.AllowApplyStyle)
            {
                AddFontControl(ref mainStackPanel, legend, "Font", legend.Font, null);
            }

            AddCheckBox(ref mainStackPanel, legend, "HideSeriesWithEmptyTitle", legend.HideSeriesWithEmptyTitle, null);
            AddComboBoxEnum(ref mainStackPanel, legend, "HorAlignment", typeof(StiLegendHorAlignment), legend.HorAlignment, null);
            AddTextBoxInt(ref mainStackPanel, legend, "HorSpacing", legend.HorSpacing, null);

            if (!legend.AllowApplyStyle)
            {
                AddColorButton(ref mainStackPanel, legend, "LabelsColor", legend.LabelsColor.ToWpfColor(), null);
            }

            AddComboBoxEnum(ref mainStackPanel, legend, "MarkerAlignment", typeof(StiMarkerAlignment), legend.MarkerAlignment, null);
            AddCheckBox(ref mainStackPanel, legend, "MarkerBorder", legend.MarkerBorder, null);
            AddTextBoxSizeInt(ref mainStackPanel, legend, "MarkerSize", legend.MarkerSize);
            AddCheckBox(ref mainStackPanel, legend, "MarkerVisible", legend.MarkerVisible, null);
            AddCheckBox(ref mainStackPanel, legend, "ShowShadow", legend.ShowShadow, null);
            AddTextBoxString(ref mainStackPanel, legend, "Title", legend.Title, null);

            if (!legend.AllowApplyStyle)
            {
                AddColorButton(ref mainStackPanel, legend, "TitleColor", legend.TitleColor.ToWpfColor(), null);
            }

            AddFontControl(ref mainStackPanel, legend, "TitleFont", legend.TitleFont, null);
            AddComboBoxEnum(ref mainStackPanel, legend, "VertAlignment", typeof(StiLegendVertAlignment), legend.VertAlignment, null);
            AddTextBoxInt(ref mainStackPanel, legend, "VertSpacing", legend.VertSpacing, null);
            AddCheckBox(ref mainStackPanel, legend, "Visible", legend.Visible, null);

            // Replacing Content drops the previous panel, so each rebuild starts from the legend's
            // current values rather than from old editor state.
            this.Content = mainStackPanel;
        }

        /// <summary>
        /// Rebuilding the whole panel is how the conditional editors appear or disappear after the
        /// check box changes.
        /// </summary>
        private void AllowApplyStyleChanged()
        {
            this.Initialize();
        }
        #endregion

        #region Properties
        #endregion

        public StiLegendProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Legend", false, true, false)
        {
            this.Initialize();
        }
    }
    #endregion
}
