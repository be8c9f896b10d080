/*
 * Builds a property-grid row for a bar-code component: a toolbox icon beside a localized Design
 * button that opens the bar-code designer. The constructor only subscribes to Loaded, and the
 * content is built on the first Loaded event, so the row stays empty until WPF loads it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiBarCodeEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            // Column 0 is fixed at 40 pixels for the icon, which stays in the default column 0;
            // column 1 takes the remaining width for the button.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var image = StiControlsWpfImages.Toolbox.BarCode(StiImageSize.Medium).ToImage();
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            #region Design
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
            // Marking the routed Click as handled stops it from bubbling up to ancestor elements
            // such as the hosting grid.
            e.Handled = true;
            StiModalDialogLauncher.RunBarCodeDesignerWindow(Shell.designerControl, (StiBarCode)Objs[0], null, null);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means a later Loaded, for example after the control is removed
            // and re-added to the visual tree, does not rebuild the content.
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        #region Constructors
        public StiBarCodeEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            this.Loaded += This_Loaded;
        }
        #endregion
    }
}
