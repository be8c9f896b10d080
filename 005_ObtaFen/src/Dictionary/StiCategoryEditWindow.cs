/*
 * Shows a dialog for naming a new or existing category, with check boxes for showing it on the
 * parameters panel and for collapsing it; callers read NewCategoryName, NewRequestFromUser,
 * NewReadOnly (the Collapsed box) and CopyModeActivated. The constructor saves the report's
 * ParametersOrientation. When the panel option is on and that orientation is horizontal, a warning
 * with a switch button appears, and the button sets the report to vertical at once. Closing
 * without DialogResult true puts the saved orientation back. OK requires a name and, in variable
 * mode, one not already used by a variable category.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Designer;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Windows;

namespace ObtaFen.Dictionary
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCategoryEditWindow.#BindData()")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCategoryEditWindow.#Properties_Changed(System.Object,System.EventArgs)")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCategoryEditWindow.#This_Loaded(System.Object,System.Windows.RoutedEventArgs)")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "OK", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCategoryEditWindow.#ButtonOK_Click(System.Object,System.Windows.RoutedEventArgs)")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Ok", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCategoryEditWindow.#ButtonOK_Click(System.Object,System.Windows.RoutedEventArgs)")]
    public sealed partial class StiCategoryEditWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Gets a value indicating whether the user have performed copy mode after dialog closing.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Gets a value for new category name.
        /// </summary>
        public string NewCategoryName => this.textBoxCategoryName.Text;

        /// <summary>
        /// Gets a value for new RequestFromUser property.
        /// </summary>
        public bool NewRequestFromUser => this.checkBoxShowOnParametersPanel.IsChecked.GetValueOrDefault();

        /// <summary>
        /// Gets a value for new ReadOnly property.
        /// </summary>
        public bool NewReadOnly => this.checkBoxCategoryCollapsed.IsChecked.GetValueOrDefault();

        #endregion

        // Turns on the duplicate-name check in ButtonOK_Click.
        private bool isVariableMode;
        // Original name, compared on OK so an unchanged name in edit mode is accepted as is.
        private string categoryName;
        private bool isEditMode;
        private StiDesignerControl designerControl;
        // Report orientation at construction, restored by This_Closed unless the dialog was
        // accepted.
        private StiOrientation savedParametersOrientation;

        // Reads designerControl.Report here, so the report must already be set when the dialog is
        // built.
        public StiCategoryEditWindow(StiDesignerControl designerControl, string categoryName, bool isEditMode, bool isVariableMode = false, bool requestFromUser = false, bool readOnly = false)  
        {
            this.InitializeComponent();

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Icon = StiDesignerIconHelper.Get();

                this.designerControl = designerControl;
                this.categoryName = categoryName;
                this.isEditMode = isEditMode;
                this.isVariableMode = isVariableMode;
                this.savedParametersOrientation = designerControl.Report.ParametersOrientation;

                this.textBoxCategoryName.Text = categoryName;
                this.Localize();

                ReadShowOnParametersPanel(requestFromUser, readOnly);
                // Save Copy visibility follows isEditMode through the ToVisibility extension.
                this.buttonSaveCopy.Visibility = isEditMode.ToVisibility();
            }
        }

        /// <summary>
        /// Localizing WPF control
        /// </summary>
        public void Localize()
        {
            this.labelCategoryName.Text = StiLocalization.Get("Report", "LabelCategory").Replace(":", "");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            // The switch caption and the warning both name the vertical orientation as the target.
            this.buttonSwitch.Content = string.Format(Loc.Get("Buttons", "SwitchTo"), Loc.GetEnum("StiOrientationVertical"));
            this.checkBoxShowOnParametersPanel.Content = Loc.GetReport("ShowOnParametersPanel");
            this.checkBoxCategoryCollapsed.Content = Loc.GetMain("Collapsed");
            this.labelErrorMessage.Text = string.Format(Loc.Get("Messages", "SwitchParametersOrientation"), Loc.GetEnum("StiOrientationVertical"));
        }

        private void ReadShowOnParametersPanel(bool requestFromUser, bool readOnly)
        {
            this.checkBoxShowOnParametersPanel.IsChecked = requestFromUser;
            this.checkBoxCategoryCollapsed.IsChecked = readOnly;
        }

        // Example: panel option checked with a horizontal report shows the switch panel; after
        // switching to vertical, or with the box unchecked, it is collapsed. It runs on load and
        // after the switch.
        private void CheckErrors()
        {
            this.panelSwitch.Visibility = this.checkBoxShowOnParametersPanel.IsChecked.GetValueOrDefault() && this.designerControl.Report.ParametersOrientation == StiOrientation.Horizontal ? Visibility.Visible : Visibility.Collapsed;
        }

        #region Handlers
        // Changes the report immediately rather than on OK, which is why This_Closed may need to
        // undo it.
        private void ButtonSwitch_Click(object sender, RoutedEventArgs e)
        {
            designerControl.Report.ParametersOrientation = StiOrientation.Vertical;
            CheckErrors();
        }

        // DialogResult stays null for Escape, Cancel or the window's close box, so the switch is
        // undone; OK and Save Copy set it true and keep it.
        private void This_Closed(object sender, EventArgs e)
        {
            if (!this.DialogResult.GetValueOrDefault())
            {
                designerControl.Report.ParametersOrientation = savedParametersOrientation;
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(This_Loaded);
            CheckErrors();
            this.textBoxCategoryName.Focus();
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        // Setting DialogResult to true closes a window shown with ShowDialog, so each accepting
        // branch ends the dialog.
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.textBoxCategoryName.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Category"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxCategoryName.Focus();
            }
            else
            {
                if (this.isVariableMode)
                {
                    // Editing without renaming skips the duplicate check, which would otherwise
                    // find the category's own name, and does not mark the report modified.
                    if (this.isEditMode && this.categoryName == this.textBoxCategoryName.Text)
                    {
                        this.DialogResult = true;
                        return;
                    }

                    // Only variable categories are checked for a clash; outside variable mode any
                    // non-empty name is accepted.
                    if (this.designerControl.Report.Dictionary.Variables.ContainsCategory(this.textBoxCategoryName.Text))
                    {
                        this.error.Text = StiLocalization.Get("A_WebViewer", "CategoryAlreadyExists");
                        this.error.Visibility = Visibility.Visible;
                        this.textBoxCategoryName.Focus();
                        return;
                    }
                }

                this.error.Visibility = Visibility.Collapsed;
                if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;
                this.DialogResult = true;
            }
        }

        // Save Copy skips both name checks and the modified flag.
        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.CopyModeActivated = true;
            this.DialogResult = true;
        }
        #endregion
    }
}
