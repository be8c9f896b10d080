/*
 * Edits the name, alias, type and value expression of a data column in a dialog that closes with a
 * true result only after every field is filled in. The constructor fills a tree with the report's
 * data through a data builder, and double-clicking a column node appends that column's path to the
 * value expression. Save Copy is shown only in edit mode and runs the same checks as OK. It leaves
 * CopyModeActivated true only when the dialog was accepted, so the caller can tell whether to
 * update the existing column or add a new one.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Check;
using Stimulsoft.Controls.Wpf.Helpers;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiCalcDataColumnEditWindow : StiWindow
    {
        #region Variables
        /// <summary>
        /// Set by btSaveCopy_Click before validation and cleared again when validation fails, so a
        /// rejected copy attempt never leaves it true.
        /// </summary>
        bool copyModeActivated;

        /// <summary>
        /// Gets a value indicating whether the columns copy save mode is activated. For example, an individual calculated column or simple parameter can be saved two ways, to modify existing columns, or to create a new one.
        /// </summary>	
        public bool CopyModeActivated => copyModeActivated;
        #endregion

        #region Methods
        public void Localize()
        {
            this.lbName.Text = StiLocalization.Get("Report", "LabelName");
            this.lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.lbType.Text = StiLocalization.Get("Report", "LabelType");
            this.lbValue.Text = StiLocalization.Get("Report", "LabelValue");
            this.btSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            // WPF marks access keys with an underscore, so the ampersand in the localized text is
            // swapped for it.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoScaling()
        {
            this.cbColumnRun.Header = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Expression());
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Fields are checked in the order name, alias, type, value. The first empty one gets the
        /// error message and focus, and the method returns without closing the dialog. Setting
        /// DialogResult to true closes the dialog.
        /// </summary>
        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbName.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                this.tbName.Focus();
                this.error.Visibility = Visibility.Visible;
                return;
            }

            if (this.tbAlias.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                this.tbAlias.Focus();
                this.error.Visibility = Visibility.Visible;
                return;
            }

            if (this.cbType.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
                this.cbType.Focus();
                this.error.Visibility = Visibility.Visible;
                return;
            }

            if (this.tbValue.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Value"));
                this.tbValue.Focus();
                this.error.Visibility = Visibility.Visible;
                return;
            }

            this.DialogResult = true;
        }

        private void Window_LostFocus(object sender, RoutedEventArgs e)
        {
            // LostFocus bubbles up from child controls, so OriginalSource identifies the name box.
            // Leaving it copies the name over the alias and replaces any alias typed earlier.
            if (e.OriginalSource == this.tbName)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        /// <summary>
        /// Applies the same required-field checks as OK before saving a copy.
        /// </summary>
        private void btSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            this.copyModeActivated = true;
            // Reuses OK's validation; a failed check returns without setting DialogResult, so it
            // stays non-true and the flag is reset.
            buttonOk_Click(sender, e);
            if (this.DialogResult != true)
                this.copyModeActivated = false;
        }

        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiTreeView treeView = sender as StiTreeView;
            StiTreeViewItem selectNode = treeView.SelectedItem as StiTreeViewItem;
            if (selectNode != null)
            {
                // Nodes that are not data columns, such as a data source node, append the
                // builder's NoColumn value instead of a path.
                string columnName = StiWpfDataBuilderEx.NoColumn;

                if (selectNode.Tag is StiDataColumn)
                    columnName = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(selectNode);

                // The text is appended at the end of the expression, not inserted at the caret.
                // The cbColumnRun toggle is then unchecked after each pick.
                this.tbValue.Text += columnName;
                this.cbColumnRun.IsChecked = false;
            }
        }
        #endregion

        #region Methods
        StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();

        public StiCalcDataColumnEditWindow(StiReport report, bool isEditMode)
        {
            InitializeComponent();

            // In the XAML designer the window is only laid out, so no report data, help link or
            // localization is loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);

            this.HelpUrl = Help.StiHelpProvider.Designer.DictionaryCalculatedDataColumn;
            this.Name = StiWindowHelper.GetName(this);

            this.Localize();
            this.DoScaling();

            this.dataBuilder.BuildTreeView(report, this.treeView, null);

            this.treeView.MouseDoubleClick += this.TreeView_MouseDoubleClick;

            // Copy saving is offered only when an existing column is edited; for a new column the
            // button is collapsed.
            this.btSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
            
            this.tbName.Focus();
        }
        #endregion
    }
}
