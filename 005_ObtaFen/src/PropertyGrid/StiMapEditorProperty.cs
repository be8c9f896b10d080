/*
 * Builds a property-grid row for a map component, with the map toolbox icon and a Design button
 * that opens the map designer as a modal window owned by the designer's root window. The content
 * is built in the constructor.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiMapEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // The map icon is left-aligned inside the fixed 40-pixel first column.
            var image = StiControlsWpfImages.Toolbox.Map(StiImageSize.Medium).ToImage();
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            #region Design
            var buttonDesign = new StiButton() { Margin = new Thickness(0, 4, 0, 4), Height = 28 };
            buttonDesign.SetValue(Grid.ColumnProperty, 1);
            buttonDesign.Content = StiLocalization.Get("Buttons", "Design") + "...";
            buttonDesign.Click += new RoutedEventHandler(OnEditorClick);
            #endregion

            grid.Children.Add(image);
            grid.Children.Add(buttonDesign);

            this.Content = grid;
        }
        #endregion

        #region EventHandlers
        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // The direct cast throws if Objs[0] is not a StiMap, before any window is created.
            var component = (StiMap)Objs[0];

            var form = new StiMapDesignerWindow(Shell.designerControl, component)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            // ShowDialog blocks until the map designer closes. The window receives the component
            // itself, not a copy made here.
            form.ShowDialog();
        }
        #endregion

        #region Constructors
        public StiMapEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            Initialize();
        }
        #endregion
    }
}
