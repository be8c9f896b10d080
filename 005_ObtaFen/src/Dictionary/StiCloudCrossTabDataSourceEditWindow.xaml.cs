/*
 * A WPF dialog that edits the name, alias and source cross-tab of a cross-tab data source. It
 * lists every cross-tab component on the report in a tree under one root node. Unless the form is
 * new, it pre-selects the cross-tab whose name matches the data source's NameInSource. While the
 * name and alias were equal when the name box took focus, the alias follows edits to the name. OK
 * checks that neither field is empty, marks the report modified and writes the fields and the
 * chosen cross-tab back into the data source before setting a true dialog result. Cancel or Escape
 * close without writing anything.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Dictionary
{
	public sealed partial class StiCloudCrossTabDataSourceEditWindow : StiWindow, IComponentConnector
	{
		private StiDesignerControl designerControl;
		private StiCrossTabDataSource dataSource;
		private StiDictionary dictionary;
		/// <summary>
		/// Maps each cross-tab name to its component; it is filled by BuildDataSources and read by
		/// SaveParam, and two cross-tabs with the same name would make Hashtable.Add throw.
		/// </summary>
		private Hashtable CrossTabs;
		/// <summary>
		/// Set when the name box gains focus and read when it loses focus, to decide whether the
		/// alias is overwritten.
		/// </summary>
		private bool isEqualNameAlias;

		public StiCloudCrossTabDataSourceEditWindow(StiDesignerControl designerControl, StiDictionary dictionary, StiCrossTabDataSource dataSource, bool newForm = false)
		{
            this.InitializeComponent();
            // Returns in the visual designer before any constructor argument is used.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvCrossTabSource);
            this.HelpUrl = "user-manual/data_data_dictionary_datasources_data_from_cross_tab.htm";
            this.designerControl = designerControl;
            this.dictionary = dictionary;
            this.dataSource = dataSource;
            this.textBoxName.Text = dataSource.Name;
            this.textBoxAlias.Text = dataSource.Alias;

            // The tree is built before the name box is focused; newForm stops any cross-tab from
            // being pre-selected.
            this.BuildDataSources(newForm);
            this.Localize();
            this.textBoxName.Focus();
		}

		public void Localize()
		{
            // Strips '&' characters from the localized button captions.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
		}

		private void BuildDataSources(bool newForm)
		{
		    this.CrossTabs = new Hashtable();

            var rootCT = new StiTreeViewItem
            {
                IsExpanded = true,
                Tag = null,
                Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(
                    "Cross-Tabs",
                    StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Folder()))
            };

            // Stays null when nothing matches or the form is new; the root is then selected, so
            // SaveParam finds no cross-tab and clears NameInSource.
            StiTreeViewItem foundedCT = null;

		    foreach (StiComponent comp in this.dictionary.Report.Designer.ComponentsOnReport)
		    {
		        var ct = comp as StiCrossTab;

		        if (ct == null) continue;

                var node = new StiTreeViewItem
                {
                    Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(
                        ct.Name,
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Toolbox16.GetByName("StiCrossDataBand"))),
                    Tag = ct
                };

                rootCT.Items.Add(node);

		        this.CrossTabs.Add(ct.Name, ct);

		        // Only the cross-tab whose Name equals NameInSource is selected, e.g. NameInSource
		        // "CrossTab1" selects the node for CrossTab1.
		        if (newForm || comp.Name != this.dataSource.NameInSource) continue;

		        foundedCT = node;
                node.IsSelected = true;
            }

            if (foundedCT == null)
            {
                rootCT.IsSelected = true;
            }

            this.tvCrossTabSource.Items.Add(rootCT);
        }

		/// <summary>
		/// Creates a new instance of the data source's runtime type only when given null;
		/// ButtonOK_Click passes the existing field by ref.
		/// </summary>
		private void SaveParam(ref StiCrossTabDataSource dataSourceWithParam)
        {
            if (dataSourceWithParam == null)
            {
                dataSourceWithParam = Stimulsoft.Base.StiActivator.CreateObject(this.dataSource.GetType()) as StiCrossTabDataSource;
            }

            dataSourceWithParam.Name = this.textBoxName.Text;
            dataSourceWithParam.Alias = this.textBoxAlias.Text;

            // The root node's Tag is null, so selecting the root gives an empty name that is not a
            // key in CrossTabs and takes the else branch.
            var ct = (this.tvCrossTabSource.SelectedItem as StiTreeViewItem)?.Tag as StiCrossTab;
            var selCTName = ct != null ? ct.Name : string.Empty;

            if (this.tvCrossTabSource.SelectedItem != null &&
                this.CrossTabs.ContainsKey(selCTName))
            {
                dataSourceWithParam.NameInSource = selCTName;
                // Columns are rebuilt from the chosen cross-tab; the else branch passes null
                // instead.
                dataSourceWithParam.BuildColumnsForDictionaryPanel((StiCrossTab)this.CrossTabs[selCTName]);
            }
            else
            {
                dataSourceWithParam.NameInSource = string.Empty;
                dataSourceWithParam.BuildColumnsForDictionaryPanel(null);
            }
        }

		private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marks the key handled so Escape goes no further, then closes without saving.
                e.Handled = true;
                this.Close();
            }
        }

		private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
			this.Close();
		}

		private void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			var res = true;

			// Both checks always run; if both fields are empty, the alias message replaces the
			// name message and the alias box ends up focused.
			if (this.textBoxName.Text.Length == 0)
			{
				this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
				this.error.Visibility = Visibility.Visible;
				this.textBoxName.Focus();
				res = false;
			}

			if (this.textBoxAlias.Text.Length == 0)
			{
				this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
				this.error.Visibility = Visibility.Visible;
				this.textBoxAlias.Focus();
				res = false;
			}

			if (res)
			{
				this.error.Visibility = Visibility.Collapsed;

				// The report is flagged modified only when one is loaded.
				if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

				// Passed by ref so SaveParam can replace the field when it is null.
				this.SaveParam(ref this.dataSource);
				this.DialogResult = true;
			}
		}

		private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
		{
			// Example: with name and alias both "Data1", changing the name to "Data2" sets the
			// alias to "Data2" on lost focus, while an alias that already differed is left alone.
			this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
		}

		private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
		{
			if (this.isEqualNameAlias) this.textBoxAlias.Text = this.textBoxName.Text;
		}
	}
}
