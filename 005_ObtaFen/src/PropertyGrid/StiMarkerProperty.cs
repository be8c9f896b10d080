/*
 * Builds the WPF editor panel for a chart marker through the IStiMarker interface, with the line
 * marker's editors except Step. Unlike the other panels, the constructor builds nothing itself. It
 * subscribes This_Loaded, and the panel is created when the control first raises Loaded.
 */
using System;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.PropertyGrid
{
    #region StiMarkerProperty

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiMarkerProperty : StiProperty
    {
        #region Methods

        private void Initialize()
        {
            var marker = (IStiMarker)this.Objs[0];

            var mainStackPanel = new StackPanel();

            AddTextBoxFloat(ref mainStackPanel, marker, "Angle", marker.Angle, null);
            AddColorButton(ref mainStackPanel, marker, "BorderColor", marker.BorderColor.ToWpfColor(), null);
            AddBrushControl(ref mainStackPanel, marker, "Brush", marker.Brush, null);
            AddCheckBox(ref mainStackPanel, marker, "ShowInLegend", marker.ShowInLegend, null);
            AddTextBoxFloat(ref mainStackPanel, marker, "Size", marker.Size, null);
            AddComboBoxEnum(ref mainStackPanel, marker, "Type", typeof(StiMarkerType), marker.Type, null);
            AddCheckBox(ref mainStackPanel, marker, "Visible", marker.Visible, null);

            this.Content = mainStackPanel;
        }

        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Unsubscribing first keeps Initialize to a single run, because WPF raises Loaded
            // again whenever the element re-enters a loaded tree.
            this.Loaded -= This_Loaded;

            this.Initialize();
        }
        #endregion

        #region Properties
        #endregion

        public StiMarkerProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Marker", false, true, false)
        {
            // Until Loaded fires, this class leaves Content unset.
            this.Loaded += This_Loaded;
        }
    }
    #endregion
}
