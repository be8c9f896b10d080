/*
 * Asks for a category name among the report dictionary's variables and accepts it only when it is
 * non-empty and is not an existing category. In edit mode the unchanged original name is also
 * allowed. After the dialog closes, the caller reads NewCategoryName and CopyModeActivated to
 * decide how to apply the name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiCategoryEditWindow : StiWindow
    {
        #region Variables
        private bool isEditMode;
        private string categoryName;
        private StiWpfDesignerControl designerControl;

        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Read straight from the text box, so it returns whatever text is there when read, even
        /// after a cancel.
        /// </summary>
        public string NewCategoryName => this.tbCategoryName.Text;
        #endregion

        #region Methods
        public void Localize()
        {
            this.btSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            this.lbCategoryName.Text = StiLocalization.Get("Report", "LabelCategory");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbCategoryName.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Category"));
                this.error.Visibility = Visibility.Visible;
                this.tbCategoryName.Focus();
                return;
            }

            // With no designer control the duplicate check is skipped, and any non-empty name is
            // accepted.
            if (this.designerControl != null)
            {
                // Without this shortcut, an unchanged name in edit mode would match its own
                // category and be rejected as a duplicate.
                if (this.isEditMode == true && this.categoryName == this.tbCategoryName.Text)
                {
                    this.DialogResult = true;
                    return;
                }

                if (this.designerControl.Report.Dictionary.Variables.ContainsCategory(this.tbCategoryName.Text))
                {
                    this.error.Text = StiLocalization.Get("A_WebViewer", "CategoryAlreadyExists");
                    this.error.Visibility = Visibility.Visible;
                    this.tbCategoryName.Focus();
                    return;
                }
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Unlike OK, this closes with a true result without the empty-name or duplicate checks.
        /// </summary>
        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyModeActivated = true;
            this.DialogResult = true;
        }
        #endregion

        #region Constructor
        public StiCategoryEditWindow(StiWpfDesignerControl designerControl, string categoryName, bool isEditMode)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.categoryName = categoryName;
            this.isEditMode = isEditMode;

            this.Name = StiWindowHelper.GetName(this);

            this.tbCategoryName.Text = categoryName;
            this.Localize();

            this.tbCategoryName.Focus();
            // Save Copy is only offered for an existing category; when creating a new one the
            // button is collapsed.
            this.btSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion
    }
}
