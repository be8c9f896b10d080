using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// The editor of a sub-report's source: the page (or "[Not assigned]") and a button that opens the
    /// sub-report editor; after it closes the name is read again and the page redrawn.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiSubReportEditorPropertyControl : UserControl
    {
        #region Fields
        private readonly StiPropertyState propertyState;
        private readonly object[] objs;
        private readonly StiTextBox textBox;
        private readonly StiLabel labelName;
        #endregion

        #region Methods
        private void UpdateText()
        {
            var page = (this.objs[0] as StiSubReport)?.SubReportPage;
            this.textBox.Text = page != null ? page.Name : "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            StiModalDialogLauncher.RunSubReportEditorWindow(this.propertyState.Shell.designerControl, (StiSubReport)this.objs[0], null, this.OnWindowClosed);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.UpdateText();
            this.propertyState.Shell.UpdateReport(true, false, false, false);
        }
        #endregion

        public StiSubReportEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.propertyState = propertyState;
            this.objs = objs;

            this.textBox = StiPropertyControlLayout.CreateEditorBox(this.ButtonOpen_Click);
            StiPropertyControlLayout.Create(this, out this.labelName, this.textBox);
            this.UpdateText();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
