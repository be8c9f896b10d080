/*
 * Builds a property-grid row for a cross-tab component. The row has the cross-tab icon and a
 * Design button that launches the cross-tab designer through the modal-dialog launcher. The
 * content is built immediately in the constructor.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCrossTabEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var image = StiControlsWpfImages.Toolbox.CrossTab(StiImageSize.Medium).ToImage();
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            #region Design
            // A 4-pixel top and bottom margin around a 28-pixel button gives a 36-pixel row in the
            // 40-pixel-wide icon layout.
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
            // The direct cast runs before the launcher call, so a first object that is not a
            // StiCrossTab throws InvalidCastException and nothing opens.
            var component = (StiCrossTab)Objs[0];
            StiModalDialogLauncher.RunCrossTabDesignerWindow(Shell.designerControl, component, null, null);
        }
        #endregion

        #region Constructors
        public StiCrossTabEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            // Content is created eagerly here rather than on Loaded.
            Initialize();
        }
        #endregion
    }
}
