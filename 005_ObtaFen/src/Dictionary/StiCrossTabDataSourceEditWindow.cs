/*
 * Edits a cross-tab data source in a dialog. The constructor fills the name and alias boxes and
 * builds a tree of the report's cross-tab components, selecting the one whose name matches the
 * source's NameInSource. It selects the root node instead for a new form or when no cross-tab
 * matches. On OK, both text fields must be non-empty; SaveParam then writes the name, alias and
 * chosen cross-tab into the same data source and rebuilds its columns. The name box's focus
 * handlers keep the alias following the name while the two match.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCrossTabDataSourceEditWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiCrossTabDataSource dataSource;
        private StiDictionary dictionary;
        /// <summary>
        /// Maps each cross-tab's name to its component; BuildDataSources fills it and SaveParam
        /// looks the selection up in it.
        /// </summary>
        private Hashtable CrossTabs;
        /// <summary>
        /// Set when the name box gains focus, read when it loses focus.
        /// </summary>
        private bool isEqualNameAlias;
        #endregion

        public StiCrossTabDataSourceEditWindow(StiDesignerControl designerControl, StiDictionary dictionary, StiCrossTabDataSource dataSource, bool newForm = false)
        {
            this.InitializeComponent();
            // In the visual designer the dialog stops here, so no data is loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.Icon = StiDesignerIconHelper.Get();
            this.treeViewCrossTabSource.InitSelectionElementsOnRightButton();
            this.HelpUrl = StiHelpProvider.Designer.DictionaryDataSourceFromCrossTab;

            this.designerControl = designerControl;
            this.dictionary = dictionary;
            this.dataSource = dataSource;

            this.textBoxName.Text = dataSource.Name;
            this.textBoxAlias.Text = dataSource.Alias;

            // Must follow the field assignments, because BuildDataSources reads the report through
            // dictionary and NameInSource through dataSource.
            BuildDataSources(newForm);

            this.Localize();

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Toolbox.CrossTab(StiImageSize.Double), this.imageDataSourceEmptyData, (StiScaleImageMode)1, false);
            this.textBoxName.Focus();
        }

        public void Localize()
        {
            this.labelDataSourceEmptyData.Text = string.Format(Loc.Get("Notices", "IsNotFound"), Loc.Get("Components", "StiCrossTab"));
            // Strips the ampersand that marks an access key in the localized caption.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void BuildDataSources(bool newForm)
        {
            // A new table each call, so the name map never holds entries from an earlier build.
            this.CrossTabs = new Hashtable();

            var rootItem = new StiTreeViewItem
            {
                IsExpanded = true,
                Tag = null,
                Header = StiTreeViewContentCreator.GetNodeBoldContent(
                    "Cross-Tabs",
                    StiControlsWpfImages.Actions.Folder().ToImage())
            };

            StiTreeViewItem itemSelected = null;

            // Components that are not cross-tabs are skipped, so they never appear in the tree.
            foreach (StiComponent comp in this.dictionary.Report.Designer.ComponentsOnReport)
            {
                var crossTab = comp as StiCrossTab;

                if (crossTab != null)
                {
                    var item = new StiTreeViewItem
                    {
                        Header = StiTreeViewContentCreator.GetNodeBoldContent(
                            crossTab.Name,
                            StiControlsWpfImages.Toolbox.CrossDataBand().ToImage()),
                        Tag = crossTab
                    };

                    rootItem.Items.Add(item);

                    // Hashtable.Add throws ArgumentException if two cross-tabs share a name.
                    this.CrossTabs.Add(crossTab.Name, crossTab);
                    // For a new form nothing is preselected, so the root node gets the selection
                    // below.
                    if (!newForm)
                    {
                        if (comp.Name == this.dataSource.NameInSource)
                        {
                            itemSelected = item;
                            item.IsSelected = true;
                        }
                    }
                }
            }

            // The root node's Tag is null, so saving with it selected clears NameInSource.
            if (itemSelected == null)
                rootItem.IsSelected = true;

            // With no cross-tabs, the tree is hidden and the empty-data panel is shown in its
            // place.
            this.treeViewCrossTabSource.Visibility = (this.CrossTabs.Count > 0).ToVisibility();
            this.panelDataSourceEmptyData.Visibility = (this.CrossTabs.Count == 0).ToVisibility();
            this.treeViewCrossTabSource.Items.Add(rootItem);
        }

        private void SaveParam(ref StiCrossTabDataSource dataSourceWithParam)
        {
            // Only when the caller passes null: a new instance of the edited source's runtime type
            // is created to receive the values.
            if (dataSourceWithParam == null)
                dataSourceWithParam = StiActivator.CreateObject(this.dataSource.GetType()) as StiCrossTabDataSource;

            dataSourceWithParam.Name = this.textBoxName.Text;
            dataSourceWithParam.Alias = this.textBoxAlias.Text;
            // Yields null when nothing is selected or the root folder is selected, since its Tag
            // is not a cross-tab.
            StiCrossTab crossTab = (this.treeViewCrossTabSource.SelectedItem as StiTreeViewItem)?.Tag as StiCrossTab;
            string ctName = string.Empty;
            if (crossTab != null)
                ctName = crossTab.Name;

            // The component is taken from the table, not the tree, so only a cross-tab found while
            // building counts; any other selection falls to the else branch.
            if (this.treeViewCrossTabSource.SelectedItem != null && this.CrossTabs.ContainsKey(ctName))
            {
                dataSourceWithParam.NameInSource = ctName;
                dataSourceWithParam.BuildColumnsForDictionaryPanel((StiCrossTab)this.CrossTabs[ctName]);
            }
            else
            {
                dataSourceWithParam.NameInSource = string.Empty;
                dataSourceWithParam.BuildColumnsForDictionaryPanel(null);
            }
        }

        #region Handles
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            bool ok = true;
            if (this.textBoxName.Text.Length == 0)
            {
                this.error.Text = string.Format(
                    StiLocalization.Get("Errors", "FieldRequire"),
                    StiLocalization.Get("PropertyMain", "Name"));

                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxName.Focus();
                ok = false;
            }

            // Both checks always run; if both boxes are empty, the alias message and focus
            // overwrite the name ones.
            if (this.textBoxAlias.Text.Length == 0)
            {
                this.error.Text = string.Format(
                        StiLocalization.Get("Errors", "FieldRequire"),
                        StiLocalization.Get("PropertyMain", "Alias"));

                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxAlias.Focus();
                ok = false;
            }

            if (ok)
            {
                this.error.Visibility = System.Windows.Visibility.Collapsed;
                // Flags unsaved changes only when the designer has a report loaded.
                if (this.designerControl.Report != null)
                    this.designerControl.Report.IsModified = true;

                // The field is passed, and it is already set, so the values are written into the
                // source given to the constructor.
                this.SaveParam(
                    ref this.dataSource);

                // Setting DialogResult closes the dialog and reports acceptance to the caller.
                this.DialogResult = true;
            }
        }

        private void TextBoxName_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // For example, name "Source1" and alias "Source1" give true, while alias "Orders"
            // gives false.
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                // Continuing the example: renaming to "Sales" makes the alias "Sales" when they
                // matched, and leaves "Orders" untouched otherwise.
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }
        #endregion
    }
}
