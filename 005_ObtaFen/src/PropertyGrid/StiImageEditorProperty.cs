/*
 * Builds a property-grid row for an image component, made of a toolbox icon and a Design button
 * that opens the image editor through the modal-dialog launcher. Its constructor takes the
 * extended base signature, which carries the property name and the update flags for page,
 * components and grid, forwards all of them unchanged, and then builds the content at once.
 */
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base.Drawing;
using System.Windows;
using ObtaFen.PropertyGrid;
using System.Windows.Controls;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;

namespace ObtaFen.PropertyGrid
{
    #region StiImageEditorProperty
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiImageEditorProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Pixel) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            var image = StiControlsWpfImages.Toolbox.Image(StiImageSize.Medium).ToImage();
            image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            #region Design
            var buttonDesign = new StiButton() { Margin = new Thickness(0, 4, 0, 4), Height = 28 };
            buttonDesign.SetValue(Grid.ColumnProperty, 1);
            // The caption is the localized Design text on its own, with no ellipsis appended.
            buttonDesign.Content = StiLocalization.Get("Buttons", "Design");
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
            e.Handled = true;
            // The as-cast passes null to the launcher when the first object is not a StiImage,
            // instead of throwing.
            StiModalDialogLauncher.RunImageEditorWindow(Shell.designerControl, Objs[0] as Stimulsoft.Report.Components.StiImage, null, null);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The propertyName and the three update flags are only handed to the base StiProperty;
        /// this class does not read them itself.
        /// </summary>
        public StiImageEditorProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Initialize();
        }
        #endregion
    }
    #endregion
}
