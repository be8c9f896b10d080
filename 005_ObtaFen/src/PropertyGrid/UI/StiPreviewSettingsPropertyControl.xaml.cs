/*
 * Shows a fixed, localized placeholder in the property row, plus a button that opens the
 * preview-settings editor as a modal dialog. The dialog works on the designer's whole report
 * rather than on the selected objects, and it is owned by the designer's root window, so it stays
 * in front of the designer while it is open.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiPreviewSettingsPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiPreviewSettingsPropertyControl : UserControl
    {
        StiPropertyState propertyState;
        StiPropertyDetails property;
        Object[] objs;

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var window = new Viewer.StiPreviewSettingsEditorWindow(propertyState.Shell.DesignerControl.Report);
            window.Owner = propertyState.Shell.designerControl.Parameters.GetRootWindow();
            window.ShowDialog();
        }

        public StiPreviewSettingsPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, Object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.textBox.Text = $"({StiLocalization.Get("PropertyMain", "PreviewSettings")})";

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
