/*
 * Edits a connection's settings: a service account key (typed in or loaded from a JSON file), a
 * project ID, a dataset ID, a name and an alias. The constructor stores the designer control, its
 * report and the original name, then sets the button image and the label text. OK runs the checks
 * in a fixed order and stops at the first failure, showing a message and focusing the field at
 * fault. On success it marks the designer's report as modified and sets DialogResult. Callers read
 * and write the key as Base64 of its UTF-8 text.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Automation;
using ObtaFen.Helpers;
using ObtaFen.Images;

#endregion

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudBigQueryDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiCloudBigQueryDatabaseEditWindow
    {
        #region Fields
        private readonly StiDesignerControl designerControl;
        private readonly Stimulsoft.Report.StiReport report;
        private readonly string originalName;

        /// <summary>
        /// Captured when the name box gains focus and read when it loses focus; true means the
        /// alias matched the name and should follow the rename.
        /// </summary>
        bool isEqualNameAlias = false;
        #endregion

        #region Properties
        /// <summary>
        /// Getter encodes the key box text as UTF-8, then Base64, so "ab" gives "YWI=". Setter
        /// reverses this, treats null as empty, and clears the box instead of throwing when the
        /// input is not valid Base64.
        /// </summary>
        public string Base64EncodedAuthSecret
        {
            get
            {
                return Convert.ToBase64String(
                    System.Text.Encoding.UTF8.GetBytes(tbServiceAccountKey.Text)
                );
            }
            set
            {
                try
                {
                    var data = Convert.FromBase64String(value ?? string.Empty);
                    tbServiceAccountKey.Text = System.Text.Encoding.UTF8.GetString(data);
                }
                catch (FormatException)
                {
                    tbServiceAccountKey.Text = string.Empty;
                }
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            // Strips '&' from the button captions and ':' from the label captions; the last three
            // labels are fixed strings that also fill the required-field messages in
            // ButtonOK_Click.
            buttonOK.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            labelName.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            labelServiceAccountKey.Text = "Service Account Key File";
            labelProjectId.Text = "Project ID";
            labelDatasetId.Text = "Dataset ID";
        }

        /// <summary>
        /// Only the open-file button's image is set here.
        /// </summary>
        private void DoScale()
        {
            btOpenServiceAccountKeyFile.Content = StiDesignerWpfImages.Actions.Open().ToDesignerImage();
        }
        #endregion

        #region Event Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the initial focus on the name box happen just once.
            Loaded -= This_Loaded;

            textBoxName.Focus();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter goes through the same validation as the OK button; marking it handled stops
            // the key from being processed further.
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                ButtonOK_Click(sender, e);
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Checks run as key, project ID, dataset ID, name, then name uniqueness, and the first
            // failure returns. Whitespace-only text counts as empty. A missing key focuses the
            // open-file button rather than the text box.
            if (tbServiceAccountKey.Text.Trim().Length == 0)
            {
                string message = string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), 
                    labelServiceAccountKey.Text);

                error.Text = message;
                error.Visibility = Visibility.Visible;
                btOpenServiceAccountKeyFile.Focus();

                return;
            }

            if (tbProjectId.Text.Trim().Length == 0)
            {
                string message = string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Errors", "FieldRequire"), 
                    labelProjectId.Text);

                error.Text = message;
                error.Visibility = Visibility.Visible;
                tbProjectId.Focus();

                return;
            }

            if (tbDatasetId.Text.Trim().Length == 0)
            {
                string message = string.Format(Stimulsoft.Base.Localization.StiLocalization.Get("Errors", "FieldRequire"),
                    labelDatasetId.Text);

                error.Text = message;
                error.Visibility = Visibility.Visible;
                tbDatasetId.Focus();

                return;
            }

            if (textBoxName.Text.Trim().Length == 0)
            {
                error.Text = StiFieldChecker.NameRequire;
                error.Visibility = Visibility.Visible;
                textBoxName.Focus();

                return;
            }

            // Uniqueness is checked only when the name differs from originalName, so saving an
            // existing connection unchanged does not clash with itself.
            if (textBoxName.Text != originalName && Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(report, textBoxName.Text))
            {
                error.Text = StiFieldChecker.NameExists(textBoxName.Text);
                error.Visibility = Visibility.Visible;
                textBoxName.Focus();

                return;
            }

            // Hides any message left from an earlier failed attempt.
            error.Visibility = Visibility.Collapsed;

            if (designerControl?.Report != null)
            {
                designerControl.Report.IsModified = true;
            }

            // In WPF, setting DialogResult closes a window shown with ShowDialog and hands true
            // back to the caller.
            DialogResult = true;
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            isEqualNameAlias = textBoxName.Text == textBoxAlias.Text;
        }

        private void ButtonOpenServiceAccountKeyFile_Click(object sender, RoutedEventArgs e)
        {
            var openDialog = new Microsoft.Win32.OpenFileDialog
            {
                DefaultExt = "json",
                Filter = "JSON files|*.json",
                RestoreDirectory = true,
            };

            if (openDialog.ShowDialog() == true)
            {
                tbServiceAccountKey.Text = System.IO.File.ReadAllText(openDialog.FileName);

                // The project ID is filled from the file only when the box is empty or whitespace,
                // so a value the user typed is kept.
                if (!string.IsNullOrEmpty(this.tbProjectId.Text?.Trim()))
                    return;

                try
                {
                    // Reads the top-level "project_id" property of the key JSON. Invalid JSON, or
                    // a missing property (the indexer yields null, so ToString throws), ends in
                    // the empty catch and leaves the project ID unchanged.
                    var projectId = Newtonsoft.Json.Linq.JObject.Parse(this.tbServiceAccountKey.Text)["project_id"].ToString();

                    if (string.IsNullOrEmpty(projectId?.Trim()))
                        return;

                    this.tbProjectId.Text = projectId ?? this.tbProjectId.Text;
                }
                catch
                {
                    
                }
            }
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // For example, with name and alias both "Conn1", renaming to "Sales" sets the alias to
            // "Sales"; an alias of "My Conn" stays as it is.
            if (isEqualNameAlias)
            {
                textBoxAlias.Text = textBoxName.Text;
            }
        }
        #endregion

        #region Constructors
        public StiCloudBigQueryDatabaseEditWindow(StiDesignerControl designerControl, string originalName)
        {
            InitializeComponent();
            // In the XAML designer the constructor returns here, so the fields stay null and no
            // image or localization is loaded.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            HelpUrl = "user-manual/index.html?data_data_dictionary_datasources.htm";

            // At run time designerControl must not be null, because its Report is read on the next
            // line.
            this.designerControl = designerControl;
            this.report = designerControl.Report;
            this.originalName = originalName;
            DoScale();
            Localize();
        }
        #endregion
    }
}
