/*
 * Edits a virtual data source: its name, its alias, the base data source it reads from, and its
 * sort, filter, group and result settings, each on its own tab. The constructor loads these values
 * from the given source into the controls. Choosing a base source in the tree hands it to all four
 * column editors. OK checks the alias and name, then SaveParam writes the values back and rebuilds
 * the source's column list from the group columns and result entries, keeping earlier column types
 * by name. The form's settings are stored when it closes.
 */
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Dictionary.Design
{
	public class StiVirtualSourceEditForm : System.Windows.Forms.Form
	{
		#region Fields
		/// <summary>
		/// Name text captured when the name box gains focus, compared with the alias when focus
		/// leaves.
		/// </summary>
		private string oldValue;
        private StiVirtualSource dataSource;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList ilButtons;
        private StiDictionary dictionary;
        private StiDataAdapterService adapter;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.ToolTip toolTip1;
        private Stimulsoft.Controls.StiMenuProvider stiMenuProvider1;
        private Stimulsoft.Report.Design.Wizards.StiDataSourcePanel pnAvailableDataSources;
        private StiColumnsGroup columnsGroup;
        private Stimulsoft.Report.Design.Wizards.StiColumnsSort columnsSort;
        public System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label lbAlias;
        public System.Windows.Forms.TextBox tbAlias;
        /// <summary>
        /// Taken from the report's DataSources; the tree offers these as possible base sources.
        /// </summary>
        private StiDataSourcesCollection availableDataSources;
        private Stimulsoft.Report.Design.Wizards.StiColumnsFilters columnsFilters;
        private Stimulsoft.Controls.StiTabulator TabControl;
        private Stimulsoft.Controls.StiTabulatorPage pageDataSource;
        private Stimulsoft.Controls.StiTabulatorPage pageSort;
        private Stimulsoft.Controls.StiTabulatorPage pageFilters;
        private Stimulsoft.Controls.StiTabulatorPage pageGroups;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        private Stimulsoft.Controls.StiTabulatorPage pageResults;
        private StiColumnsResults columnsResults;

        private StiReport report;
		#endregion

		#region Konstruktor
        public StiVirtualSourceEditForm(StiDictionary dictionary, StiDataAdapterService adapter, StiVirtualSource dataSource)
            : this(dictionary, adapter, dataSource, false)
        {
        }

        private Stimulsoft.Report.Design.StiNodesMemory NodesMemory = new Stimulsoft.Report.Design.StiNodesMemory();

        public StiVirtualSourceEditForm(StiDictionary dictionary, StiDataAdapterService adapter, StiVirtualSource dataSource, bool newForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The report comes from the dictionary, so the dictionary must belong to a report.
            this.report = dictionary.Report;
            this.dictionary = dictionary;
            this.adapter = adapter;
            this.dataSource = dataSource;
            this.availableDataSources = this.report.DataSources;

            this.tbName.Text = dataSource.Name;
            this.tbAlias.Text = dataSource.Alias;

            // Localized text is applied only at run time, not inside the Forms designer.
            if (!this.DesignMode) this.Localize();

            // Global settings are loaded before this form's stored settings are read.
            StiSettings.Load();
            StiFormSettings.Load(this);

            // The selection handler is attached before the Build calls. Any node selected while
            // the tree is built therefore passes its source to the column editors before filters,
            // sort, results and groups are filled.
            this.pnAvailableDataSources.tvDataSources.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnDataSourceChanged);

            this.BuildDataSources();
            this.BuildFilters();
            this.BuildSort();
            this.BuildResults();
            this.BuildGroups();

            if (!this.DesignMode){
                this.Icon = StiAppIcons.GetDesignerIcon();
            }

            // Double-clicking the tree moves to the next tab.
            this.pnAvailableDataSources.tvDataSources.DoubleClick += new System.EventHandler(this.pageDataSource_DoubleClick);
		}

        private void Localize()
        {
            this.lbName.Text = StiLocalization.Get("Report", "LabelName");
            this.lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel");
        }
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.stiMenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.lbAlias = new System.Windows.Forms.Label();
            this.tbAlias = new System.Windows.Forms.TextBox();
            this.pnAvailableDataSources = new Stimulsoft.Report.Design.Wizards.StiDataSourcePanel();
            this.columnsSort = new Stimulsoft.Report.Design.Wizards.StiColumnsSort();
            this.columnsFilters = new Stimulsoft.Report.Design.Wizards.StiColumnsFilters();
            this.columnsGroup = new StiColumnsGroup();
            this.TabControl = new Stimulsoft.Controls.StiTabulator();
            this.pageDataSource = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageSort = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageFilters = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageGroups = new Stimulsoft.Controls.StiTabulatorPage();
            this.pageResults = new Stimulsoft.Controls.StiTabulatorPage();
            this.columnsResults = new StiColumnsResults();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.TabControl.SuspendLayout();
            this.pageDataSource.SuspendLayout();
            this.pageSort.SuspendLayout();
            this.pageFilters.SuspendLayout();
            this.pageGroups.SuspendLayout();
            this.pageResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // stiMenuProvider1
            // 
            this.stiMenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(144, 8);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(266, 20);
            this.tbName.TabIndex = 0;
            this.tbName.Text = "";
            this.tbName.Leave += new System.EventHandler(this.tbName_Leave);
            this.tbName.Enter += new System.EventHandler(this.tbName_Enter);
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(8, 8);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(136, 20);
            this.lbName.TabIndex = 13;
            this.lbName.Text = "Name";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbAlias
            // 
            this.lbAlias.Location = new System.Drawing.Point(8, 32);
            this.lbAlias.Name = "lbAlias";
            this.lbAlias.Size = new System.Drawing.Size(136, 20);
            this.lbAlias.TabIndex = 14;
            this.lbAlias.Text = "Alias";
            this.lbAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new System.Drawing.Point(144, 32);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(266, 20);
            this.tbAlias.TabIndex = 1;
            this.tbAlias.Text = "";
            // 
            // pnAvailableDataSources
            // 
            this.pnAvailableDataSources.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnAvailableDataSources.Location = new System.Drawing.Point(4, 56);
            this.pnAvailableDataSources.Name = "pnAvailableDataSources";
            this.pnAvailableDataSources.Size = new System.Drawing.Size(545, 265);
            this.pnAvailableDataSources.TabIndex = 2;
            // 
            // columnsSort
            // 
            this.columnsSort.DataSource = null;
            this.columnsSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsSort.Location = new System.Drawing.Point(4, 4);
            this.columnsSort.Name = "columnsSort";
            this.columnsSort.Size = new System.Drawing.Size(545, 317);
            this.columnsSort.Sort = null;
            this.columnsSort.TabIndex = 0;
            // 
            // columnsFilters
            // 
            this.columnsFilters.DataSource = null;
            this.columnsFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsFilters.Location = new System.Drawing.Point(4, 4);
            this.columnsFilters.Name = "columnsFilters";
            this.columnsFilters.Size = new System.Drawing.Size(545, 317);
            this.columnsFilters.TabIndex = 4;
            this.columnsFilters.TabStop = false;
            // 
            // columnsGroup
            // 
            this.columnsGroup.DataSource = null;
            this.columnsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsGroup.Location = new System.Drawing.Point(4, 4);
            this.columnsGroup.Name = "columnsGroup";
            this.columnsGroup.Size = new System.Drawing.Size(545, 317);
            this.columnsGroup.TabIndex = 0;
            // 
            // TabControl
            // 
            this.TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pageDataSource,
            this.pageSort,
            this.pageFilters,
            this.pageGroups,
            this.pageResults});
            this.TabControl.Location = new System.Drawing.Point(4, 4);
            this.TabControl.Name = "TabControl";
            this.TabControl.Size = new System.Drawing.Size(634, 325);
            this.TabControl.TabIndex = 13;
            this.TabControl.TabTitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Left;
            this.TabControl.TitleBackColor = System.Drawing.SystemColors.Control;
            this.TabControl.TitleHeight = 22;
            // 
            // pageDataSource
            // 
            this.pageDataSource.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbAlias,
            this.lbName,
            this.tbName,
            this.tbAlias,
            this.pnAvailableDataSources});
            this.pageDataSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageDataSource.Location = new System.Drawing.Point(81, 0);
            this.pageDataSource.Name = "pageDataSource";
            this.pageDataSource.Size = new System.Drawing.Size(553, 325);
            this.pageDataSource.TabIndex = 0;
            this.pageDataSource.Text = "Data Source";
            this.pageDataSource.TitleContextMenu = null;
            this.pageDataSource.Visible = false;
            // 
            // pageSort
            // 
            this.pageSort.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.columnsSort});
            this.pageSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSort.Location = new System.Drawing.Point(81, 0);
            this.pageSort.Name = "pageSort";
            this.pageSort.Size = new System.Drawing.Size(553, 325);
            this.pageSort.TabIndex = 2;
            this.pageSort.Text = "Sort";
            this.pageSort.TitleContextMenu = null;
            this.pageSort.Visible = false;
            // 
            // pageFilters
            // 
            this.pageFilters.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.columnsFilters});
            this.pageFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageFilters.Location = new System.Drawing.Point(81, 0);
            this.pageFilters.Name = "pageFilters";
            this.pageFilters.Size = new System.Drawing.Size(553, 325);
            this.pageFilters.TabIndex = 3;
            this.pageFilters.Text = "Filters";
            this.pageFilters.TitleContextMenu = null;
            this.pageFilters.Visible = false;
            // 
            // pageGroups
            // 
            this.pageGroups.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.columnsGroup});
            this.pageGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageGroups.Location = new System.Drawing.Point(81, 0);
            this.pageGroups.Name = "pageGroups";
            this.pageGroups.Size = new System.Drawing.Size(553, 325);
            this.pageGroups.TabIndex = 4;
            this.pageGroups.Text = "Groups";
            this.pageGroups.TitleContextMenu = null;
            this.pageGroups.Visible = false;
            // 
            // pageResults
            // 
            this.pageResults.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.columnsResults});
            this.pageResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageResults.Location = new System.Drawing.Point(81, 0);
            this.pageResults.Name = "pageResults";
            this.pageResults.Size = new System.Drawing.Size(553, 325);
            this.pageResults.TabIndex = 5;
            this.pageResults.Text = "Results";
            this.pageResults.TitleContextMenu = null;
            this.pageResults.Visible = false;
            // 
            // columnsResults
            // 
            this.columnsResults.DataSource = null;
            this.columnsResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsResults.Location = new System.Drawing.Point(4, 4);
            this.columnsResults.Name = "columnsResults";
            this.columnsResults.Size = new System.Drawing.Size(545, 317);
            this.columnsResults.TabIndex = 0;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(554, 337);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 15;
            this.btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(474, 337);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 14;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // StiVirtualSourceEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(642, 367);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btCancel,
            this.btOk,
            this.TabControl});
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiVirtualSourceEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Data Source";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiVirtualSourceEditForm_KeyDown);
            this.Closed += new System.EventHandler(this.StiDataStoreSourceEditForm_Closed);
            this.TabControl.ResumeLayout(false);
            this.pageDataSource.ResumeLayout(false);
            this.pageSort.ResumeLayout(false);
            this.pageFilters.ResumeLayout(false);
            this.pageGroups.ResumeLayout(false);
            this.pageResults.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        
        private void btOk_Click(object sender, System.EventArgs e)
        {
            // Every check runs, so alias and name errors show together. Any single failure leaves
            // results false and keeps the form open.
            bool results = true;

            #region Alias
            if (this.tbAlias.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbAlias, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias")));
                results = false;
                this.tbAlias.Focus();
            }
            else
                this.errorProvider.SetError(this.tbAlias, string.Empty);
            #endregion

            #region Name
            // When both the name and alias fail, focus ends on the name box, since it is focused
            // last.
            if (this.tbName.Text.Trim().Length == 0)
            {
                this.errorProvider.SetError(this.tbName, string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
                results = false;
                this.tbName.Focus();
            }
            else
                this.errorProvider.SetError(this.tbName, string.Empty);

            // CheckName gets the edited source itself along with the new text. A false result
            // shows the NameExists error and blocks saving.
            if (!StiNameCreation.CheckName(this.dataSource, this.dictionary.Report, this.tbName.Text, StiLocalization.Get("PropertyMain", "DataSource"), false))
            {
                this.errorProvider.SetError(this.tbName, string.Format(StiLocalization.Get("Errors", "NameExists"), StiLocalization.Get("PropertyMain", "DataSource")));
                results = false;
                this.tbName.Focus();
            }
            else
                this.errorProvider.SetError(this.tbName, "");
            #endregion

            #region Close
            if (results)
            {
                // DialogResult is set to OK before SaveParam writes the values into the source and
                // the form closes.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.SaveParam(ref this.dataSource);
                this.Close(); 
            }
            #endregion
        }

		private void StiVirtualSourceEditForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so Escape closes the form even while a child control has focus.
			if(e.KeyCode == System.Windows.Forms.Keys.Escape)
				this.Close();

		}

		private void StiDataStoreSourceEditForm_Closed(object sender, System.EventArgs e)
		{
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
		}

		private void tbName_Enter(object sender, System.EventArgs e)
		{
			this.oldValue = this.tbName.Text;
		}

		private void tbName_Leave(object sender, System.EventArgs e)
		{
			// The alias follows the name only when it matched the name at focus entry. With name
			// and alias both "Orders", renaming to "Sales" sets the alias to "Sales", while an
			// alias "Order list" is left alone.
			if (this.oldValue == this.tbAlias.Text)
				this.tbAlias.Text = this.tbName.Text;
		}

        private void OnDataSourceChanged(object sender, System.Windows.Forms.TreeViewEventArgs e)
	    {
            // All four editors share the selected base source. SaveParam allows for this selection
            // being null.
            this.columnsSort.DataSource = this.pnAvailableDataSources.SelectedDataSource;
            this.columnsFilters.DataSource = this.pnAvailableDataSources.SelectedDataSource;
            this.columnsResults.DataSource = this.pnAvailableDataSources.SelectedDataSource;
            this.columnsGroup.DataSource = this.pnAvailableDataSources.SelectedDataSource;
	    }

        private void pageDataSource_DoubleClick(object sender, System.EventArgs e)
        {
            // Advances one tab; from the data source tab, this is the next page in the tab
            // control, Sort.
            this.TabControl.SelectedIndex++;
        }

        private void BuildDataSources()
        {
            // NameInSource names the base source already chosen for this virtual source, passed
            // along with the edited source.
            this.pnAvailableDataSources.Build(this.availableDataSources, this.report, this.dataSource, dataSource.NameInSource);
        }

        private void BuildFilters()
        {
            this.columnsFilters.BuildFilters(dataSource.Filters);

            // Both radio buttons are set from FilterMode, so a mode other than And or Or leaves
            // both unchecked.
            this.columnsFilters.rbAnd.Checked = dataSource.FilterMode == Stimulsoft.Report.Components.StiFilterMode.And;
            this.columnsFilters.rbOr.Checked = dataSource.FilterMode == Stimulsoft.Report.Components.StiFilterMode.Or;

            // The filter on/off box is hidden on this form.
            columnsFilters.cbFilterOn.Visible = false;
        }

        private void BuildSort()
        {
            this.columnsSort.Sort = this.dataSource.Sort;
        }

        private void BuildGroups()
        {
            this.columnsGroup.SetResults(this.dataSource.GroupColumns);
        }

        private void BuildResults()
        {
            this.columnsResults.SetResults(this.dataSource.Results);
        }

        private void SaveParam(ref StiVirtualSource dataSourceWithParam)
        {
            // The types of the current columns are recorded by name before the column list is
            // cleared, so rebuilt columns with the same name keep their type.
            System.Collections.Hashtable hashTypes = new System.Collections.Hashtable();
            foreach (StiDataColumn column in dataSourceWithParam.Columns)
            {
                hashTypes[column.Name] = column.Type;
            }

            dataSourceWithParam.Columns.Clear();
            if (dataSourceWithParam == null)
            {
                dataSourceWithParam = Stimulsoft.Base.StiActivator.CreateObject(this.dataSource.GetType()) as StiVirtualSource;
            }
            dataSourceWithParam.Name = this.tbName.Text;
            dataSourceWithParam.Alias = this.tbAlias.Text;

            // With no base source chosen, NameInSource becomes empty.
            if (this.pnAvailableDataSources.SelectedDataSource == null)
            {
                dataSourceWithParam.NameInSource = string.Empty;
            }
            else
            {
                dataSourceWithParam.NameInSource = this.pnAvailableDataSources.SelectedDataSource.Name;
            }

            // Or is stored whenever And is not checked.
            dataSourceWithParam.FilterMode = this.columnsFilters.rbAnd.Checked ? Stimulsoft.Report.Components.StiFilterMode.And : Stimulsoft.Report.Components.StiFilterMode.Or;
            this.columnsFilters.FillFilters(dataSourceWithParam.Filters);
            dataSourceWithParam.Sort = this.columnsSort.Sort;
            dataSourceWithParam.GroupColumns = this.columnsGroup.GetResults();

            System.Collections.Hashtable groupHash = new System.Collections.Hashtable();
            foreach (string groupColumn in dataSourceWithParam.GroupColumns)
            {
                string str = groupColumn;
                // A group entry can carry a four-character "DESC" or "NONE" prefix. It is removed
                // to get the bare column name, so "DESCCity" becomes "City", unless the whole name is
                // a column of the data source and the name without the prefix is not.
                var source = this.columnsGroup.DataSource;
                // The length test keeps Substring(4) from throwing on names shorter than four
                // characters.
                bool isColumn = str.Length >= 4 && source != null && source.Columns[str] != null && source.Columns[str.Substring(4)] == null;
                if (str.StartsWith("DESC") && !isColumn)
                    str = str.Substring(4);
                else if (str.StartsWith("NONE") && !isColumn)
                    str = str.Substring(4);

                // Group columns keep their old type by name, or take object when the name is new.
                StiDataColumn dataColumn = new StiDataColumn(str);
                dataColumn.Type = hashTypes[dataColumn.Name] as System.Type;
                if (dataColumn.Type == null)
                    dataColumn.Type = typeof(object);

                dataSourceWithParam.Columns.Add(dataColumn);
                // The collected bare names are passed to GetResults as groupHash.
                groupHash[str] = str;
            }

            dataSourceWithParam.Results = this.columnsResults.GetResults(groupHash);

            // Results holds flat triples of source column, function and new column name, read
            // three at a time, so its length must be a multiple of three.
            int index = 0;
            while (index < dataSourceWithParam.Results.Length)
            {
                string columnName = dataSourceWithParam.Results[index++];
                string functionName = dataSourceWithParam.Results[index++];
                string newColumnName = dataSourceWithParam.Results[index++];

                StiDataColumn dataColumn = new StiDataColumn(newColumnName);
                // First, Last and an empty function keep the earlier type of a column with the new
                // name, or object. MinDate and MaxDate give DateTime. Any other function falls
                // back to decimal. For example, the triple "Price", "Sum", "Total" adds a Total
                // column of type decimal unless a Total column existed before.
                if ((functionName == "First") || (functionName == "Last") || (functionName.Length == 0))
                {
                    dataColumn.Type = hashTypes[dataColumn.Name] as System.Type;
                    if (dataColumn.Type == null)
                        dataColumn.Type = typeof(object);
                }
                else if (functionName == "MinDate" || functionName == "MaxDate")
                {
                    dataColumn.Type = typeof(System.DateTime);
                }
                else
                {
                    dataColumn.Type = hashTypes[dataColumn.Name] as System.Type;
                    if (dataColumn.Type == null)
                        dataColumn.Type = typeof(decimal);
                }
                dataSourceWithParam.Columns.Add(dataColumn);
            }
        }
	}
}
