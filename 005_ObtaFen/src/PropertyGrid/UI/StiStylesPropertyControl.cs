using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// The editor of the report's styles collection: "(Styles)" and a button that opens the style designer; when
    /// it closes the report applies its styles again and the page is redrawn.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiStylesPropertyControl : UserControl
    {
        #region Fields
        private readonly StiPropertyState propertyState;
        private readonly StiLabel labelName;
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiModalDialogLauncher.RunStyleDesignerWindow(this.propertyState.Shell.designerControl, null, this.OnWindowClosed);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            var designerControl = this.propertyState.Shell.designerControl;
            designerControl.Report.ApplyStyles();
            designerControl.Refresh();
        }
        #endregion

        public StiStylesPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.propertyState = propertyState;

            var textBox = StiPropertyControlLayout.CreateEditorBox(this.ButtonOpen_Click);
            textBox.Text = "(" + StiLocalization.Get("PropertyMain", "Styles") + ")";
            StiPropertyControlLayout.Create(this, out this.labelName, textBox);

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
