/*
 * Shows the report's globalization strings as a read-only text box with a "..." button that opens
 * the globalization editor. Initialize runs once, on the first Loaded event. A click records an
 * undo step, then opens the editor as a non-modal window owned by the designer's root window. When
 * that window closes, Window_Closed reactivates the root window and refreshes the property grid.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiGlobalizationStringsProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var grid = CreateGrid(null, 32);

            var btn = new StiButton3
            {
                Width = 20,
                Height = 20,
                Content = "..."
            };
            btn.Click += new RoutedEventHandler(OnEditorClick);

            var textBox = new StiTextBox
            {
                AdditionalData = btn,
                VerticalAlignment = VerticalAlignment.Center,
                IsReadOnly = true,
                Text = "(" + StiLocalization.Get("PropertyMain", "GlobalizationStrings") + ")",
            };
            textBox.SetValue(Grid.ColumnProperty, 1);

            grid.Children.Add(textBox);
        }
        
        private void OnEditorClick(object sender, RoutedEventArgs e)
        {
            // Marks the routed click as handled so it does not bubble on to parent elements.
            e.Handled = true;

            try
            {
                var designerControl = (StiDesignerControl)Shell.DesignerControl;
                // The undo point is saved before the editor opens, so undoing returns the report
                // to its state before any editing in the window.
                designerControl.UndoRedoSave(StiLocalization.Get("FormGlobalizationEditor", "title"));
                
                var window = new StiGlobalizationEditorWindow(designerControl, designerControl.Report);
                window.Owner = designerControl.Parameters.GetRootWindow();
                window.Closed += new EventHandler(this.Window_Closed);
                // Show, unlike ShowDialog, returns at once, so the property grid refresh waits for
                // the Closed event.
                window.Show();

                DesignerResetFocus();
            }
            catch (Exception ex)
            {
                // Any exception from creating or opening the editor is shown to the user instead
                // of escaping the click handler.
                Stimulsoft.Base.StiExceptionProvider.Show(ex);
            }
        }
        
        private void Window_Closed(object sender, EventArgs e)
        {
            Shell.designerControl.Parameters.GetRootWindow().Activate();
            // Refreshed after closing so the grid shows the changes made in the editor.
            Shell.designerControl.PropertiesPanelService.RefreshPropertyGrid();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);
            Initialize();
        }
        #endregion

        public StiGlobalizationStringsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "GlobalizationStrings")
        {
            this.Loaded += new RoutedEventHandler(this.This_Loaded);
        }
    }
}
