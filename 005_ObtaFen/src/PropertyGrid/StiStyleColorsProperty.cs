/*
 * Shows a read-only colors placeholder in a property-grid row and opens a modal color-collection
 * editor from its "..." button. The constructor builds the row at once through Initialize. The
 * button's handler passes the first selected object and the property name to the editor window,
 * which is owned by the designer's root window.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiStyleColorsProperty : StiProperty
    {        
        #region Methods
        private void Initialize()
        {
            var button = new Stimulsoft.Controls.Wpf.ControlsV3.StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            button.Click += new RoutedEventHandler(OnEditorClick);

            var textBox = new Stimulsoft.Controls.Wpf.ControlsV3.StiTextBox
            {
                AdditionalData = button,
                IsReadOnly = true,
                VerticalAlignment = VerticalAlignment.Center,
                Text = $"[{StiLocalization.Get("PropertyCategory", "ColorsCategory")}]"
            };
            // The text box goes in column 1 of the grid that CreateGrid returns; the button is
            // never added to the grid directly and only reaches the row as the text box's
            // AdditionalData.
            textBox.SetValue(Grid.ColumnProperty, 1);

            var grid = this.CreateGrid(null, 32);
            grid.Children.Add(textBox);
        }

        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // Marking the routed click as handled stops it bubbling further up the visual tree.
            e.Handled = true;
            // Only Objs[0] is handed to the editor, even when several objects are selected.
            var window = new StiColorCollectionEditorWindow(Shell.designerControl, this.Objs[0], this.PropertyName)
            {
                Owner = Shell.designerControl.Parameters.GetRootWindow(),
            };
            // The dialog result is not checked, and the placeholder text does not depend on the
            // colors, so nothing is refreshed afterwards.
            window.ShowDialog();
        }
        #endregion

        #region Ctor
        public StiStyleColorsProperty(IStiPropertyGrid propertyGrid, object[] objs, string propName) : 
            base(propertyGrid, objs, propName)
        {
            this.Initialize();
        }
        #endregion
    }
}
