/*
 * Dialog for entering a category name, with Save Copy offered only in edit mode. OK rejects an
 * empty name. In variable mode it also accepts an unchanged name when editing and rejects a name
 * already used by a category among the report's variables. On success it marks the report modified
 * and sets DialogResult; Save Copy sets CopyModeActivated and DialogResult without any checks.
 * NewCategoryName returns the box's current text.
 */
using System.ComponentModel;

using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Dictionary {

    /// <summary>
    /// Interaction logic for StiCloudCategoryEditWindow.xaml
    /// </summary>
    public sealed partial class StiCloudCategoryEditWindow : StiWindow {

        #region Fields
        private StiDesignerControl designerControl;
        /// <summary>
        /// Name the category had when the dialog opened; in variable edit mode it keeps an
        /// unchanged name from being reported as a duplicate.
        /// </summary>
        private string categoryName;
        private bool isEditMode;
        /// <summary>
        /// Turns on the duplicate check against the categories of the report's variables; other
        /// modes skip it.
        /// </summary>
        private bool isVariableMode;
        #endregion

        #region Properties
        public bool CopyModeActivated { get; private set; }

        public string NewCategoryName {
            get {
                return this.textBoxCategoryName.Text;
            }
        }
        #endregion

        public void Localize() {
            this.labelCategoryName.Text = StiLocalization.Get("Report", "LabelCategory").Replace(":", "");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
        }

        public StiCloudCategoryEditWindow(StiDesignerControl designerControl, string categoryName, bool isEditMode, bool isVariableMode = false) {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this) == true)
                return;

            this.designerControl = designerControl;
            this.categoryName = categoryName;
            this.isEditMode = isEditMode;
            this.isVariableMode = isVariableMode;
            Localize();
            this.buttonSaveCopy.Visibility = isEditMode ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        #region Handlers
        private void OnWindowLoaded(object sender, System.Windows.RoutedEventArgs e) {
            // Detaches itself so focusing happens only on the first load.
            this.Loaded -= this.OnWindowLoaded;
            this.textBoxCategoryName.Focus();
        }

        /// <summary>
        /// Enter acts like the OK button, with its validation and DialogResult. Escape closes
        /// without a result, as Cancel does.
        /// </summary>
        private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == System.Windows.Input.Key.Enter) {
                e.Handled = true;
                // The OK handler only marks the arguments handled, so fresh ones are enough.
                this.ButtonOK_Click(this.buttonOK, new System.Windows.RoutedEventArgs());
            }
            else if (e.Key == System.Windows.Input.Key.Escape) {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCance_Click(object sender, System.Windows.RoutedEventArgs e) {
            e.Handled = true;
            this.Close();
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e) {
            e.Handled = true;

            if (this.textBoxCategoryName.Text.Length == 0) {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Category"));
                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxCategoryName.Focus();
                return;
            }

            if (this.isVariableMode) {
                // Editing "Main" and confirming "Main" closes before the lookup, which would
                // otherwise find "Main" itself. This path also leaves IsModified unchanged.
                if (this.isEditMode && this.categoryName == textBoxCategoryName.Text) {
                    this.DialogResult = true;
                    return;
                }

                if (this.designerControl.Report.Dictionary.Variables.ContainsCategory(this.textBoxCategoryName.Text)) {
                    this.error.Text = StiLocalization.Get("A_WebViewer", "CategoryAlreadyExists");
                    this.error.Visibility = System.Windows.Visibility.Visible;
                    this.textBoxCategoryName.Focus();
                    return;
                }
            }

            this.error.Visibility = System.Windows.Visibility.Collapsed;

            if (this.designerControl.Report != null) {
                this.designerControl.Report.IsModified = true;
            }

            // Setting DialogResult closes the window when it was opened with ShowDialog.
            this.DialogResult = true;
        }

        private void ButtonSaveCopy_Click(object sender, System.Windows.RoutedEventArgs e) {
            e.Handled = true;

            // Set before DialogResult, because setting DialogResult closes the window.
            this.CopyModeActivated = true;
            this.DialogResult = true;
        }
        #endregion
    }
}
