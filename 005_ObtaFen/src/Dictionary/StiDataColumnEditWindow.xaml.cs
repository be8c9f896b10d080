/*
 * Shows a modal dialog for editing a data column's source name, name, alias, type and primary-key
 * flag. The constructor stores the designer control, localizes the captions and shows the Save
 * Copy button only in edit mode. OK checks that the four text fields are non-empty, reports the
 * first empty one and stays open, or marks the report modified and closes with a true result. Save
 * Copy also closes with a true result but skips validation and sets CopyModeActivated, which
 * callers read afterwards to tell the two outcomes apart. The name box's focus handlers keep the
 * alias equal to the name while the two match.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Base;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Helpers;
#endregion

namespace ObtaFen.Dictionary
{
    public sealed partial class StiDataColumnEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Set by the constructor; OK marks its Report as modified, and a null Report is tolerated.
        /// </summary>
        private StiDesignerControl designerControl;
        #endregion

        #region Properties
        /// <summary>
        /// Only Save Copy sets this, so after a true dialog result it is false for a plain OK and
        /// true for a copy.
        /// </summary>
        public bool CopyModeActivated
        {
            get;
            private set;
        }

        /// <summary>
        /// An indeterminate (null) checkbox state reads as false.
        /// </summary>
        internal bool DataPrimaryKey
        {
            get
            {
                return this.checkBoxPrimaryKey.IsChecked.GetValueOrDefault();
            }
            set
            {
                this.checkBoxPrimaryKey.IsChecked = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Strips '&amp;' access-key markers from the button captions and the trailing ':' from the
        /// labels.
        /// </summary>
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            this.labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource").Replace(":", "");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("Report", "LabelType").Replace(":", "");
            this.checkBoxPrimaryKey.Content = Loc.GetMain("PrimaryKey");
        }
        #endregion

        #region Event handling
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching the handler means focus is moved to the source-name box on the first load
            // only.
            this.Loaded -= new System.Windows.RoutedEventHandler(this.This_Loaded);
            this.textBoxNameInSource.Focus();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false, the same as
            // Cancel.
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        #region Clicks
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            bool hasError = false;
            string message = null;

            // Only the first empty field in the order source name, name, alias, type is reported;
            // with name and alias both empty, only the name message appears.
            if (this.textBoxNameInSource.Text.Length == 0)
            {
                message = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "NameInSource"));
                hasError = true;
            }

            else if (this.textBoxName.Text.Length == 0)
            {
                message = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                hasError = true;
            }

            else if (this.textBoxAlias.Text.Length == 0)
            {
                message = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                hasError = true;
            }

            else if (this.comboBoxType.Text.Length == 0)
            {
                message = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
                hasError = true;
            }     
            // On failure DialogResult stays unset, so the window remains open for correction.
            if (hasError)
            {
                this.error.Text = message;
                this.error.Visibility = Visibility.Visible;
                this.comboBoxType.Focus();
                return;
            }

            // Hides a message left over from an earlier failed attempt.
            this.error.Visibility = Visibility.Collapsed;      
            if (this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }
            // Setting DialogResult on a modal window closes it.
            this.DialogResult = true;            
        }

        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            // No validation runs here; the caller gets the fields as typed.
            this.CopyModeActivated = true;
            this.DialogResult = true;
        }

        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Snapshot of whether name and alias matched when the name box gained focus.
        /// </summary>
        bool isEqualNameAlias;

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Example: with name "Col1" and alias "Col1" the flag is true, so renaming to "Col2"
            // and leaving the box copies "Col2" into the alias; if the alias differed, it is left
            // alone.
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }
        #endregion

        #region Ctor

        public StiDataColumnEditWindow(StiDesignerControl designerControl, bool isEditMode)
        {
            this.InitializeComponent();
            // In the XAML designer the constructor returns before using designerControl or the
            // localization calls.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.DictionaryCreatingAndEditingDataColumns;

            this.designerControl = designerControl;
            this.Localize();
            this.buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion
    }
}
