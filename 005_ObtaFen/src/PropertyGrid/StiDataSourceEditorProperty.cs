/*
 * Builds a property-grid row with a data-source icon and a button captioned with the localized
 * DataSource property name. The button opens the band window on its DataSource tab for the first
 * selected object. Construction only hooks Loaded, and Initialize runs once on the first load.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiDataSourceEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // The icon comes from the dictionary image set, not the toolbox set the other editors
            // use.
            var image = StiControlsWpfImages.Dictionary.DataSource(StiImageSize.Medium).ToImage();
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            #region Design
            var buttonDesign = new StiButton() { Margin = new Thickness(0, 4, 0, 4), Height = 28 };
            buttonDesign.SetValue(Grid.ColumnProperty, 1);
            // The caption uses the PropertyMain DataSource text instead of the Design button text,
            // with an ellipsis appended.
            buttonDesign.Content = StiLocalization.Get("PropertyMain", "DataSource") + "...";
            buttonDesign.Click += new RoutedEventHandler(OnButtonClick);
            #endregion

            grid.Children.Add(image);
            grid.Children.Add(buttonDesign);

            this.Content = grid;
        }
        #endregion

        #region EventHandlers
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // A direct cast to StiComponent throws if Objs[0] is something else. The window opens
            // modally, owned by the designer's root window.
            StiBandWindow form = new StiBandWindow(Shell.designerControl, (Stimulsoft.Report.Components.StiComponent)Objs[0], StiDataSelectionControl.StartTab.DataSource)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };
            form.ShowDialog();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching before Initialize ensures that a reload of the control does not replace
            // the already built grid.
            this.Loaded -= This_Loaded;
            Initialize();
        }
        #endregion

        #region Constructors
        public StiDataSourceEditorProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs)
        {
            this.Loaded += This_Loaded;
        }
        #endregion
    }
}
