using System.ComponentModel;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Data;
using ObtaFen.Helpers;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// The data store source window's setup and its form-to-source writer (written from its callers: the launcher,
    /// the data editors, the new connection and select data windows make it with the designer, the dictionary, the
    /// adapter, the source and whether it is new; its handlers call SaveParam), as the WinForms data source form does.
    /// </summary>
    public sealed partial class StiDataStoreSourceEditWindow
    {
        #region Constructors
        public StiDataStoreSourceEditWindow(StiDesignerControl designerControl, StiDictionary dictionary, StiDataAdapterService adapter,
            StiDataStoreSource dataSource, bool newForm)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.dictionary = dictionary;
            this.adapter = adapter;
            this.dataSource = dataSource;

            this.Icon = StiDesignerIconHelper.Get();
            this.Title = StiLocalization.Get("FormDictionaryDesigner", newForm ? "DataSourceNew" : "DataSourceEdit");

            // The property grid shows the selected column or parameter; This_Closed hands it back and unlocks.
            this.windowState = designerControl.Lock(false, true, StiLockPanelsState.Properties, StiLockSelectedPanel.Properties);
            designerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            // The tree edits the source's own columns: Cancel puts these copies back.
            this.Columns = new StiDataColumnsCollection();
            foreach (StiDataColumn column in dataSource.Columns)
                this.Columns.Add((StiDataColumn)column.Clone());
            this.Closed += (s, e) =>
            {
                if (this.ResDialogResult) return;
                dataSource.Columns.Clear();
                foreach (StiDataColumn column in this.Columns)
                    dataSource.Columns.Add(column);
            };

            this.DoScaling();
            this.Localize();

            this.textBoxName.Text = dataSource.Name;
            this.textBoxAlias.Text = dataSource.Alias;
            this.buttonEditNameInSource.Text = dataSource.NameInSource;

            var sqlSource = dataSource as StiSqlSource;
            this.tbSQL.Visibility = sqlSource != null ? Visibility.Visible : Visibility.Collapsed;
            this.buttonParameterNew.Visibility = this.tbSQL.Visibility;
            this.toolButtonViewData.Visibility = sqlSource == null ? Visibility.Visible : Visibility.Collapsed;
            this.toolButtonViewDataSeparator.Visibility = this.toolButtonViewData.Visibility;
            if (sqlSource != null)
            {
                this.tbSqlCommand.Text = sqlSource.SqlCommand;
                this.comboBoxSqlSourceType.SelectedIndex = sqlSource.Type == StiSqlSourceType.StoredProcedure ? 1 : 0;
                this.intUpDownCommandTimeout.Value = sqlSource.CommandTimeout;
            }

            // The code page is the dBase connection's; no other source here has an encoding or a separator.
            var dBase = dataSource is StiDBaseSource ? this.GetDatabase() as StiDBaseDatabase : null;
            this.labelEncoding.Visibility = this.comboBoxCodePage.Visibility = dBase != null ? Visibility.Visible : Visibility.Collapsed;
            if (dBase != null)
            {
                foreach (var name in StiDBaseHelper.CodePageNames)
                    this.comboBoxCodePage.Items.Add(name);
                for (var index = 0; index < StiDBaseHelper.CodePageCodes.GetLength(0); index++)
                {
                    if (StiDBaseHelper.CodePageCodes[index, 1] == dBase.CodePage)
                        this.comboBoxCodePage.SelectedIndex = index;
                }
                if (this.comboBoxCodePage.SelectedIndex == -1) this.comboBoxCodePage.SelectedIndex = 0;
            }
            this.labelDelimiter.Visibility = this.panelDelimiter.Visibility = Visibility.Collapsed;

            this.buttonGetColumnsFromAssembly.Visibility = dataSource is StiBusinessObjectSource ? Visibility.Visible : Visibility.Collapsed;
            this.buttonSaveCopy.Visibility = newForm ? Visibility.Collapsed : Visibility.Visible;
            this.buttonRunQueryBuilder.Visibility = this.CurrentDataSourceSupportsQueryBuilder() ? Visibility.Visible : Visibility.Collapsed;

            this.Build();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the form into the source: a null source becomes a new one of the edited source's type (for a run
        /// or a preview, with copies of the tree's columns and parameters); the edited source keeps its own objects.
        /// </summary>
        private void SaveParam(ref StiDataStoreSource dataSourceWithParam)
        {
            var isCopy = dataSourceWithParam != this.dataSource;
            if (dataSourceWithParam == null)
                dataSourceWithParam = StiActivator.CreateObject(this.dataSource.GetType()) as StiDataStoreSource;

            dataSourceWithParam.Columns.Clear();
            foreach (StiTreeViewItem item in ((StiTreeViewItem)this.treeViewDataSource.Items[0]).Items)
            {
                var column = (StiDataColumn)item.Tag;
                dataSourceWithParam.Columns.Add(isCopy ? (StiDataColumn)column.Clone() : column);
            }

            var sqlSource = dataSourceWithParam as StiSqlSource;
            if (sqlSource != null && this.treeViewDataSource.Items.Count > 1)
            {
                sqlSource.Parameters.Clear();
                foreach (StiTreeViewItem item in ((StiTreeViewItem)this.treeViewDataSource.Items[1]).Items)
                {
                    var parameter = (StiDataParameter)item.Tag;
                    sqlSource.Parameters.Add(isCopy ? (StiDataParameter)parameter.Clone() : parameter);
                }
            }

            dataSourceWithParam.NameInSource = this.buttonEditNameInSource.Text;
            dataSourceWithParam.Name = this.textBoxName.Text;
            dataSourceWithParam.Alias = this.textBoxAlias.Text;
            if (sqlSource != null)
            {
                sqlSource.SqlCommand = this.tbSqlCommand.Text;
                sqlSource.Type = this.comboBoxSqlSourceType.SelectedIndex == 1 ? StiSqlSourceType.StoredProcedure : StiSqlSourceType.Table;
                sqlSource.CommandTimeout = this.intUpDownCommandTimeout.Value;
            }

            var dBase = dataSourceWithParam is StiDBaseSource ? this.GetDatabase() as StiDBaseDatabase : null;
            if (dBase != null && this.comboBoxCodePage.SelectedIndex >= 0)
                dBase.CodePage = StiDBaseHelper.CodePageCodes[this.comboBoxCodePage.SelectedIndex, 1];
        }

        /// <summary>
        /// The connection of the edited source (the database its category names), null if it has none.
        /// </summary>
        private PriviVel GetDatabase()
        {
            return this.dataSource.Dictionary != null ? this.dataSource.GetDatabase() : null;
        }
        #endregion
    }
}
