/*
 * Edits a data source that takes its data from a cross-tab on the report: the user sets a name and
 * alias and picks a cross-tab from a tree. The tree lists every cross-tab among the designer's
 * components under one group node. A lookup table keyed by cross-tab name lets SaveParam map the
 * selected node back to its component. On OK, when both fields are filled, SaveParam writes the
 * name, alias and NameInSource into the data source. It then rebuilds the columns from the chosen
 * cross-tab, or with null when none is chosen.
 */
using System.Collections;
using System.Windows;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiCrossTabDataSourceEditWindow : StiWindow
    {
        #region Variables
        StiCrossTabDataSource dataSource;
        StiDictionary dictionary;

        /// <summary>
        /// Maps each cross-tab's Name to its component; BuildDataSources fills it and SaveParam
        /// reads it.
        /// </summary>
        Hashtable CrossTabs;
        #endregion

        private void Window_LostFocus(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource == this.tbName)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // Both checks run even when the first fails. With both fields empty, the alias message
            // replaces the name message and the alias box ends with focus.
            bool res = true;

            if (this.tbName.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                this.tbName.Focus();
                this.error.Visibility = Visibility.Visible;
                res = false;
            }

            if (this.tbAlias.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                this.tbAlias.Focus();
                this.error.Visibility = Visibility.Visible;
                res = false;
            }

            if (res)
            {
                this.SaveParam(ref this.dataSource);
                this.DialogResult = true;
            }
        }

        private void BuildDataSources(bool newForm)
        {
            #region get Cross-Tabs
            #region CrossTabs
            // The table is recreated on each call, so it holds only the cross-tabs found in this
            // build.
            CrossTabs = new Hashtable();
            StiTreeViewItem crossTabsGroup = new StiTreeViewItem();
            crossTabsGroup.IsExpanded = true;
            crossTabsGroup.Tag = null;
            crossTabsGroup.Header = StiTreeViewHelper.GetNodeContent("Cross-Tabs", StiControlsWpfImages.Actions.Folder(StiImageSize.Small));

            StiTreeViewItem crossTabSelectedNode = null;
            foreach (StiComponent comp in dictionary.Report.Designer.ComponentsOnReport)
            {
                StiCrossTab crossTab = comp as StiCrossTab;
                if (crossTab != null)
                {
                    StiTreeViewItem node = new StiTreeViewItem();
                    node.Header = StiTreeViewHelper.GetNodeContent(crossTab.Name, StiControlsWpfImages.Toolbox.CrossDataBand(StiImageSize.Small));
                    node.Tag = crossTab;
                    crossTabsGroup.Items.Add(node);
                    // Hashtable.Add throws ArgumentException on a duplicate key, so this relies on
                    // cross-tab names being unique among the components.
                    CrossTabs.Add(crossTab.Name, crossTab);

                    // For a new data source no node is preselected; when editing, the cross-tab
                    // whose name equals NameInSource is selected.
                    if (!newForm)
                    {
                        if (comp.Name == dataSource.NameInSource)
                        {
                            crossTabSelectedNode = node;
                            node.IsSelected = true;
                        }
                    }
                }
            }

            // If nothing matched, the group node is selected. Its Tag is null, so saving without
            // another pick clears NameInSource.
            if (crossTabSelectedNode == null)
                crossTabsGroup.IsSelected = true;

            this.tvCrossTabSource.Items.Add(crossTabsGroup);
            #endregion

            #endregion
        }

        /// <summary>
        /// Passed by ref so that a null argument can be replaced with a new instance of the same
        /// runtime type as the edited data source.
        /// </summary>
        private void SaveParam(ref StiCrossTabDataSource dataSourceWithParam)
        {
            if (dataSourceWithParam == null)
                dataSourceWithParam = StiActivator.CreateObject(this.dataSource.GetType()) as StiCrossTabDataSource;

            dataSourceWithParam.Name = this.tbName.Text;
            dataSourceWithParam.Alias = this.tbAlias.Text;

            // The group node's null Tag, or no selection, gives a null crossTab and leaves key
            // empty. That takes the else branch unless a cross-tab is itself named with an empty
            // string.
            StiCrossTab crossTab = (this.tvCrossTabSource.SelectedItem as StiTreeViewItem)?.Tag as StiCrossTab;
            string key = string.Empty;
            if (crossTab != null) key = crossTab.Name;

            if ((this.tvCrossTabSource.SelectedItem != null) && CrossTabs.ContainsKey(key))
            {
                dataSourceWithParam.NameInSource = key;
                dataSourceWithParam.BuildColumnsForDictionaryPanel((StiCrossTab)CrossTabs[key]);
            }
            else
            {
                dataSourceWithParam.NameInSource = string.Empty;
                dataSourceWithParam.BuildColumnsForDictionaryPanel(null);
            }
        }

        /// <summary>
        /// Treated as editing an existing source: newForm is false, so the cross-tab named by
        /// NameInSource gets preselected.
        /// </summary>
        public StiCrossTabDataSourceEditWindow(StiDictionary dictionary, StiCrossTabDataSource dataSource)
            : this(dictionary, dataSource, false)
        {
        }

        /// <summary>
        /// Passing true for newForm skips preselecting a cross-tab, leaving the group node
        /// selected.
        /// </summary>
        public StiCrossTabDataSourceEditWindow(StiDictionary dictionary, StiCrossTabDataSource dataSource, bool newForm)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvCrossTabSource);

            this.HelpUrl = StiHelpProvider.Designer.DictionaryDataSourceFromCrossTab;

            this.dictionary = dictionary;
            this.dataSource = dataSource;

            this.tbName.Text = dataSource.Name;
            this.tbAlias.Text = dataSource.Alias;

            this.BuildDataSources(newForm);
        }
   }
}
