/*
 * Simpler modal dialog for a save whose target name already exists, offering to replace the
 * existing file or save the changes under a different name. The caller shows it and, after a true
 * result, reads IsReplaceExistsFile.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiReplaceFileWindow : StiWindow
    {
        private string fileName;

        #region Properties
        public bool IsReplaceExistsFile { get; private set; }
        #endregion

        #region Methods
        private void Localize()
        {
            Title = StiLocalization.Get("FormDesigner", "title");
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            // fileName is inserted into the message, so the constructor sets it before calling
            // Localize.
            labelTitle.Text = string.Format(StiLocalization.Get("DesignerFx", "AlreadyExists"), fileName);
            labelTitle1.Text = StiLocalization.Get("RecentFiles", "DoYouWantTo");
            radioButtonReplaceExistingFile.Content = StiLocalization.Get("RecentFiles", "ReplaceExistingFile");
            radioButtonSaveChanges.Content = StiLocalization.Get("RecentFiles", "SaveChangesWithADifferentName");
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                // Enter closes without setting DialogResult, so ShowDialog returns false, the same
                // as Cancel, instead of confirming the choice.
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // This is set only when OK is pressed; a null IsChecked is read as false, meaning a
            // different name.
            IsReplaceExistsFile = radioButtonReplaceExistingFile.IsChecked.GetValueOrDefault();
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion

        #region Ctor
        public StiReplaceFileWindow(string fileName)
        {
            InitializeComponent();

            this.fileName = fileName;
            Localize();
        }
        #endregion
    }
}
