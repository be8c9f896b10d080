/*
 * A WPF dialog for entering a data parameter's name, type and value expression, with a tree of the
 * report's data to pick columns from. The constructor builds that tree, localizes the labels and
 * hooks double-click so that choosing a node appends its column path to the value text. OK checks
 * the name and then the type before closing with a true result. Save Copy also closes with true
 * but first sets CopyModeActivated, so the caller can tell the two outcomes apart after the dialog
 * returns.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiDataParameterEditWindow : StiWindow
    {
        #region fields
        private StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();
        /// <summary>
        /// Set only by the Save Copy handler, so it stays false when the dialog closes through OK
        /// or Cancel.
        /// </summary>
        private bool copyModeActivated = false;
        public bool CopyModeActivated
        {
            get
            {
                return copyModeActivated;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.lbName.Text = StiLocalization.Get("Report", "LabelName");
            this.lbType.Text = StiLocalization.Get("Report", "LabelType");
            this.lbValue.Text = StiLocalization.Get("Report", "LabelExpression");
            this.btSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            // WPF marks access keys with an underscore, so an ampersand in the localized text is
            // turned into one.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoScaling()
        {
            this.cbColumnRun.Content = StiControlsWpfImages.Dictionary.Function().ToImage();
        }
        #endregion

        #region Handlers
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            var hasError = false;
            string errorMessage = null;

            // Only the first missing field is reported: with both boxes empty, the Name message is
            // shown.
            if (this.tbName.Text.Length == 0)
            {
                hasError = true;
                errorMessage = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
            }
            else if(this.cbType.Text.Length == 0)
            {
                hasError = true;
                errorMessage = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
            }

            if(hasError)
            {
                error.Text = errorMessage;
                // Focus returns to the name box even when the type is the missing field.
                this.tbName.Focus();
                this.error.Visibility = Visibility.Visible;
                return;
            }

            // Setting DialogResult closes a window shown with ShowDialog.
            this.DialogResult = true;
        }

        private void btSaveCopyClick(object sender, RoutedEventArgs e)
        {
            this.copyModeActivated = true;
            this.DialogResult = true;
        }

        private void treeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var treeView = sender as StiTreeView;
            var selectedItem = (treeView.SelectedItem as StiTreeViewItem);
            if (selectedItem != null)
            {
                // Nodes that are not data columns append the builder's NoColumn value instead of a
                // column path.
                var columnPath = StiWpfDataBuilderEx.NoColumn;
                if (selectedItem.Tag is StiDataColumn)
                {
                    columnPath = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(selectedItem);
                }
                this.tbValue.Text += columnPath;
                // Unchecks the column toggle once a pick has been made.
                this.cbColumnRun.IsChecked = false;
            }
        }
        #endregion

        public StiDataParameterEditWindow(StiReport report, bool isEditMode)
        {
            this.InitializeComponent();

            // Skips the report-dependent setup so the XAML designer can render the window.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);
            this.HelpUrl = StiHelpProvider.Designer.DictionaryDataQueriesParameters;
            Name = StiWindowHelper.GetName(this);

            this.tbName.Focus();

            Localize();
            DoScaling();

            // Needs the controls created by InitializeComponent above.
            dataBuilder.BuildTreeView(report, this.treeView, null);
            this.treeView.MouseDoubleClick += new MouseButtonEventHandler(this.treeViewMouseDoubleClick);

            // Save Copy is only offered when an existing parameter is being edited.
            this.btSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
