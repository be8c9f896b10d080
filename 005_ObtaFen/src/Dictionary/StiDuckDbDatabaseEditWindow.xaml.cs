/*
 * Edits the name, alias and data-file path of a DuckDB database connection in a report dictionary,
 * in a WPF dialog. The constructor keeps the designer, the report and the original name, and a
 * non-null original name puts the dialog in edit mode. Browsing for a file can fill in the name
 * and always copies the name into the alias. OK checks that the name is present and not taken,
 * marks the designer's report modified and sets DialogResult to true. The focus handlers make the
 * alias follow the name while the two match.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiDuckDbDatabaseEditWindow : StiWindow
	{
        #region Fields
        private StiDesignerControl designerControl;

		private string originalName;

        private StiReport report;

        private bool isNameChanged;

        private bool isEqualNameAlias;
		#endregion

		public StiDuckDbDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
		{
            InitializeComponent();
			// In the XAML designer the setup below is skipped, so no designer or report is needed
			// there.
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            // A null report falls back to the designer's report, so at least one of the two
            // arguments must be non-null.
            this.report = report ?? designerControl.Report;
			this.originalName = originalName;

            HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.DictionaryConnection;

			Localize();
		}

        public void Localize()
        {
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
			
			// Strips the colon, so a localized "Name:" shows as "Name".
			labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
			labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            labelPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathToData").Replace(":", "");
		}

		#region Methods
        /// <summary>
        /// Null means a new connection; any non-null value, even an empty string, means editing.
        /// </summary>
        private bool IsEditMode()
		{
			return originalName != null;
		}
		#endregion

		#region Methods.Event
		private void This_Loaded(object sender, RoutedEventArgs e)
		{
			// Unsubscribing limits the initial focus to the first load.
			Loaded -= This_Loaded;
			textBoxName.Focus();
		}

		private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Enter)
			{
				e.Handled = true;
				// Enter runs the same validation and result as OK.
				ButtonOK_Click(sender, new RoutedEventArgs());
			}
			else if (e.Key == Key.Escape)
			{
				e.Handled = true;
				Close();
			}
		}

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			// A name of only spaces counts as empty.
			if (textBoxName.Text.Trim().Length == 0)
			{
				error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiHint.CreateHint(StiLocalization.Get("Report", "LabelName")));
				error.Visibility = Visibility.Visible;

                textBoxName.Focus();
                return;
			}

            // An unchanged name skips the duplicate check, so an edited connection does not clash
            // with itself. The comparison is exact and untrimmed, so "Sales " differs from
            // "Sales".
            if (textBoxName.Text != originalName && StiNameCreation.IsConnectionNameExists(report, textBoxName.Text))
            {
                error.Text = string.Format(StiLocalization.Get("Errors", "NameExists"), textBoxName.Text);
                error.Visibility = Visibility.Visible;

                textBoxName.Focus();
                return;
            }

            error.Visibility = Visibility.Collapsed;

            // The dialog may have no designer, or a designer with no report; the flag is set only
            // when both exist.
            if (this.designerControl != null && this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;
			
            DialogResult = true;
		}

        private void ButtonPathData_Click(object sender, RoutedEventArgs e)
        {
            using (var openFile = new OpenFileDialog())
            {
                openFile.Filter = "DuckDB Database (*.duckdb;*.db;*.ddb)|*.duckdb;*.db;*.ddb|All Files (*.*)|*.*";

                // Opens the picker at the current file if it still exists.
                if (!string.IsNullOrEmpty(textBoxPathData.Text) && File.Exists(textBoxPathData.Text))
                    openFile.FileName = textBoxPathData.Text;

                if (openFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // For example, a chosen file named sales.duckdb gives "sales".
                    var name = Path.GetFileNameWithoutExtension(openFile.FileName).Normalize();

                    // The suggested name is applied only for a new connection whose name box the
                    // user has not typed in.
                    if (!isNameChanged && !IsEditMode())
                        textBoxName.Text = StiNameCreation.CreateConnectionName(report, name);

                    // The alias is overwritten with the name on every browse, in edit mode too.
                    textBoxAlias.Text = textBoxName.Text;
                    textBoxPathData.Text = openFile.FileName;
                }
            }
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Records whether the alias matched the name before editing starts.
            isEqualNameAlias = textBoxName.Text == textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (isEqualNameAlias)
                textBoxAlias.Text = textBoxName.Text;
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Any key sets the flag, and nothing here resets it, so browsing stops replacing the
            // name after the first keystroke.
            isNameChanged = true;
        }
		#endregion
	}
}
