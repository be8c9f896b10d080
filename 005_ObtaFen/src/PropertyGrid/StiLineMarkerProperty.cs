/*
 * Builds a fixed WPF editor panel for a line marker in a property grid, reading the first object
 * in Objs through the IStiLineMarker interface. The constructor calls Initialize once, which
 * appends eight editors to a new StackPanel and sets it as Content. None of the editors has a
 * change callback, so the panel is not rebuilt afterwards.
 */
using System;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    #region StiLineMarkerProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiLineMarkerProperty : StiProperty
    {
        #region Methods

        private void Initialize()
        {
            var marker = (IStiLineMarker)this.Objs[0];

            var mainStackPanel = new StackPanel();

            AddTextBoxFloat(ref mainStackPanel, marker, "Angle", marker.Angle, null);
            AddColorButton(ref mainStackPanel, marker, "BorderColor", marker.BorderColor.ToWpfColor(), null);
            AddBrushControl(ref mainStackPanel, marker, "Brush", marker.Brush, null);
            AddCheckBox(ref mainStackPanel, marker, "ShowInLegend", marker.ShowInLegend, null);
            AddTextBoxFloat(ref mainStackPanel, marker, "Size", marker.Size, null);
            // Step is the only value here edited as a double. Angle and Size use float text boxes.
            AddTextBoxDouble(ref mainStackPanel, marker, "Step", marker.Step, null);
            AddComboBoxEnum(ref mainStackPanel, marker, "Type", typeof(StiMarkerType), marker.Type, null);
            AddCheckBox(ref mainStackPanel, marker, "Visible", marker.Visible, null);

            this.Content = mainStackPanel;
        }
        #endregion

        #region Properties
        #endregion

        public StiLineMarkerProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "LineMarker", false, true, false)
        {
            this.Initialize();
        }
    }
    #endregion
}
