/*
 * A dialog for entering a data column's name in source, name, alias and type. The constructor
 * skips setup in design mode; otherwise it sets the help page, localizes the captions and shows
 * the save-copy button only in edit mode. OK checks that the four fields are filled, shows the
 * first missing one as an error, and otherwise marks the report modified and closes with a true
 * result. Save copy goes through the same OK path with CopyModeActivated raised. While the name
 * and alias match, editing the name carries the change into the alias.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudDataColumnEditWindow : StiWindow
    {
        #region Fields
        StiDesignerControl designerControl;
        /// <summary>
        /// Set when the name box gains focus and read when it loses focus, to decide whether the
        /// alias should follow the name.
        /// </summary>
        bool isEqualNameAlias;
        #endregion

        #region Methods.InitializeComponent
        public StiCloudDataColumnEditWindow(StiDesignerControl designerControl, bool isEditMode)
        {
            InitializeComponent();
            // In the XAML designer, stop after building the visual tree, so no designer control or
            // localization lookup is needed.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = "user-manual/data_data_dictionary_datasources_creating_and_editing_data_columns.htm";
            this.designerControl = designerControl;
            Localize();
            buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read by the caller after the dialog closes; it stays true only when Save copy passed
        /// validation.
        /// </summary>
        public bool CopyModeActivated { get; private set; } = false;
        #endregion

        #region Methods
        public void Localize()
        {
            // Ampersands are removed from the button captions, and colons from the label texts
            // below.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource").Replace(":", "");
            labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            labelType.Text = StiLocalization.Get("Report", "LabelType").Replace(":", "");
        }
        #endregion

        #region Events
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means focus is set only on the first load.
            this.Loaded -= This_Loaded;
            textBoxNameInSource.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking Escape handled stops it from reaching other handlers before the window
                // closes.
                e.Handled = true;
                Close();
            }
        }

        void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            bool error = false;
            string textError = null;

            // Only the first empty field in this order is reported; with both name and alias
            // empty, only name is named. Whitespace-only text counts as filled.
            if (textBoxNameInSource.Text.Length == 0)
            {
                textError = string.Format(
                    StiLocalization.Get("Errors", "FieldRequire"),
                    StiLocalization.Get("PropertyMain", "NameInSource"));
                error = true;
            }
            else if (textBoxName.Text.Length == 0)
            {
                textError = string.Format(
                    StiLocalization.Get("Errors", "FieldRequire"),
                    StiLocalization.Get("PropertyMain", "Name"));
                error = true;
            }
            else if (textBoxAlias.Text.Length == 0)
            {
                textError = string.Format(
                    StiLocalization.Get("Errors", "FieldRequire"),
                    StiLocalization.Get("PropertyMain", "Alias"));
                error = true;
            }
            else if (comboBoxType.Text.Length == 0)
            {
                textError = string.Format(
                    StiLocalization.Get("Errors", "FieldRequire"),
                    StiLocalization.Get("PropertyMain", "Type"));
                error = true;
            }

            if (error)
            {
                this.error.Text = textError;
                this.error.Visibility = Visibility.Visible;
                comboBoxType.Focus();
            }
            else
            {
                this.error.Visibility = Visibility.Collapsed;
                // With no report loaded, nothing is marked modified, but the dialog still closes.
                if (designerControl.Report != null) designerControl.Report.IsModified = true;
                // Setting DialogResult on a window shown as a dialog closes it.
                this.DialogResult = true;
            }
        }

        void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            CopyModeActivated = true;
            ButtonOK_Click(sender, e);
            // When validation failed, DialogResult was never set to true, so the copy flag is
            // cleared again.
            if (DialogResult != true) CopyModeActivated = false;
        }

        private void TextBoxNameGotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxNameLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                // For example, name and alias both "Price", name changed to "Cost": the alias
                // becomes "Cost". An alias of "Unit price" would be left alone.
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }
        #endregion
    }
}
