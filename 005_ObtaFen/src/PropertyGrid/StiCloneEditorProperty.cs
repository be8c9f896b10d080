/*
 * Builds a property-grid row for a clone component. The row holds an icon and a Design button that
 * opens a modal container-selection window. Unlike the deferred editors, this one builds its
 * content directly in the constructor, so Content is set as soon as the object exists.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Components;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCloneEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var image = StiControlsWpfImages.Toolbox.Clone(StiImageSize.Medium).ToImage();
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            #region Design
            var buttonDesign = new StiButton() { Margin = new Thickness(0, 4, 0, 4), Height = 28 };
            buttonDesign.SetValue(Grid.ColumnProperty, 1);
            buttonDesign.Content = StiLocalization.Get("Buttons", "Design") + "...";
            buttonDesign.Click += new RoutedEventHandler(OnButtonClick);
            #endregion

            // The grid is created after the controls. This order does not matter, because the
            // button's column is an attached property that is read only once it is added.
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            grid.Children.Add(image);
            grid.Children.Add(buttonDesign);

            this.Content = grid;
        }
        #endregion

        #region EventHandlers
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The as-cast yields null when Objs[0] is not a StiContainer, and that null is passed
            // on to the window unchanged.
            var form = new StiContainerSelectWindow(Shell.designerControl, Objs[0] as StiContainer)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            form.ShowDialog();
        }
        #endregion

        #region Constructors
        public StiCloneEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            Initialize();
        }
        #endregion
    }
}
