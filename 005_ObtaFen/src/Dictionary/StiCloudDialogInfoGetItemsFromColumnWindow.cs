/*
 * A dialog for picking two report data columns, one for keys and one for values, each shown in its
 * own tree. The constructor builds both trees from the report and tags each tree with the text box
 * it fills. A double-click on a tree node writes that node's column path into the tagged box and
 * unchecks the matching toggle button. OK marks the designer's report as modified and closes with
 * a true result, while Cancel and Escape just close.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Dictionary;


namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudDialogInfoGetItemsFromColumnWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Read only when OK is clicked, to flag its report as modified.
        /// </summary>
        private StiDesignerControl designerControl;
        #endregion

        #region Methods
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops Escape from being processed further once the
                // window closes.
                e.Handled = true;
                this.Close();
            }
        }

        private void TreeViewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var tree = sender as StiTreeView;
            var selectedItem = tree.SelectedItem as StiTreeViewItem;
            TextBox textBox = null;

            if (selectedItem != null)
            {
                // A node that is not a data column, such as a table node, writes NoColumn instead
                // of a path.
                string columnPath = StiCloudDataBuilderEx.NoColumn;

                if (selectedItem.Tag is StiDataColumn)
                {
                    columnPath = StiCloudDataBuilderEx.GetColumnPathFromNodeWithAlias(selectedItem);
                }

                // The tree's Tag holds the text box assigned in the constructor.
                textBox = tree.Tag as TextBox;
                textBox.Text = columnPath;
            }

            // The return stops the values check once the keys box has been matched.
            if (textBox == this.textBoxColumnKeys)
            {
                this.buttonColumnKeys.IsChecked = false;
                return;
            }

            if (textBox == this.textBoxColumnValues)
            {
                this.buttonColumnValues.IsChecked = false;
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // This runs before DialogResult is set, because setting DialogResult on a modal window
            // closes it.
            if (this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            this.DialogResult = true;
        }
        #endregion

        #region Localization
        public void Localize()
        {
            this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "SelectColumns");
            // Removes the "&" accelerator markers from the localized captions.
            this.buttonOK.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Constructor
        public StiCloudDialogInfoGetItemsFromColumnWindow(StiDesignerControl designerControl, StiReport report)
        {
            InitializeComponent();

            // In the visual designer only the XAML is loaded, so no trees are built and no
            // handlers are attached.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            // The Tag assignments that follow let the shared double-click handler find the text
            // box for either tree.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnKeys);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnValues);
            (treeViewColumnKeys as FrameworkElement).Tag = textBoxColumnKeys;
            (treeViewColumnValues as FrameworkElement).Tag = textBoxColumnValues;

            var builder = new StiCloudDataBuilderEx();

            // Each tree is built from the report together with its box's current text.
            builder.BuildTreeView(report, treeViewColumnKeys, textBoxColumnKeys.Text);
            builder.BuildTreeView(report, treeViewColumnValues, textBoxColumnValues.Text);

            this.treeViewColumnKeys.MouseDoubleClick += new MouseButtonEventHandler(TreeViewMouseDoubleClick);
            this.treeViewColumnValues.MouseDoubleClick += new MouseButtonEventHandler(TreeViewMouseDoubleClick);

            Localize();
        }
        #endregion
    }
}
