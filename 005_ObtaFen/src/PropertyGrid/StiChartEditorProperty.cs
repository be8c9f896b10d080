/*
 * Builds a property-grid row for a chart component, with the chart toolbox icon and a Design
 * button that opens the chart editor window. Building is deferred to the first Loaded event, and
 * the handler detaches itself so the grid is created only once per instance.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiChartEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var image = StiControlsWpfImages.Toolbox.Chart(StiImageSize.Medium).ToImage();
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            #region Design
            // With a 4-pixel top and bottom margin and a height of 28, the button takes up 36
            // pixels of row height.
            var buttonDesign = new StiButton() { Margin = new Thickness(0, 4, 0, 4), Height = 28 };
            buttonDesign.SetValue(Grid.ColumnProperty, 1);
            buttonDesign.Content = StiLocalization.Get("Buttons", "Design") + "...";
            buttonDesign.Click += new RoutedEventHandler(ButtonDesign_Click);
            #endregion

            grid.Children.Add(image);
            grid.Children.Add(buttonDesign);

            this.Content = grid;
        }
        #endregion

        #region EventHandlers
        private void ButtonDesign_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Only the first selected object is edited. The direct cast throws
            // InvalidCastException if Objs[0] is not a StiChart, so no window opens.
            StiModalDialogLauncher.RunChartWindow(Shell.designerControl, (StiChart)this.Objs[0], null);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        #region Constructors
        public StiChartEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            // The constructor only subscribes; Initialize runs later, from This_Loaded.
            this.Loaded += This_Loaded;
        }
        #endregion
    }
}
