/*
 * Shows a rich-text property as an icon and a Design button instead of an editable value.
 * Initialize lays out its own two-column grid, with a fixed 40-pixel icon column and a stretching
 * button column, and makes that grid the row's whole content. Clicking the button opens a modal
 * rich-text editor window for the first selected object, owned by the designer's root window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using ObtaFen.Editors;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiRichTextProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            #region Icon
            var icon = StiControlsWpfImages.ToImage(
                StiControlsWpfImages.Toolbox.RichText(StiImageSize.Large));
            icon.HorizontalAlignment = HorizontalAlignment.Left;
            icon.Margin = new Thickness(1, 0, 0, 0);
            #endregion

            #region Button
            var button = new StiButton
            {
                Margin = new Thickness(0, 6, 14, 6),
                Height = 28,
                Content = StiLocalization.Get("Buttons", "Design") + "..."
            };
            button.SetValue(Grid.ColumnProperty, 1);
            button.Click += this.OnEditorClick;
            #endregion

            var grid = new Grid();

            grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(40, GridUnitType.Pixel)
            });

            grid.ColumnDefinitions.Add(new ColumnDefinition());

            grid.Children.Add(icon);
            grid.Children.Add(button);

            // Replaces the row content outright instead of adding controls to a grid from
            // CreateGrid.
            this.Content = grid;
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // Only the first selected object is edited, and it must be a StiRichText or the cast
            // throws.
            var component = (StiRichText) Objs[0];

            var editor = new StiSystemRichTextEditorWindow(
                (StiDesignerControl) Shell.DesignerControl,
                component.Report,
                component)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow()
            };

            // ShowDialog blocks until the editor closes; this method itself writes no value back
            // and requests no report refresh.
            editor.ShowDialog();
        }
        #endregion

        #region Properties
        #endregion

        public StiRichTextProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Initialize();
        }
    }
}
