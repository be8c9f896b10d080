/*
 * Shows the localized export settings caption in parentheses in place of a value, and a button
 * opens the export settings editor for the designer's report. The editor window is owned by the
 * designer's root window and placed at a fixed offset from that window's top-left corner. It is
 * registered with StiWpfInplaceDesigner and shown modeless, so the click handler returns at once.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Designer;
using ObtaFen.Viewer;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiExportSettingsEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it from bubbling to enclosing controls.
            e.Handled = true;

            StiDesignerControl designerControl = (StiDesignerControl)propertyState.Shell.DesignerControl;
            Window mainWindow = designerControl.Parameters.GetRootWindow();

            // The editor opens on its Report tab, and the Manual startup location makes the Left
            // and Top offsets take effect.
            var editorWindow = new StiExportSettingsEditorWindow(propertyState.Shell.designerControl.Report, StiExportSettingsEditorWindow.StartTab.Report)
            {
                Owner = propertyState.Shell.designerControl.Parameters.GetRootWindow(),
                WindowStartupLocation = WindowStartupLocation.Manual,
                Left = mainWindow.Left + 460,
                Top = mainWindow.Top + 187
            };

            // Show does not block, unlike ShowDialog, so the window stays open alongside the
            // designer after registration.
            StiWpfInplaceDesigner.AddEditor(editorWindow);
            editorWindow.Show();
        }
        #endregion

        #region Methods
        public StiExportSettingsEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.textBox.Text = "(" + StiLocalization.Get("PropertyMain", "ExportSettings") + ")";

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion
    }
}
