/*
 * Builds a property-grid row for a group header band, with its toolbox icon and a Design button
 * that opens the condition editor. The content is created directly in the constructor.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Editors;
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
    public sealed class StiGroupHeaderEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // The group-header toolbox icon goes into the fixed 40-pixel first column, and the
            // button fills the second.
            var image = StiControlsWpfImages.Toolbox.GroupHeaderBand(StiImageSize.Medium).ToImage();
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
            // The click is marked as handled so that it does not bubble further up the visual
            // tree.
            e.Handled = true;
            // The editor opens with StartTab.None, so no particular tab is requested. The direct
            // cast throws if the first object is not a StiGroupHeaderBand. Both trailing arguments
            // are passed as null.
            StiModalDialogLauncher.RunConditionEditorWindow(Shell.designerControl, (StiGroupHeaderBand)this.Objs[0], StiConditionEditorWindow.StartTab.None, null, null);
        }
        #endregion

        #region Constructors
        public StiGroupHeaderEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            Initialize();
        }
        #endregion
    }
}
