/*
 * Builds a property-grid row that opens the band data-source window for the first selected object.
 * The icon depends on the object's runtime type, and a chart wrapper is unwrapped to its inner
 * chart before editing. The row is built on the first Loaded event.
 */
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base;
using ObtaFen.Chart;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDataBandEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // The image starts as null and stays null when no icon can be resolved. In that case
            // only the button is added, and column 0 stays as an empty 40-pixel gap.
            System.Windows.Controls.Image image = null;

            // Chart wrappers get the fixed chart icon. Every other object is looked up by its type
            // name; an object whose type is named StiDataBand, for example, requests the
            // StiDataBand toolbox icon.
            if (Objs[0] is StiChartCommon)
            {
                image = StiControlsWpfImages.Toolbox.Chart(StiImageSize.Medium).ToImage();
            }
            else
            {
                try
                {
                    image = StiControlsWpfImages.Toolbox.GetByName(Objs[0].GetType().Name, StiImageSize.Medium).ToImage();
                }
                catch { }
            }
            if (image != null)
                image.HorizontalAlignment = HorizontalAlignment.Left;

            #region Design
            var buttonDesign = new StiButton { Margin = new Thickness(0, 4, 0, 4), Height = 28 };
            buttonDesign.SetValue(Grid.ColumnProperty, 1);
            buttonDesign.Content = StiLocalization.Get("Buttons", "Design") + "...";
            buttonDesign.Click += new RoutedEventHandler(OnEditorClick);
            #endregion

            if (image != null)
                grid.Children.Add(image);
            grid.Children.Add(buttonDesign);

            this.Content = grid;
        }
        #endregion

        #region EventHandlers
        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            #region Prepare
            object obj = Objs[0];
            // The band window receives the wrapper's Chart rather than the wrapper itself.
            if (obj is StiChartCommon)
                obj = ((StiChartCommon)obj).Chart;
            #endregion

            // The object must be a StiComponent, or the cast throws. The window opens on the
            // DataSource tab, and ShowDialog blocks until the window closes.
            StiBandWindow form = new StiBandWindow(Shell.designerControl, (Stimulsoft.Report.Components.StiComponent)obj, StiDataSelectionControl.StartTab.DataSource)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            form.ShowDialog();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        #region Constructors
        public StiDataBandEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            this.Loaded += This_Loaded;
        }
        #endregion
    }
}
