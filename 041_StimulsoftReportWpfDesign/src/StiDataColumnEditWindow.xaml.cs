/*
 * Dialog for entering or editing a data column's name in source, name, alias and type. The
 * constructor focuses the name-in-source box and calls Localize to fill labels and buttons from
 * the localization tables. OK checks the four fields in order and shows the first empty one's
 * message instead of closing. Save Copy closes at once with CopyModeActivated set, so the caller
 * can tell the two results apart. The focus handlers on the name box share oldValue so that alias
 * and name in source follow edits to the name while they still match it.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using System.Windows.Controls;
using System.Windows;
using System;
using System.ComponentModel;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiDataColumnEditWindow : StiWindow
    {
        #region Methods.Localize
        public void Localize()
        {
            this.btSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            this.labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource");
            this.lbName.Text = StiLocalization.Get("Report", "LabelName");
            this.lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbType.Text = StiLocalization.Get("Report", "LabelType");

            // WPF marks access keys with an underscore, so the ampersand in the localized text is
            // swapped for one to keep the shortcut letter working.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Methods.Event
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            var isError = false;
            string textError = null;

            // Only the first empty field is reported, checked in the order name in source, name,
            // alias, type. Just Length is tested, so a field holding only spaces counts as filled.
            if (this.textBoxNameInSource.Text.Length == 0)
            {
                textError = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "NameInSource"));
                isError = true;
            }
            else if (this.tbName.Text.Length == 0)
            {
                textError = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                isError = true;
            }
            else if (this.tbAlias.Text.Length == 0)
            {
                textError = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                isError = true;
            }
            else if (this.cbType.Text.Length == 0)
            {
                textError = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
                isError = true;
            }

            // On failure the message is shown in errorControl and DialogResult stays unset, so the
            // dialog remains open.
            if (isError)
            {
                this.errorControl.Text = textError;
                this.cbType.Focus();
                this.errorControl.Visibility = Visibility.Visible;
                return;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Closes without running the required-field checks; the caller reads CopyModeActivated to
        /// treat this close as saving a copy.
        /// </summary>
        private void btSaveCopyClick(object sender, RoutedEventArgs e)
        {
            this.copyModeActivated = true;
            this.DialogResult = true;
        }
        #endregion

        #region Events
        public bool CopyModeActivated => this.copyModeActivated;

        private void tbNameGotFocus(object sender, RoutedEventArgs e)
        {
            // Keeps the name as it was before editing, for tbNameLostFocus to compare against.
            this.oldValue = this.tbName.Text;
        }

        private void tbNameLostFocus(object sender, RoutedEventArgs e)
        {
            // A field that still equals the old name is taken as not customized and follows the
            // new name. Example: name, alias and name in source are all "Col1" and the name is
            // changed to "Price", so both others become "Price"; an alias of "Cost" would stay.
            if (this.oldValue == this.tbAlias.Text)
            {
                this.tbAlias.Text = this.tbName.Text;
            }

            if (this.oldValue == this.textBoxNameInSource.Text)
            {
                this.textBoxNameInSource.Text = this.tbName.Text;
            }
        }
        #endregion

        public StiDataColumnEditWindow(bool isEditMode)
        {
            this.InitializeComponent();

            // In the XAML designer the constructor stops here, so the help link, window name and
            // localized text are set only at run time.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = StiHelpProvider.Designer.DictionaryCreatingAndEditingDataColumns;

            this.Name = StiWindowHelper.GetName(this);

            this.textBoxNameInSource.Focus();
            this.Localize();

            // Save Copy is offered only when the window is opened in edit mode.
            this.btSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Name text captured when the name box gets focus; null until it first does.
        /// </summary>
        private string oldValue;
        /// <summary>
        /// Set only by the Save Copy handler and never cleared within the window.
        /// </summary>
        private bool copyModeActivated;
    }
}
