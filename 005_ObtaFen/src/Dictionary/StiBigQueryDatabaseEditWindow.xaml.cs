/*
 * Edits the settings of a BigQuery connection in a WPF dialog: the service account key JSON,
 * project ID, dataset ID, name and alias. The constructor stores the designer control, its report
 * and the connection's original name, then sets the icon, button image and label texts.
 * Base64EncodedAuthSecret converts the key text to and from Base64, so callers can read and write
 * it in encoded form. The OK handler checks the fields in a fixed order and stops at the first
 * failure; on success it marks the report modified and sets DialogResult. Opening a key file can
 * also fill the project ID from the JSON.
 */
using Microsoft.Win32;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using ObtaFen.Controls;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiBigQueryDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiBigQueryDatabaseEditWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiReport report;
        private string originalName;
        private bool isEqualNameAlias;
        #endregion

        #region Methods             

        /// <summary>
        /// The getter encodes the key box's text as UTF-8 and then as Base64, so "ab" becomes
        /// "YWI=". The setter reverses this and treats null as empty. Input that is not valid
        /// Base64 clears the box instead of throwing.
        /// </summary>
        public string Base64EncodedAuthSecret
        {
            get
            {
                return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(textBoxServiceAccountKey.Text));
            }
            set
            {
                try
                {
                    var data = System.Convert.FromBase64String(value ?? string.Empty);
                    textBoxServiceAccountKey.Text = System.Text.Encoding.UTF8.GetString(data);
                }
                catch (System.FormatException)
                {
                    textBoxServiceAccountKey.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// Localized button texts lose "&amp;" access-key markers and name labels lose ":", while
        /// the three BigQuery labels are fixed English. The OK handler puts these label texts into
        /// its error messages.
        /// </summary>
        public void Localize()
        {
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");

            labelServiceAccountKey.Text = "Service Account Key File";
            labelProjectId.Text = "Project ID";
            labelDatasetId.Text = "Dataset ID";
        }

        private void DoScaling()
        {
            buttonOpenServiceAccountKeyFile.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler unsubscribes itself, so the name box takes focus only on the first load.
            Loaded -= This_Loaded;
            textBoxName.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from reaching other handlers once the
                // window is closing.
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Only the first empty field is reported and focused. An empty key moves focus to the
            // open-file button, because the key is loaded from a file.
            if (textBoxServiceAccountKey.Text.Trim().Length == 0)
            {
                var message = string.Format(StiLocalization.Get("Errors", "FieldRequire"), labelServiceAccountKey.Text);
                this.error.Text = message;
                error.Visibility = Visibility.Visible;
                this.buttonOpenServiceAccountKeyFile.Focus();
                return;
            }

            if (textBoxProjectId.Text.Trim().Length == 0)
            {
                var message = string.Format(StiLocalization.Get("Errors", "FieldRequire"), labelProjectId.Text);
                this.error.Text = message;
                error.Visibility = Visibility.Visible;
                this.textBoxProjectId.Focus();
                return;
            }
            if (textBoxDatasetId.Text.Trim().Length == 0)
            {
                var message = string.Format(StiLocalization.Get("Errors", "FieldRequire"), labelDatasetId.Text);
                this.error.Text = message;
                error.Visibility = Visibility.Visible;
                this.textBoxDatasetId.Focus();
                return;
            }

            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            // The existence check is skipped while the name still equals the original, so saving
            // an unchanged connection does not clash with itself. The comparison uses the
            // untrimmed text.
            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            // This hides any error left over from an earlier failed attempt.
            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl != null &&
                this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            // When the window is shown with ShowDialog, setting DialogResult also closes it.
            this.DialogResult = true;
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // This records whether the alias currently mirrors the name, and the lost-focus
            // handler relies on that flag.
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void ButtonOpenServiceAccountKeyFile_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new OpenFileDialog();
            dlg.DefaultExt = "json";
            dlg.Filter = "JSON files|*.json";
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog() == true)
            {
                textBoxServiceAccountKey.Text = File.ReadAllText(dlg.FileName);
                // A project ID the user already entered is kept and not replaced by the one in the
                // file.
                if (!string.IsNullOrEmpty(textBoxProjectId.Text?.Trim()))
                    return;
                try
                {
                    // If the JSON cannot be parsed or has no "project_id" property, the exception
                    // is swallowed by the empty catch and the project ID stays empty.
                    var jToken = JObject.Parse(this.textBoxServiceAccountKey.Text)["project_id"];
                    var projectId = jToken.ToString();
                    if (string.IsNullOrEmpty(projectId?.Trim()))
                        return;
                    textBoxProjectId.Text = projectId ?? textBoxProjectId.Text;
                }
                catch
                {

                }
            }
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows the name only if the two matched when the name box gained focus,
            // so a custom alias is kept.
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        #endregion

        #region Constructors

        public StiBigQueryDatabaseEditWindow(StiDesignerControl designerControl, string originalName)
        {
            this.InitializeComponent();

            // Inside the XAML designer, all runtime setup is skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.DictionaryDatasources;

            this.designerControl = designerControl;
            // The report is used to check whether a new connection name is already taken.
            this.report = designerControl.Report;
            this.originalName = originalName;
            this.DoScaling();
            Localize();
        }

        #endregion                
    }
}
