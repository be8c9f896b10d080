/*
 * A modal WinForms editor for one data store source: its name, alias, name in source, SQL text,
 * columns and parameters. Adding and deleting columns or parameters changes the passed source's
 * own collections at once. The constructor keeps cloned columns so Cancel can put them back, and
 * OK copies the text fields in through SaveParam. Build redraws the tree view from the source
 * after every change, and SaveParam reads column and parameter order back from that tree. Actions
 * that need live data connect the dictionary, often work on a throwaway copy made by SaveParam,
 * then disconnect. Splitter sizes and the rotate mode are saved to settings on close and read back
 * on load.
 */
#region Using

using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Web.UI.Design;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Chart;
using Stimulsoft.Controls;

using System.Globalization;
using Stimulsoft.Report.Design.PropertyGrid;

#endregion

namespace Stimulsoft.Report.Dictionary.Design
{	
	/// <summary>
	/// Summary description for StiDataSuorceEditForm.
	/// </summary>
	public class StiDataStoreSourceEditForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Name text captured when the name box gains focus; tbName_Leave compares it with the
        /// alias to decide whether the alias follows the name.
        /// </summary>
        private string oldValue;
        private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbAlias;
		public System.Windows.Forms.TextBox tbAlias;
		private System.Windows.Forms.Label lbName;
		private System.Windows.Forms.ImageList ilButtons;
		private Stimulsoft.Controls.StiGroupBox gbSqlCommand;
		/// <summary>
		/// Dictionary that owns the edited source; used for the report, the data store lookups and
		/// connecting.
		/// </summary>
		private StiDictionary dictionary;
		/// <summary>
		/// Adapter handed in by the caller; used for the data control picker and for reading
		/// columns from data in the SQL retrieve path.
		/// </summary>
		private StiDataAdapterService adapter;
		private System.Windows.Forms.ErrorProvider errorProvider;
		/// <summary>
		/// The source being edited. Column and parameter edits go straight into its collections
		/// while the form is open.
		/// </summary>
		private StiDataStoreSource dataSource;
		private Stimulsoft.Controls.StiToolButton tbRunScript;
		private Stimulsoft.Controls.StiToolButton tbEditSql;
		private System.Windows.Forms.Panel pnMain;
		private Stimulsoft.Controls.StiButtonEdit buttonEditNameInSource;
		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Controls.StiMenuProvider stiMenuProvider1;
		private Stimulsoft.Controls.StiToolBar tbSQL;
		private Stimulsoft.Controls.StiToolButton tbParameterNew;
		private System.Windows.Forms.Panel pnColumns;
		private Stimulsoft.Controls.StiToolBar tbMain;
		private Stimulsoft.Controls.StiToolButton tbRetrieveColumns;
		private Stimulsoft.Controls.StiToolButton tbDelete;
		private Stimulsoft.Controls.StiToolButton tbColumnNew;
		private Stimulsoft.Controls.StiGroupBox gbColumns;
		private Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid pgDataSource;
		private System.Windows.Forms.TreeView tvDataSource;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem ciColumnNew;
		private System.Windows.Forms.MenuItem ciCalcColumnNew;
		private System.Windows.Forms.MenuItem ciParameterNew;
		private System.Windows.Forms.MenuItem ciDelete;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem ciRetrieveColumns;
		private Stimulsoft.Controls.StiToolButton stiToolButton1;
        private Stimulsoft.Controls.StiToolButton tbGetColumnsFromAssembly;
        private Stimulsoft.Controls.StiToolButton tbRunQueryBuilder;
        private System.Windows.Forms.ComboBox comboBoxCodePage;
        private System.Windows.Forms.Splitter splMain;
        private Stimulsoft.Controls.StiToolButton toolButtonViewData;
        private Stimulsoft.Controls.StiToolButton toolButtonSeparator;
        private Stimulsoft.Controls.StiToolButton tbCalcColumnNew;
        private Stimulsoft.Controls.StiToolButton tbViewData;
        private Stimulsoft.Editor.SyntaxEdit syntaxEdit1;
        private Stimulsoft.Report.Design.Editors.StiCodeEditor tbSqlCommand;
        private System.Windows.Forms.Label labelNameInSource;
        public System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Splitter splitterRight;
        private System.Windows.Forms.Splitter splitterColumns;
        private Stimulsoft.Controls.StiToolButton toolButtonRotate;

        /// <summary>
        /// Opens an existing source: without the new-form flag, an empty name in source is never
        /// pre-filled.
        /// </summary>
        public StiDataStoreSourceEditForm(StiDictionary dictionary, StiDataAdapterService adapter, StiDataStoreSource dataSource) : this(dictionary, adapter, dataSource, false)
        {
        }

        private StiNodesMemory NodesMemory = new StiNodesMemory();
        /// <summary>
        /// Sets up the form from the source. The SQL group, SQL toolbar, parameter button and query
        /// builder button show only for SQL sources. The code page box shows only for dBase
        /// sources.
        /// </summary>
        public StiDataStoreSourceEditForm(StiDictionary dictionary, StiDataAdapterService adapter, StiDataStoreSource dataSource, bool newForm)
		{
			this.dictionary = dictionary;
			this.adapter = adapter;
			this.dataSource = dataSource;
			// The three fields must be set before this, because Build reads dataSource when it
			// runs just after.
			InitializeComponent();

			this.AutoScaleMode = AutoScaleMode.None;

            // The tree is built before the text fields are filled; it depends only on the source's
            // collections.
            this.Build();
            this.tbSqlCommand.Init(dictionary.Report, StiCodeEditorMode.EditorSQL);
            this.tbName.Text = dataSource.Name;
			this.tbAlias.Text = dataSource.Alias;
			this.buttonEditNameInSource.Text = dataSource.NameInSource;
			// For SQL sources the columns panel docks to the bottom under the query editor; for
			// all others it fills the main panel and the view-data button appears in the columns
			// toolbar instead.
			if (dataSource is StiSqlSource)
			{
                this.tbSqlCommand.Text = ((StiSqlSource)dataSource).SqlCommand;
                this.gbSqlCommand.Visible = true;
                this.tbSQL.Visible = true;
                this.splMain.Visible = true;
                this.tbParameterNew.Visible = true;
				this.pnColumns.Dock = DockStyle.Bottom;
				this.ciParameterNew.Visible = true;
			}
			else
			{
				this.splMain.Visible = false;
				this.tbSQL.Visible = false;
                this.gbSqlCommand.Visible = false;
				this.tbParameterNew.Visible = false;
				this.pnColumns.Dock = DockStyle.Fill;
				this.ciParameterNew.Visible = false;
				this.toolButtonViewData.Visible = true;
				this.toolButtonSeparator.Visible = true;
			}
			if (this.dataSource is StiDBaseSource)
			{
				// Makes room for the code page combo beside the name-in-source box: with the
				// designer sizes, 344 - (168 + 8) = 168 pixels remain.
				this.buttonEditNameInSource.Width -= this.comboBoxCodePage.Width + 8;
				this.comboBoxCodePage.Visible = true;
				this.comboBoxCodePage.Items.AddRange(StiDBaseHelper.CodePageNames);
				// With no dBase database found, code page 0 is looked up like any other code.
				int codePage = GetDBaseDatabase() != null ? GetDBaseDatabase().CodePage : 0;
				// Column 1 of each row of the code table is matched against the database's code
				// page. The matching row index selects the combo item, so the names list and the
				// code table must share row order.
				for (int index = 0; index < StiDBaseHelper.CodePageCodes.GetLength(0); index++)
				{
					if (StiDBaseHelper.CodePageCodes[index, 1] == codePage)
					{
						this.comboBoxCodePage.SelectedIndex = index;
						break;
					}
				}
				// No matching row, or no database: the first item is selected so that SaveParam
				// always has a valid index into the code table.
				if (this.comboBoxCodePage.SelectedIndex == -1) this.comboBoxCodePage.SelectedIndex = 0;
			}
			// Reading columns from an assembly is offered only for business object sources.
			this.tbGetColumnsFromAssembly.Visible = this.dataSource is StiBusinessObjectSource;

            // Snapshot of clones of the source's columns, taken before any edit; btCancel_Click
            // copies these back into the source.
            this.Columns = new StiDataColumnsCollection();
            foreach(StiDataColumn item in this.dataSource.Columns)
            {
                this.Columns.Add(item.Clone() as StiDataColumn);
            }
            if (!DesignMode)
            {
                this.Localize();
            }
           
            // Connects without selecting sources so the data store is filled for the adapter
            // category lookup below.
            dictionary.Connect(false);
            #region Switch on default dataAdapter
            StiDataAdapterService dataAdapter = dataSource.GetDataAdapter();
            if (dataAdapter != null)
            {
                // Pre-fills only an empty name in source, and only on a new form. If the adapter's
                // category tree has exactly one child holding exactly one node, that node's text
                // is used. For example, one connection with one table gives that table's name; two
                // tables leave the box empty.
                if (dataSource.NameInSource == null || dataSource.NameInSource.Length == 0)
                {
                    if (newForm)
                    {
                        System.Windows.Forms.TreeNode category = StiDataAdapterService.GetDataAdapterCategories(dataAdapter, dataSource.Dictionary.DataStore);

                        if (category != null && category.Nodes.Count == 1 && category.Nodes[0].Nodes.Count == 1)
                        {
                            this.buttonEditNameInSource.Text = category.Nodes[0].Nodes[0].Text;
                        }
                    }
                }
            }
            #endregion

            this.GetConnection();
            if (dataSource is StiSqlSource)
                tbRunQueryBuilder.Visible = true;
            else
                tbRunQueryBuilder.Visible = false;

            // The designer icon is skipped in design mode, as is localization above.
            if (!DesignMode)
                this.Icon = StiAppIcons.GetDesignerIcon();
        }

        /// <summary>
        /// Rebuilds the tree from the source's current collections. The first root is always
        /// Columns and, for SQL sources only, the second is Parameters; SaveParam relies on both
        /// positions. Selection survives by tag reference, falling back to the Columns root.
        /// </summary>
        private void Build()
        {
            // The tag is read before Clear so the same column or parameter object can be
            // reselected in the new nodes.
            object selectedTag = null;
            if (this.tvDataSource.SelectedNode != null)
                selectedTag = this.tvDataSource.SelectedNode.Tag;

            this.tvDataSource.Nodes.Clear();

            // Root nodes carry no tag; tbDelete_Click tells them apart from items by the null tag
            // and their localized text.
            TreeNode columnsNode = new TreeNode(StiLocalization.Get("PropertyMain", "Columns"), 6, 6);
            this.tvDataSource.Nodes.Add(columnsNode);

            TreeNode tempNode;

            foreach (StiDataColumn column in dataSource.Columns)
            {
                tempNode = new TreeNode(column.Name, 6, 6);
                tempNode.Tag = column;

                // Calculated columns get their own image (11) instead of the plain column image
                // (6); parameters use image 14.
                if (column is StiCalcDataColumn)
                {
                    tempNode.ImageIndex = 11;
                    tempNode.SelectedImageIndex = 11;
                }

                if (selectedTag == column)
                    this.tvDataSource.SelectedNode = tempNode;

                columnsNode.Nodes.Add(tempNode);
            }
            if (this.tvDataSource.SelectedNode == null)
                this.tvDataSource.SelectedNode = columnsNode;

            StiSqlSource sqlSource = this.dataSource as StiSqlSource;

            if (sqlSource != null)
            {
                TreeNode parametersNode = new TreeNode(StiLocalization.Get("PropertyMain", "Parameters"), 14, 14);
                this.tvDataSource.Nodes.Add(parametersNode);

                foreach (StiDataParameter parameter in sqlSource.Parameters)
                {
                    tempNode = new TreeNode(parameter.Name, 14, 14);
                    tempNode.Tag = parameter;

                    if (selectedTag == parameter)
                        this.tvDataSource.SelectedNode = tempNode;

                    parametersNode.Nodes.Add(tempNode);
                }

                if (this.tvDataSource.SelectedNode == null)
                    this.tvDataSource.SelectedNode = columnsNode;
            }
            // Expanding every node keeps each item visible after a rebuild.
            this.tvDataSource.ExpandAll();
        }
		/// <summary>
		/// Replaces the designer captions and tooltips with localized text. The constructor calls
		/// it only outside design mode.
		/// </summary>
		private void Localize()
		{
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.gbSqlCommand.Text = StiLocalization.Get("FormDictionaryDesigner", "QueryText");
			this.labelNameInSource.Text = StiLocalization.Get("Report", "LabelNameInSource");
			this.lbName.Text = StiLocalization.Get("Report", "LabelName");
			this.lbAlias.Text = StiLocalization.Get("Report", "LabelAlias");

			this.gbColumns.Text = StiLocalization.Get("PropertyMain", "Columns");

			this.ciColumnNew.Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnNew");
			this.ciCalcColumnNew.Text = StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew");
			this.ciParameterNew.Text = StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew");
			this.ciDelete.Text = StiLocalization.Get("FormDictionaryDesigner", "Delete");
			this.ciRetrieveColumns.Text = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");

			this.tbRetrieveColumns.Text = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");

            this.tbGetColumnsFromAssembly.Text = StiLocalization.Get("FormDictionaryDesigner", "GetColumnsFromAssembly");
            this.tbRunQueryBuilder.Text = StiLocalization.Get("QueryBuilder", "RunQueryBuilder");
            this.toolTip1.SetToolTip(this.tbRunQueryBuilder, StiHint.CreateHint(StiLocalization.Get("QueryBuilder", "RunQueryBuilder")));
            this.toolTip1.SetToolTip(this.tbRetrieveColumns, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns")));
			this.toolTip1.SetToolTip(this.tbColumnNew, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ColumnNew")));
            this.toolTip1.SetToolTip(this.tbCalcColumnNew, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "CalcColumnNew")));
            this.toolTip1.SetToolTip(this.tbParameterNew, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "DataParameterNew")));
			this.toolTip1.SetToolTip(this.tbDelete, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Delete")));
			this.toolTip1.SetToolTip(this.tbRunScript, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Run")));
			this.toolTip1.SetToolTip(this.tbEditSql, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "EditQuery")));
			this.toolTip1.SetToolTip(this.tbViewData, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ViewQuery")));
			this.toolTip1.SetToolTip(this.toolButtonViewData, StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ViewQuery")));
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the component container that holds the image list, tooltip and syntax
			// editor created in InitializeComponent.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new ResourceManager(typeof(StiDataStoreSourceEditForm));
            this.tbRunScript = new Stimulsoft.Controls.StiToolButton();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lbAlias = new System.Windows.Forms.Label();
            this.tbAlias = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.labelNameInSource = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.gbSqlCommand = new Stimulsoft.Controls.StiGroupBox();
            this.tbSqlCommand = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
            this.syntaxEdit1 = new Stimulsoft.Editor.SyntaxEdit(this.components);
            this.tbEditSql = new Stimulsoft.Controls.StiToolButton();
            this.tbRunQueryBuilder = new Stimulsoft.Controls.StiToolButton();
            this.pnMain = new System.Windows.Forms.Panel();
            this.splMain = new System.Windows.Forms.Splitter();
            this.pnColumns = new System.Windows.Forms.Panel();
            this.gbColumns = new Stimulsoft.Controls.StiGroupBox();
            this.pgDataSource = new Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid();
            this.splitterColumns = new System.Windows.Forms.Splitter();
            this.tvDataSource = new System.Windows.Forms.TreeView();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.ciColumnNew = new System.Windows.Forms.MenuItem();
            this.ciCalcColumnNew = new System.Windows.Forms.MenuItem();
            this.ciParameterNew = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.ciDelete = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.ciRetrieveColumns = new System.Windows.Forms.MenuItem();
            this.tbMain = new Stimulsoft.Controls.StiToolBar();
            this.tbGetColumnsFromAssembly = new Stimulsoft.Controls.StiToolButton();
            this.tbRetrieveColumns = new Stimulsoft.Controls.StiToolButton();
            this.toolButtonSeparator = new Stimulsoft.Controls.StiToolButton();
            this.toolButtonViewData = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.tbDelete = new Stimulsoft.Controls.StiToolButton();
            this.tbParameterNew = new Stimulsoft.Controls.StiToolButton();
            this.tbCalcColumnNew = new Stimulsoft.Controls.StiToolButton();
            this.tbColumnNew = new Stimulsoft.Controls.StiToolButton();
            this.tbSQL = new Stimulsoft.Controls.StiToolBar();
            this.toolButtonRotate = new Stimulsoft.Controls.StiToolButton();
            this.tbViewData = new Stimulsoft.Controls.StiToolButton();
            this.splitterRight = new System.Windows.Forms.Splitter();
            this.panelRight = new System.Windows.Forms.Panel();
            this.buttonEditNameInSource = new Stimulsoft.Controls.StiButtonEdit();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.stiMenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
            this.comboBoxCodePage = new System.Windows.Forms.ComboBox();
            this.gbSqlCommand.SuspendLayout();
            this.tbSqlCommand.SuspendLayout();
            this.pnMain.SuspendLayout();
            this.pnColumns.SuspendLayout();
            this.gbColumns.SuspendLayout();
            this.tbMain.SuspendLayout();
            this.tbSQL.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbRunScript
            // 
            this.tbRunScript.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRunScript.Draw3DButton = false;
            this.tbRunScript.DropDownMenu = null;
            this.tbRunScript.HotDragDrop = false;
            this.tbRunScript.Image = ((System.Drawing.Image)(resources.GetObject("tbRunScript.Image")));
            this.tbRunScript.ImageIndex = 4;
            this.tbRunScript.ImageList = this.ilButtons;
            this.tbRunScript.Location = new System.Drawing.Point(12, 3);
            this.tbRunScript.Name = "tbRunScript";
            this.tbRunScript.Size = new System.Drawing.Size(22, 22);
            this.tbRunScript.TabIndex = 1;
            this.tbRunScript.Click += new System.EventHandler(this.tbRunScript_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(328, 448);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 4;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(408, 448);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lbAlias
            // 
            this.lbAlias.Location = new System.Drawing.Point(8, 56);
            this.lbAlias.Name = "lbAlias";
            this.lbAlias.Size = new System.Drawing.Size(136, 20);
            this.lbAlias.TabIndex = 10;
            this.lbAlias.Text = "Alias";
            this.lbAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAlias
            // 
            this.tbAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAlias.Location = new System.Drawing.Point(144, 56);
            this.tbAlias.Name = "tbAlias";
            this.tbAlias.Size = new System.Drawing.Size(224, 20);
            this.tbAlias.TabIndex = 3;
            this.tbAlias.Text = "";
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(8, 32);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(136, 20);
            this.lbName.TabIndex = 9;
            this.lbName.Text = "Name";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbName
            // 
            this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbName.Location = new System.Drawing.Point(144, 32);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(224, 20);
            this.tbName.TabIndex = 2;
            this.tbName.Text = "";
            this.tbName.Leave += new System.EventHandler(this.tbName_Leave);
            this.tbName.Enter += new System.EventHandler(this.tbName_Enter);
            // 
            // labelNameInSource
            // 
            this.labelNameInSource.Location = new System.Drawing.Point(8, 8);
            this.labelNameInSource.Name = "labelNameInSource";
            this.labelNameInSource.Size = new System.Drawing.Size(136, 20);
            this.labelNameInSource.TabIndex = 8;
            this.labelNameInSource.Text = "NameInSource";
            this.labelNameInSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            this.errorProvider.DataMember = null;
            this.errorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider.Icon")));
            // 
            // gbSqlCommand
            // 
            this.gbSqlCommand.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbSqlCommand});
            this.gbSqlCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSqlCommand.Location = new System.Drawing.Point(0, 28);
            this.gbSqlCommand.Name = "gbSqlCommand";
            this.gbSqlCommand.ResHeight = 0;
            this.gbSqlCommand.Size = new System.Drawing.Size(468, 72);
            this.gbSqlCommand.TabIndex = 1;
            this.gbSqlCommand.TabStop = false;
            this.gbSqlCommand.Text = "SQL";
            // 
            // tbSqlCommand
            // 
            this.tbSqlCommand.AllowOutlining = false;
            this.tbSqlCommand.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.syntaxEdit1});
            this.tbSqlCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSqlCommand.DockPadding.All = 1;
            this.tbSqlCommand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSqlCommand.Location = new System.Drawing.Point(3, 16);
            this.tbSqlCommand.Name = "tbSqlCommand";
            this.tbSqlCommand.ReplaceMode = false;
            this.tbSqlCommand.ShowLineNumbersInEditor = false;
            this.tbSqlCommand.Size = new System.Drawing.Size(462, 53);
            this.tbSqlCommand.TabIndex = 1;
            // 
            // syntaxEdit1
            // 
            this.syntaxEdit1.BackColor = System.Drawing.SystemColors.Window;
            this.syntaxEdit1.BorderStyle = Stimulsoft.Editor.EditBorderStyle.None;
            this.syntaxEdit1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.syntaxEdit1.DisabledBackColor = System.Drawing.SystemColors.Control;
            this.syntaxEdit1.DisabledForeColor = System.Drawing.SystemColors.GrayText;
            this.syntaxEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syntaxEdit1.Font = new System.Drawing.Font("Courier New", 10F);
            this.syntaxEdit1.Gutter.Visible = false;
            this.syntaxEdit1.Location = new System.Drawing.Point(1, 1);
            this.syntaxEdit1.Name = "syntaxEdit1";
            this.syntaxEdit1.Size = new System.Drawing.Size(460, 51);
            this.syntaxEdit1.TabIndex = 0;
            this.syntaxEdit1.Text = "";
            // 
            // tbEditSql
            // 
            this.tbEditSql.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbEditSql.Draw3DButton = false;
            this.tbEditSql.DropDownMenu = null;
            this.tbEditSql.HotDragDrop = false;
            this.tbEditSql.Image = ((System.Drawing.Image)(resources.GetObject("tbEditSql.Image")));
            this.tbEditSql.ImageIndex = 5;
            this.tbEditSql.ImageList = this.ilButtons;
            this.tbEditSql.Location = new System.Drawing.Point(34, 3);
            this.tbEditSql.Name = "tbEditSql";
            this.tbEditSql.Size = new System.Drawing.Size(22, 22);
            this.tbEditSql.TabIndex = 2;
            this.tbEditSql.Click += new System.EventHandler(this.tbEditSql_Click);
            // 
            // tbRunQueryBuilder
            // 
            this.tbRunQueryBuilder.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRunQueryBuilder.Draw3DButton = false;
            this.tbRunQueryBuilder.DropDownMenu = null;
            this.tbRunQueryBuilder.HotDragDrop = false;
            this.tbRunQueryBuilder.Location = new System.Drawing.Point(100, 3);
            this.tbRunQueryBuilder.Name = "tbRunQueryBuilder";
            this.tbRunQueryBuilder.Size = new System.Drawing.Size(116, 22);
            this.tbRunQueryBuilder.TabIndex = 1;
            this.tbRunQueryBuilder.Text = "Run Query Builder";
            this.tbRunQueryBuilder.Click += new System.EventHandler(this.tbRunQueryBuilder_Click);
            // 
            // pnMain
            // 
            this.pnMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnMain.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.gbSqlCommand,
            this.splMain,
            this.pnColumns,
            this.tbSQL,
            this.splitterRight,
            this.panelRight});
            this.pnMain.Location = new System.Drawing.Point(8, 88);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(480, 352);
            this.pnMain.TabIndex = 3;
            // 
            // splMain
            // 
            this.splMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splMain.Location = new System.Drawing.Point(0, 100);
            this.splMain.Name = "splMain";
            this.splMain.Size = new System.Drawing.Size(468, 4);
            this.splMain.TabIndex = 2;
            this.splMain.TabStop = false;
            // 
            // pnColumns
            // 
            this.pnColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.gbColumns,
            this.tbMain});
            this.pnColumns.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnColumns.Location = new System.Drawing.Point(0, 104);
            this.pnColumns.Name = "pnColumns";
            this.pnColumns.Size = new System.Drawing.Size(468, 248);
            this.pnColumns.TabIndex = 5;
            // 
            // gbColumns
            // 
            this.gbColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pgDataSource,
            this.splitterColumns,
            this.tvDataSource});
            this.gbColumns.Location = new System.Drawing.Point(0, 26);
            this.gbColumns.Name = "gbColumns";
            this.gbColumns.ResHeight = 0;
            this.gbColumns.Size = new System.Drawing.Size(468, 220);
            this.gbColumns.TabIndex = 1;
            this.gbColumns.TabStop = false;
            this.gbColumns.Text = "Columns";
            // 
            // pgDataSource
            // 
            this.pgDataSource.CommandsForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.pgDataSource.CommandsVisibleIfAvailable = true;
            this.pgDataSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgDataSource.LargeButtons = false;
            this.pgDataSource.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgDataSource.Location = new System.Drawing.Point(236, 16);
            this.pgDataSource.Name = "pgDataSource";
            this.pgDataSource.ScrollOffset = 0;
            this.pgDataSource.Size = new System.Drawing.Size(229, 201);
            this.pgDataSource.TabIndex = 1;
            this.pgDataSource.Text = "PropertyGrid";
            this.pgDataSource.ViewBackColor = System.Drawing.SystemColors.Window;
            this.pgDataSource.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.pgDataSource.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgDataSource_PropertyValueChanged);
            // 
            // splitterColumns
            // 
            this.splitterColumns.Location = new System.Drawing.Point(232, 16);
            this.splitterColumns.Name = "splitterColumns";
            this.splitterColumns.Size = new System.Drawing.Size(4, 201);
            this.splitterColumns.TabIndex = 10;
            this.splitterColumns.TabStop = false;
            // 
            // tvDataSource
            // 
            this.tvDataSource.ContextMenu = this.contextMenu1;
            this.tvDataSource.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvDataSource.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tvDataSource.HideSelection = false;
            this.tvDataSource.ImageList = this.ilButtons;
            this.tvDataSource.Location = new System.Drawing.Point(3, 16);
            this.tvDataSource.Name = "tvDataSource";
            this.tvDataSource.ShowRootLines = false;
            this.tvDataSource.Size = new System.Drawing.Size(229, 201);
            this.tvDataSource.TabIndex = 0;
            this.tvDataSource.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDataSource_AfterSelect);
            this.tvDataSource.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvDataSource_BeforeCheck);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ciColumnNew,
            this.ciCalcColumnNew,
            this.ciParameterNew,
            this.menuItem5,
            this.ciDelete,
            this.menuItem6,
            this.ciRetrieveColumns});
            // 
            // ciColumnNew
            // 
            this.stiMenuProvider1.SetDraw(this.ciColumnNew, true);
            this.stiMenuProvider1.SetImageIndex(this.ciColumnNew, 7);
            this.stiMenuProvider1.SetImageList(this.ciColumnNew, this.ilButtons);
            this.ciColumnNew.Index = 0;
            this.ciColumnNew.Text = "New Column";
            this.ciColumnNew.Click += new System.EventHandler(this.tbColumnNew_Click);
            // 
            // ciCalcColumnNew
            // 
            this.stiMenuProvider1.SetDraw(this.ciCalcColumnNew, true);
            this.stiMenuProvider1.SetImageIndex(this.ciCalcColumnNew, 10);
            this.stiMenuProvider1.SetImageList(this.ciCalcColumnNew, this.ilButtons);
            this.ciCalcColumnNew.Index = 1;
            this.ciCalcColumnNew.Text = "New CalcColumn";
            this.ciCalcColumnNew.Click += new System.EventHandler(this.tbCalcColumnNew_Click);
            // 
            // ciParameterNew
            // 
            this.stiMenuProvider1.SetDraw(this.ciParameterNew, true);
            this.stiMenuProvider1.SetImageIndex(this.ciParameterNew, 13);
            this.stiMenuProvider1.SetImageList(this.ciParameterNew, this.ilButtons);
            this.ciParameterNew.Index = 2;
            this.ciParameterNew.Text = "New Parameter";
            this.ciParameterNew.Click += new System.EventHandler(this.tbParameterNew_Click);
            // 
            // menuItem5
            // 
            this.stiMenuProvider1.SetDraw(this.menuItem5, true);
            this.stiMenuProvider1.SetImageIndex(this.menuItem5, -1);
            this.stiMenuProvider1.SetImageList(this.menuItem5, null);
            this.menuItem5.Index = 3;
            this.menuItem5.Text = "-";
            // 
            // ciDelete
            // 
            this.stiMenuProvider1.SetDraw(this.ciDelete, true);
            this.stiMenuProvider1.SetImageIndex(this.ciDelete, 8);
            this.stiMenuProvider1.SetImageList(this.ciDelete, this.ilButtons);
            this.ciDelete.Index = 4;
            this.ciDelete.Text = "Delete";
            this.ciDelete.Click += new System.EventHandler(this.tbDelete_Click);
            // 
            // menuItem6
            // 
            this.stiMenuProvider1.SetDraw(this.menuItem6, true);
            this.stiMenuProvider1.SetImageIndex(this.menuItem6, -1);
            this.stiMenuProvider1.SetImageList(this.menuItem6, null);
            this.menuItem6.Index = 5;
            this.menuItem6.Text = "-";
            // 
            // ciRetrieveColumns
            // 
            this.stiMenuProvider1.SetDraw(this.ciRetrieveColumns, true);
            this.stiMenuProvider1.SetImageIndex(this.ciRetrieveColumns, 9);
            this.stiMenuProvider1.SetImageList(this.ciRetrieveColumns, this.ilButtons);
            this.ciRetrieveColumns.Index = 6;
            this.ciRetrieveColumns.Text = "RetrieveColumns";
            this.ciRetrieveColumns.Click += new System.EventHandler(this.tbRetrieveColumns_Click);
            // 
            // tbMain
            // 
            this.tbMain.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbGetColumnsFromAssembly,
            this.tbRetrieveColumns,
            this.toolButtonSeparator,
            this.toolButtonViewData,
            this.stiToolButton1,
            this.tbDelete,
            this.tbParameterNew,
            this.tbCalcColumnNew,
            this.tbColumnNew});
            this.tbMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbMain.DockPadding.Bottom = 3;
            this.tbMain.DockPadding.Left = 12;
            this.tbMain.DockPadding.Right = 3;
            this.tbMain.DockPadding.Top = 3;
            this.tbMain.Name = "tbMain";
            this.tbMain.Size = new System.Drawing.Size(468, 28);
            this.tbMain.TabIndex = 0;
            // 
            // tbGetColumnsFromAssembly
            // 
            this.tbGetColumnsFromAssembly.AutoSize = true;
            this.tbGetColumnsFromAssembly.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbGetColumnsFromAssembly.Draw3DButton = false;
            this.tbGetColumnsFromAssembly.DropDownMenu = null;
            this.tbGetColumnsFromAssembly.HotDragDrop = false;
            this.tbGetColumnsFromAssembly.ImageList = this.ilButtons;
            this.tbGetColumnsFromAssembly.Location = new System.Drawing.Point(241, 3);
            this.tbGetColumnsFromAssembly.Name = "tbGetColumnsFromAssembly";
            this.tbGetColumnsFromAssembly.Size = new System.Drawing.Size(157, 22);
            this.tbGetColumnsFromAssembly.TabIndex = 12;
            this.tbGetColumnsFromAssembly.Text = "Get Columns from Assembly";
            this.tbGetColumnsFromAssembly.Click += new System.EventHandler(this.tbGetColumnsFromAssembly_Click);
            // 
            // tbRetrieveColumns
            // 
            this.tbRetrieveColumns.AutoSize = true;
            this.tbRetrieveColumns.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRetrieveColumns.Draw3DButton = false;
            this.tbRetrieveColumns.DropDownMenu = null;
            this.tbRetrieveColumns.HotDragDrop = false;
            this.tbRetrieveColumns.ImageList = this.ilButtons;
            this.tbRetrieveColumns.Location = new System.Drawing.Point(138, 3);
            this.tbRetrieveColumns.Name = "tbRetrieveColumns";
            this.tbRetrieveColumns.Size = new System.Drawing.Size(103, 22);
            this.tbRetrieveColumns.TabIndex = 7;
            this.tbRetrieveColumns.Text = "Retrieve Columns";
            this.tbRetrieveColumns.Click += new System.EventHandler(this.tbRetrieveColumns_Click);
            // 
            // toolButtonSeparator
            // 
            this.toolButtonSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolButtonSeparator.Draw3DButton = false;
            this.toolButtonSeparator.DropDownMenu = null;
            this.toolButtonSeparator.HotDragDrop = false;
            this.toolButtonSeparator.Location = new System.Drawing.Point(130, 3);
            this.toolButtonSeparator.Name = "toolButtonSeparator";
            this.toolButtonSeparator.Size = new System.Drawing.Size(8, 22);
            this.toolButtonSeparator.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.toolButtonSeparator.TabIndex = 14;
            this.toolButtonSeparator.Visible = false;
            // 
            // toolButtonViewData
            // 
            this.toolButtonViewData.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolButtonViewData.Draw3DButton = false;
            this.toolButtonViewData.DropDownMenu = null;
            this.toolButtonViewData.HotDragDrop = false;
            this.toolButtonViewData.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonViewData.Image")));
            this.toolButtonViewData.ImageIndex = 12;
            this.toolButtonViewData.ImageList = this.ilButtons;
            this.toolButtonViewData.Location = new System.Drawing.Point(108, 3);
            this.toolButtonViewData.Name = "toolButtonViewData";
            this.toolButtonViewData.Size = new System.Drawing.Size(22, 22);
            this.toolButtonViewData.TabIndex = 13;
            this.toolButtonViewData.Visible = false;
            this.toolButtonViewData.Click += new System.EventHandler(this.tbViewData_Click);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton1.Draw3DButton = false;
            this.stiToolButton1.DropDownMenu = null;
            this.stiToolButton1.HotDragDrop = false;
            this.stiToolButton1.Location = new System.Drawing.Point(100, 3);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 9;
            // 
            // tbDelete
            // 
            this.tbDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbDelete.Draw3DButton = false;
            this.tbDelete.DropDownMenu = null;
            this.tbDelete.HotDragDrop = false;
            this.tbDelete.Image = ((System.Drawing.Image)(resources.GetObject("tbDelete.Image")));
            this.tbDelete.ImageIndex = 8;
            this.tbDelete.ImageList = this.ilButtons;
            this.tbDelete.Location = new System.Drawing.Point(78, 3);
            this.tbDelete.Name = "tbDelete";
            this.tbDelete.Size = new System.Drawing.Size(22, 22);
            this.tbDelete.TabIndex = 5;
            this.tbDelete.Click += new System.EventHandler(this.tbDelete_Click);
            // 
            // tbParameterNew
            // 
            this.tbParameterNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbParameterNew.Draw3DButton = false;
            this.tbParameterNew.DropDownMenu = null;
            this.tbParameterNew.HotDragDrop = false;
            this.tbParameterNew.Image = ((System.Drawing.Image)(resources.GetObject("tbParameterNew.Image")));
            this.tbParameterNew.ImageIndex = 13;
            this.tbParameterNew.ImageList = this.ilButtons;
            this.tbParameterNew.Location = new System.Drawing.Point(56, 3);
            this.tbParameterNew.Name = "tbParameterNew";
            this.tbParameterNew.Size = new System.Drawing.Size(22, 22);
            this.tbParameterNew.TabIndex = 11;
            this.tbParameterNew.Click += new System.EventHandler(this.tbParameterNew_Click);
            // 
            // tbCalcColumnNew
            // 
            this.tbCalcColumnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbCalcColumnNew.Draw3DButton = false;
            this.tbCalcColumnNew.DropDownMenu = null;
            this.tbCalcColumnNew.HotDragDrop = false;
            this.tbCalcColumnNew.Image = ((System.Drawing.Image)(resources.GetObject("tbCalcColumnNew.Image")));
            this.tbCalcColumnNew.ImageIndex = 10;
            this.tbCalcColumnNew.ImageList = this.ilButtons;
            this.tbCalcColumnNew.Location = new System.Drawing.Point(34, 3);
            this.tbCalcColumnNew.Name = "tbCalcColumnNew";
            this.tbCalcColumnNew.Size = new System.Drawing.Size(22, 22);
            this.tbCalcColumnNew.TabIndex = 10;
            this.tbCalcColumnNew.Click += new System.EventHandler(this.tbCalcColumnNew_Click);
            // 
            // tbColumnNew
            // 
            this.tbColumnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbColumnNew.Draw3DButton = false;
            this.tbColumnNew.DropDownMenu = null;
            this.tbColumnNew.HotDragDrop = false;
            this.tbColumnNew.Image = ((System.Drawing.Image)(resources.GetObject("tbColumnNew.Image")));
            this.tbColumnNew.ImageIndex = 7;
            this.tbColumnNew.ImageList = this.ilButtons;
            this.tbColumnNew.Location = new System.Drawing.Point(12, 3);
            this.tbColumnNew.Name = "tbColumnNew";
            this.tbColumnNew.Size = new System.Drawing.Size(22, 22);
            this.tbColumnNew.TabIndex = 4;
            this.tbColumnNew.Click += new System.EventHandler(this.tbColumnNew_Click);
            // 
            // tbSQL
            // 
            this.tbSQL.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tbRunQueryBuilder,
            this.toolButtonRotate,
            this.tbViewData,
            this.tbEditSql,
            this.tbRunScript});
            this.tbSQL.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSQL.DockPadding.Bottom = 3;
            this.tbSQL.DockPadding.Left = 12;
            this.tbSQL.DockPadding.Right = 3;
            this.tbSQL.DockPadding.Top = 3;
            this.tbSQL.Name = "tbSQL";
            this.tbSQL.Size = new System.Drawing.Size(468, 28);
            this.tbSQL.TabIndex = 0;
            // 
            // toolButtonRotate
            // 
            this.toolButtonRotate.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolButtonRotate.Draw3DButton = false;
            this.toolButtonRotate.DropDownMenu = null;
            this.toolButtonRotate.HotDragDrop = false;
            this.toolButtonRotate.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonRotate.Image")));
            this.toolButtonRotate.ImageIndex = 15;
            this.toolButtonRotate.ImageList = this.ilButtons;
            this.toolButtonRotate.Location = new System.Drawing.Point(78, 3);
            this.toolButtonRotate.Name = "toolButtonRotate";
            this.toolButtonRotate.Size = new System.Drawing.Size(22, 22);
            this.toolButtonRotate.TabIndex = 4;
            this.toolButtonRotate.Click += new System.EventHandler(this.toolButtonRotate_Click);
            // 
            // tbViewData
            // 
            this.tbViewData.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbViewData.Draw3DButton = false;
            this.tbViewData.DropDownMenu = null;
            this.tbViewData.HotDragDrop = false;
            this.tbViewData.Image = ((System.Drawing.Image)(resources.GetObject("tbViewData.Image")));
            this.tbViewData.ImageIndex = 12;
            this.tbViewData.ImageList = this.ilButtons;
            this.tbViewData.Location = new System.Drawing.Point(56, 3);
            this.tbViewData.Name = "tbViewData";
            this.tbViewData.Size = new System.Drawing.Size(22, 22);
            this.tbViewData.TabIndex = 3;
            this.tbViewData.Click += new System.EventHandler(this.tbViewData_Click);
            // 
            // splitterRight
            // 
            this.splitterRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitterRight.Location = new System.Drawing.Point(468, 0);
            this.splitterRight.MinSize = 250;
            this.splitterRight.Name = "splitterRight";
            this.splitterRight.Size = new System.Drawing.Size(4, 352);
            this.splitterRight.TabIndex = 12;
            this.splitterRight.TabStop = false;
            this.splitterRight.Visible = false;
            // 
            // panelRight
            // 
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(472, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(8, 352);
            this.panelRight.TabIndex = 11;
            this.panelRight.Visible = false;
            // 
            // buttonEditNameInSource
            // 
            this.buttonEditNameInSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditNameInSource.BackColor = System.Drawing.SystemColors.Window;
            this.buttonEditNameInSource.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("buttonEditNameInSource.ButtonIcon")));
            this.buttonEditNameInSource.Flat = false;
            this.buttonEditNameInSource.Location = new System.Drawing.Point(144, 8);
            this.buttonEditNameInSource.Name = "buttonEditNameInSource";
            this.buttonEditNameInSource.Size = new System.Drawing.Size(344, 20);
            this.buttonEditNameInSource.TabIndex = 0;
            this.buttonEditNameInSource.ButtonClick += new System.EventHandler(this.buttonEditNameInSource_ButtonClick);
            // 
            // stiMenuProvider1
            // 
            this.stiMenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
            // 
            // comboBoxCodePage
            // 
            this.comboBoxCodePage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCodePage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCodePage.DropDownWidth = 250;
            this.comboBoxCodePage.Location = new System.Drawing.Point(320, 8);
            this.comboBoxCodePage.MaxDropDownItems = 20;
            this.comboBoxCodePage.Name = "comboBoxCodePage";
            this.comboBoxCodePage.Size = new System.Drawing.Size(168, 21);
            this.comboBoxCodePage.TabIndex = 1;
            this.comboBoxCodePage.Visible = false;
            // 
            // StiDataStoreSourceEditForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(496, 477);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.comboBoxCodePage,
            this.buttonEditNameInSource,
            this.tbName,
            this.tbAlias,
            this.pnMain,
            this.btOk,
            this.btCancel,
            this.labelNameInSource,
            this.lbAlias,
            this.lbName});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataStoreSourceEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Data Source";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.StiDataStoreSourceEditForm_Closing);
            this.Load += new System.EventHandler(this.StiDataStoreSourceEditForm_Load);
            this.Closed += new System.EventHandler(this.StiDataStoreSourceEditForm_Closed);
            this.gbSqlCommand.ResumeLayout(false);
            this.tbSqlCommand.ResumeLayout(false);
            this.pnMain.ResumeLayout(false);
            this.pnColumns.ResumeLayout(false);
            this.gbColumns.ResumeLayout(false);
            this.tbMain.ResumeLayout(false);
            this.tbSQL.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Asks for confirmation when a close is requested while the SQL editor holds focus, for
		/// instance through a key the form maps to its Cancel button. Answering No cancels the
		/// close.
		/// </summary>
		private void StiDataStoreSourceEditForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.tbSqlCommand.Editor.Focused)
			{
				e.Cancel = MessageBox.Show("You want to close data source editor?", this.Text, MessageBoxButtons.YesNo) == DialogResult.No;
			}
		}

		/// <summary>
		/// Connects, looks up a live connection for the current name in source, and enables the
		/// query builder button only when one is found. It then disconnects again.
		/// </summary>
		private void buttonEditNameInSource_Leave(object sender, System.EventArgs e)
		{
		    dataSource.Dictionary.Connect(false);
			IDbConnection connection = this.GetConnection();
			this.tbRunQueryBuilder.Enabled = connection != null;
			dataSource.Dictionary.Disconnect();
		}

		/// <summary>
		/// Checks that alias and name are both non-blank after trimming, marking each empty one
		/// with the error provider. If both are empty, focus ends on the name box because it is
		/// focused last.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			bool isValid = true;

			if (tbAlias.Text.Trim().Length == 0)
			{
				errorProvider.SetError(tbAlias, String.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"))); 
				isValid = false;
				tbAlias.Focus();
			}
			else errorProvider.SetError(tbAlias, String.Empty);

			if (tbName.Text.Trim().Length == 0)
			{
				errorProvider.SetError(tbName, String.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name")));
				isValid = false;
				tbName.Focus();
			}
			else errorProvider.SetError(tbName, String.Empty);

			// On failure the form stays open and the source is left untouched.
			if (!isValid)return;

            // The result is set before SaveParam writes the form's values into the edited source,
            // and Close follows.
            this.DialogResult = DialogResult.OK;

            this.SaveParam(ref dataSource);
            this.Close();
		}

		/// <summary>
		/// Undoes column edits by replacing the source's columns with the clones taken in the
		/// constructor. Parameter edits are not restored here. The button's DialogResult is Cancel.
		/// </summary>
		private void btCancel_Click(object sender, System.EventArgs e)
		{
            this.dataSource.Columns.Clear();
            foreach (StiDataColumn dataColumn in this.Columns)
            {
                this.dataSource.Columns.Add(dataColumn);
            }
            Close();
		}

		/// <summary>
		/// Runs the current query without touching the edited source. SaveParam builds a fresh
		/// source of the same type from the form, holding the tree's column and parameter objects.
		/// </summary>
		private void tbRunScript_Click(object sender, System.EventArgs e)
		{
		    StiDataStoreSource cloneDataSource = null;
		    try
		    {
		        this.SaveParam(ref cloneDataSource);
		        // Stops with a required-field message when the name in source is blank, before any
		        // connection is made.
		        if (cloneDataSource.NameInSource == null || cloneDataSource.NameInSource.Trim().Length == 0)
		        {
		            MessageBox.Show(String.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("Report", "LabelNameInSource")));
		            return;
		        }

		        StiSqlSource cloneSqlDataSource = cloneDataSource as StiSqlSource;

		        #region Expressions
		        // Expressions found in the SQL text are handed to the expressions form. When it
		        // reports that input is needed, it is shown and its value replaces the copy's SQL
		        // text. Otherwise the result stays OK and the text is used unchanged.
		        List<string> expressions = StiExpression.GetLexem(cloneSqlDataSource.SqlCommand);

		        DialogResult dialogResult = DialogResult.OK;
		        using (StiSqlExpressionsForm sqlExpressionsForm = new StiSqlExpressionsForm(cloneSqlDataSource, expressions, dataSource.Dictionary.Report))
		        {
		            if (sqlExpressionsForm.CheckResult)
		            {
		                dialogResult = sqlExpressionsForm.ShowDialog();
		                cloneSqlDataSource.SqlCommand = sqlExpressionsForm.Value;
		            }
		        }
		        #endregion

		        if (dialogResult == DialogResult.OK)
		        {
		            try
		            {
		                cloneDataSource.Dictionary = dataSource.Dictionary;
		                // Connects the dictionary for just this copy and then the copy itself; the
		                // finally block disconnects both even if execution throws.
		                cloneDataSource.Dictionary.Connect(false, new List<StiDataSource> { cloneDataSource }, true);
                        cloneDataSource.Connect(true);
		                // Rebuilds the tree after a successful run so any column changes on the
		                // shared column objects are shown.
		                Build();
		                MessageBox.Show(StiLocalization.Get("FormDictionaryDesigner", "ExecutedSQLStatementSuccessfully"));
		            }
		            finally
		            {
                        cloneDataSource.Disconnect();
		                dataSource.Dictionary.Disconnect();
		            }
		        } 
		    }
		    catch (Exception exc)
		    {
                // Any failure, from building the copy to executing the query, is reported as a
                // message box and leaves the form open.
                MessageBox.Show(exc.Message);
		    }
		}

		/// <summary>
		/// Saves layout under one of three keys: one for SQL sources, one for all others, and one
		/// for rotate mode. The keys must match those read in StiDataStoreSourceEditForm_Load.
		/// </summary>
		private void StiDataStoreSourceEditForm_Closed(object sender, System.EventArgs e)
		{
			string path = dataSource is StiSqlSource ? "StiDataStoreSourceEditForm" : "StiDataStoreSourceEditForm2";

			// splitterRight is visible only in rotate mode, so it serves as the mode flag here.
			if (this.splitterRight.Visible)path = "StiDataStoreSourceEditForm_RotateMode";

			StiSettings.Load();
			if (dataSource is StiSqlSource)
			{
				// The columns panel height (Spl1), right panel width (Spl3) and rotate flag apply
				// only to SQL sources; the tree height (Spl4) is stored only in rotate mode.
				StiSettings.Set(path, "Spl1", this.pnColumns.Height);
				if (this.splitterRight.Visible)
				{
					StiSettings.Set(path, "Spl3", this.panelRight.Width);
					StiSettings.Set(path, "Spl4", this.tvDataSource.Height);
				}
				else
				{
					StiSettings.Set(path, "Spl3", this.panelRight.Width);
				}
				StiSettings.Set("StiDataStoreSourceEditForm", "RotateMode", this.splitterRight.Visible);
			}
			// Tree width is stored for every source type, then the form's own bounds, then the
			// settings are written out.
			StiSettings.Set(path, "Spl2", this.tvDataSource.Width);
			StiFormSettings.Save(this);
			StiSettings.Save();
		}

		/// <summary>
		/// Edits the query in the larger text editor and copies the text back only when that editor
		/// returns OK.
		/// </summary>
		private void tbEditSql_Click(object sender, System.EventArgs e)
		{
            string sqlCommand = this.tbSqlCommand.Text;
            DialogResult dialogResult = StiTextEditor.EditText(this.dictionary.Report, ref sqlCommand, StiCodeEditorMode.EditorSQL);

            if (dialogResult == DialogResult.OK)this.tbSqlCommand.Text = sqlCommand;
        }

		/// <summary>
		/// Chooses the name in source. For dBase sources it is a .dbf file path; for all others it
		/// comes from the data control form, opened with the current text and the dictionary
		/// connected.
		/// </summary>
		private void buttonEditNameInSource_ButtonClick(object sender, System.EventArgs e)
		{
			if (dataSource is StiDBaseSource)
			{
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.DefaultExt = "dbf";
					openFileDialog.Filter = "dBase files|*.dbf";
					if (openFileDialog.ShowDialog() == DialogResult.OK)
					{
						this.buttonEditNameInSource.Text = openFileDialog.FileName;
					}
				}
			}
			else
			{
			    dataSource.Dictionary.Connect(false);
				using (StiDataControlForm form = new StiDataControlForm(dictionary, adapter, this.buttonEditNameInSource.Text))
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						this.buttonEditNameInSource.Text = form.NameInSource;
					}
				}
                dataSource.Dictionary.Disconnect();
			}
		}

		/// <summary>
		/// Shows the selected node's column or parameter in the property grid; root nodes have no
		/// tag, so the grid is cleared for them.
		/// </summary>
		private void tvDataSource_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			this.pgDataSource.SelectedObject = this.tvDataSource.SelectedNode.Tag;
		}

		/// <summary>
		/// Adds a default column to the live source, rebuilds the tree and selects the new node by
		/// reference.
		/// </summary>
		private void tbColumnNew_Click(object sender, System.EventArgs e)
		{
			StiDataColumn newColumn = new StiDataColumn();
			this.dataSource.Columns.Add(newColumn);
			this.Build();
			this.SelectNodeByTag(newColumn);
		}

		/// <summary>
		/// Same as a new column but with a calculated column, which Build draws with image 11.
		/// </summary>
		private void tbCalcColumnNew_Click(object sender, System.EventArgs e)
		{
			StiCalcDataColumn newColumn = new StiCalcDataColumn();
			this.dataSource.Columns.Add(newColumn);
			this.Build();
			this.SelectNodeByTag(newColumn);
		}

		/// <summary>
		/// The cast holds because this button and its menu item are visible only for SQL sources.
		/// </summary>
		private void tbParameterNew_Click(object sender, System.EventArgs e)
		{
            StiDataParameter newParameter = ((StiSqlSource)this.dataSource).AddParameter();
			this.Build();
			this.SelectNodeByTag(newParameter);
		}

		/// <summary>
		/// Deletes after a Yes answer. A selected root clears its whole collection; a selected item
		/// is removed and selection moves to a neighbour.
		/// </summary>
		private void tbDelete_Click(object sender, System.EventArgs e)
		{
			if (this.tvDataSource.SelectedNode == null)return;

			if (MessageBox.Show(StiLocalization.Get("Questions", "qnRemove"),
                StiLocalization.Get("FormDictionaryDesigner", "title"), 
                MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// Root nodes are recognised by a null tag and their localized caption, which
				// matches the text Build gave them.
				if (this.tvDataSource.SelectedNode.Tag == null && 
					this.tvDataSource.SelectedNode.Text == StiLocalization.Get("PropertyMain", "Columns"))
				{
					this.dataSource.Columns.Clear();
					this.Build();
					return;
				}

				if (this.tvDataSource.SelectedNode.Tag == null && 
					this.tvDataSource.SelectedNode.Text == StiLocalization.Get("PropertyMain", "Parameters"))
				{
					((StiSqlSource)this.dataSource).Parameters.Clear();
					this.Build();
					return;
				}

				if (this.tvDataSource.SelectedNode.Tag is StiDataColumn)
				{
                    this.dataSource.Columns.Remove(this.tvDataSource.SelectedNode.Tag as StiDataColumn);
					// The neighbour is taken from the old tree, still intact before Build: the
					// next sibling, else the previous one. For columns A, B, C, deleting B selects
					// C and deleting C selects B. For a lone item its own removed tag is returned,
					// which no node matches after Build.
					object tag = this.GetNextNodeTag(this.tvDataSource.SelectedNode);
					this.Build();					
					this.SelectNodeByTag(tag);
					return;
				}

				if (this.tvDataSource.SelectedNode.Tag is StiDataParameter)
				{
					((StiSqlSource)this.dataSource).Parameters.Remove(this.tvDataSource.SelectedNode.Tag as StiDataParameter);
					object tag = this.GetNextNodeTag(this.tvDataSource.SelectedNode);
					this.Build();					
					this.SelectNodeByTag(tag);
				}
			}
		}

		/// <summary>
		/// Fills the column list from the data behind the source. SaveParam first writes the form's
		/// values into the live source.
		/// </summary>
		private void tbRetrieveColumns_Click(object sender, System.EventArgs e)
		{
            // The connections alone: the edited source still holds the query that the last retrieve kept in it,
            // which may be the failing one that this click mends.
            dictionary.Connect(false, new List<StiDataSource>());
			SaveParam(ref dataSource);
            StiDataStoreSource targetDataSource = dataSource;
            // Non-SQL sources: the data store entry whose name matches the name in source,
            // ignoring case under the invariant culture, is synchronized into the source's
            // columns.
            if (!(targetDataSource is StiSqlSource))
            {
                // Get columns from specified data adapter
                StiDataStoreSource dataStoreSourceForRetrive = targetDataSource;
                // A blank name in source ends here before any lookup.
                if (dataStoreSourceForRetrive == null || dataStoreSourceForRetrive.NameInSource == null || dataStoreSourceForRetrive.NameInSource.Trim().Length == 0)return;

                StiDataAdapterService currentDataAdapter = this.dataSource.GetDataAdapter();

                if (currentDataAdapter != null)
                {
                    StiData neededDataObject = null;

                    foreach (StiData data in this.dataSource.Dictionary.DataStore)
                    {
                        if (data.Name.ToLower(CultureInfo.InvariantCulture) == dataStoreSourceForRetrive.NameInSource.ToLower(CultureInfo.InvariantCulture))
                        {
                            neededDataObject = data;
                            break;
                        }
                    }


                    try
                    {
                        // Synchronization errors are shown in a message box; the tree is rebuilt
                        // afterwards either way.
                        this.dataSource.Dictionary.SynchronizeColumns(neededDataObject, this.dataSource);
                    }
                    catch (System.Exception exc)
                    {
                        MessageBox.Show(exc.Message);
                    }
                }
                this.Build();
                return;
            }

		    StiSqlSource sqlSource = targetDataSource as StiSqlSource;

			#region Map to source
            // The SQL text is kept here and written back at the end, so expression values
            // substituted for the retrieve never stay in the source.
            string sqlCommandMap = sqlSource.SqlCommand;
			if (sqlSource.NameInSource == null || sqlSource.NameInSource.Trim().Length == 0)
			{
				MessageBox.Show(String.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("Report", "LabelNameInSource")));
				return;
			}

            List<string> expressions = StiExpression.GetLexem(sqlSource.SqlCommand);
			#endregion

			DialogResult dialogResult = DialogResult.OK;
            using (StiSqlExpressionsForm sqlExpressionsForm = new StiSqlExpressionsForm(sqlSource, expressions, dataSource.Dictionary.Report))
            {
			    // As in tbRunScript_Click, expressions form input is asked for only when it
			    // reports that input is needed. Its value replaces the query text for this
			    // retrieve.
			    if (sqlExpressionsForm.CheckResult)
			    {
				    dialogResult = sqlExpressionsForm.ShowDialog();
				    sqlSource.SqlCommand = sqlExpressionsForm.Value;
                }
            }

			#region Retrieve columns
			if (dialogResult == DialogResult.OK)
			{
                StiData neededDataObject = null;
                foreach (StiData data in this.dictionary.DataStore)
                {
                    // The connection is found by the text in the name-in-source box, compared
                    // ignoring case under the invariant culture.
                    if (data.Name.ToLower(CultureInfo.InvariantCulture) == this.buttonEditNameInSource.Text.ToLower(CultureInfo.InvariantCulture))
                    {
                        neededDataObject = data;
                        break;
                    }
                }

			    try
			    {
			        if (neededDataObject != null)
			        {
                        StiDataColumnsCollection dataColumns = adapter.GetColumnsFromData(neededDataObject, dataSource);
			            // Adds only columns whose name, compared case-sensitively, is not already
			            // under the Columns root. For example, with Id and Name present and Id,
			            // Name, Price returned, only Price is added, with that name as both name
			            // and alias.
			            foreach (StiDataColumn dataColumn in dataColumns)
			            {
			                int index = 0;
			                foreach (TreeNode node in this.tvDataSource.Nodes[0].Nodes)
			                {
			                    StiDataColumn column = node.Tag as StiDataColumn;
			                    if (dataColumn.Name == column.Name)break;
			                    index++;
			                }

			                // The inner loop ran through every node without a match exactly when
			                // index equals the child count.
			                if (index == this.tvDataSource.Nodes[0].Nodes.Count)
			                {
			                    this.dataSource.Columns.Add(new StiDataColumn(dataColumn.Name, dataColumn.Name, dataColumn.Type));
			                }
			            }
			            this.Build();
			        }
			    }
			    catch (System.Exception exc)
			    {
			        MessageBox.Show(exc.Message);
                }
			}
            #endregion

            // Restore query
            sqlSource.SqlCommand = sqlCommandMap;
            // Closes the connections opened at the start of this handler.
            dictionary.Disconnect();
		}

        /// <summary>
        /// Before a node's check box changes, every descendant is set to the state the node is
        /// about to take.
        /// </summary>
        private void tvDataSource_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            this.NodeSetCheck(e.Node, !e.Node.Checked);
        }

        /// <summary>
        /// Remembers the name as it was on entry for the comparison in tbName_Leave.
        /// </summary>
        private void tbName_Enter(object sender, System.EventArgs e)
        {
            this.oldValue = this.tbName.Text;
        }

        /// <summary>
        /// The alias follows the name only if it equalled the name on entry. Name and alias Orders,
        /// renamed to Sales, gives alias Sales; an alias of Order list is left alone.
        /// </summary>
        private void tbName_Leave(object sender, System.EventArgs e)
        {
            if (this.oldValue == this.tbAlias.Text)
            {
                this.tbAlias.Text = this.tbName.Text;
            }
        }

        /// <summary>
        /// Rebuilds so edits made in the grid, such as a new column name, show in the tree; the
        /// selection is kept by tag.
        /// </summary>
        private void pgDataSource_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            this.Build();
        }

        /// <summary>
        /// Shows the data of a copy built by SaveParam, so the edited source is not changed. The
        /// dictionary and the copy are disconnected in finally.
        /// </summary>
        private void tbViewData_Click(object sender, System.EventArgs e)
        {
            dataSource.Dictionary.Connect(false);
            StiDataStoreSource cloneDataSource = null;
            try
            {
                try
                {
                    this.SaveParam(ref cloneDataSource);
                    cloneDataSource.Dictionary = dataSource.Dictionary;
                    cloneDataSource.Connect(false);
                    this.Build();
                    using (StiViewDataForm form = new StiViewDataForm(cloneDataSource))
                    {
                        // The view form is made owned by the report designer only when the whole
                        // chain to it exists.
                        if (cloneDataSource.Dictionary != null && cloneDataSource.Dictionary.Report != null && cloneDataSource.Dictionary.Report.Designer != null)
                        {
                            cloneDataSource.Dictionary.Report.Designer.AddOwnedForm(form);
                        }
                        form.Text = StiLocalization.Get("FormDictionaryDesigner", "ViewQuery");
                        form.ShowDialog();
                    }
                }
                catch (System.Exception exc)
                {
                    MessageBox.Show(exc.Message);
                }
            }
            finally
            {
                cloneDataSource.Disconnect();
                this.dataSource.Dictionary.Disconnect();
            }
        }
        /// <summary>
        /// Adds one column per property picked from a chosen .exe or .dll. Each node's text becomes
        /// name and alias, and its tag, if it is a Type, becomes the column type.
        /// </summary>
        private void tbGetColumnsFromAssembly_Click(object sender, System.EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Assembly files (*.exe;*.dll)|*.exe;*.dll";
                openFileDialog.Title = StiLocalization.Get("FormDictionaryDesigner", "OpenAssembly");
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (openFileDialog.FileName != "")
                    {
                        Assembly assembly = null;

                        try
                        {
                            // A load failure is only reported; the selection form still opens.
                            assembly = Assembly.LoadFrom(openFileDialog.FileName);
                        }
                        catch (System.Exception exc)
                        {
                            MessageBox.Show(exc.Message);
                        }

                        using (StiSelectPropertiesInAssemblyForm selectForm = new StiSelectPropertiesInAssemblyForm(assembly))
                        {
                            if (selectForm.ShowDialog() == DialogResult.OK)
                            {
                                List<TreeNode> columns = selectForm.SelectColumns;
                                foreach (TreeNode node in columns)
                                {
                                    this.dataSource.Columns.Add(new StiDataColumn(node.Text, node.Text, node.Tag as Type));
                                }
                                this.Build();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles rotate mode by moving the columns panel. In rotate mode it sits on a 250-pixel
        /// right panel, with the tree stacked above the property grid. Otherwise it sits at the
        /// bottom of the main panel, with the tree left of the grid. splMain's visibility marks the
        /// current mode.
        /// </summary>
        private void toolButtonRotate_Click(object sender, System.EventArgs e)
        {
            if (splMain.Visible)
            {
                this.splMain.Visible = false;

                pnMain.Controls.Remove(this.pnColumns);
                panelRight.Controls.Add(this.pnColumns);
                this.panelRight.Visible = true;
                this.splitterRight.Visible = true;
                // Fixed starting width on entering rotate mode; Load then overrides it with the
                // saved width.
                this.panelRight.Width = 250;
                splitterColumns.Dock = DockStyle.Top;
                splitterColumns.Height= 3;
                tvDataSource.Dock = DockStyle.Top;
                pnColumns.Dock = DockStyle.Fill;
                // Starting tree height in rotate mode, also overridden by Load when a saved height
                // exists.
                this.tvDataSource.Height = 100;
            }
            else
            {
                this.splMain.Visible = true;
                panelRight.Controls.Remove(this.pnColumns);
                pnMain.Controls.Add(this.pnColumns);
                this.panelRight.Visible = false;
                this.splitterRight.Visible = false;
                splitterColumns.Dock = DockStyle.Left;
                splitterColumns.Width = 3;
                tvDataSource.Dock = DockStyle.Left;
                pnColumns.Dock = DockStyle.Bottom;
            }
        }

        /// <summary>
        /// Restores the layout saved by StiDataStoreSourceEditForm_Closed, using the same three
        /// keys. The rotate flag is read first because it selects the key.
        /// </summary>
        private void StiDataStoreSourceEditForm_Load(object sender, System.EventArgs e)
        {
            string path = dataSource is StiSqlSource ? "StiDataStoreSourceEditForm" : "StiDataStoreSourceEditForm2";
            bool isRotateMode = StiSettings.GetBool("StiDataStoreSourceEditForm", "RotateMode", false);

            if (isRotateMode) path = "StiDataStoreSourceEditForm_RotateMode";

            StiSettings.Load();
            StiFormSettings.Load(this);
            if (dataSource is StiSqlSource)
            {
                this.splitterRight.Visible = isRotateMode;
                if (isRotateMode)
                {
                    // Rotate mode is entered by running the same toggle the toolbar button uses,
                    // before the saved sizes are applied to the moved panels.
                    this.toolButtonRotate_Click(null, EventArgs.Empty);
                    this.panelRight.Width = StiSettings.GetInt(path, "Spl3", panelRight.Width);
                    this.tvDataSource.Height = StiSettings.GetInt(path, "Spl4", tvDataSource.Height);
                }
                else pnColumns.Height = StiSettings.GetInt(path, "Spl1", pnColumns.Height);
            }

            // Tree width is restored for every source type, after any rotation has changed the
            // tree's docking.
            this.tvDataSource.Width = StiSettings.GetInt(path, "Spl2", tvDataSource.Width);
            this.pgDataSource.SetStandardPropertyTabs();

            // If the SQL editor was left almost no height, the columns panel gives it 40 pixels.
            if (this.tbSqlCommand.Height < 10)
            {
                this.pnColumns.Height -= 40;
            }
        }

        /// <summary>
        /// Callback handed to the query builder; the builder passes the query text as the sender,
        /// and it replaces the editor text.
        /// </summary>
        private void OnSaveQuery(object sender, EventArgs e)
        {
            this.tbSqlCommand.Text = sender as string;
        }

        /// <summary>
        /// Runs the query builder through reflection. It needs the database assembly and the
        /// activator type to be found, and a live connection for the current name in source.
        /// </summary>
        private void tbRunQueryBuilder_Click(object sender, System.EventArgs e)
        {
            if (this.buttonEditNameInSource.Text.Trim().Length == 0)
            {
                MessageBox.Show(String.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("Report", "LabelNameInSource")));
                return;
            }

            try
            {
                Assembly dbAssembly = StiAssemblyFinder.GetAssembly("Stimulsoft.Database.dll");
                if (dbAssembly != null)
                {
                    Type t = StiTypeFinder.GetType("Stimulsoft.Database.StiQueryBuilderActivator");
                    if (t != null)
                    {
                        try
                        {
                            dataSource.Dictionary.Connect(false);
                            IDbConnection connection = GetConnection();
                            // This return still passes through the inner finally, so the
                            // dictionary is disconnected.
                            if (connection == null)
                            {
                                MessageBox.Show("Error: Unknown connection");
                                return;
                            }
                            object syntaxProvider = null;
                            object metadataProvider = null;
                            StiDataAdapterService dataAdapter = this.dataSource.GetDataAdapter();
                            if (dataAdapter != null)
                            {
                                syntaxProvider = dataAdapter.GetSyntaxProvider();
                                // Syntax and metadata providers come from the source's adapter
                                // when it has one; otherwise null is passed for both.
                                metadataProvider = dataAdapter.GetMetadataProvider(connection);
                            }
                            MethodInfo method = t.GetMethod("RunQueryBuilder", BindingFlags.Static | BindingFlags.Public);

                            // The static method takes six arguments in this order. A non-null
                            // string result replaces the query text.
                            string result = method.Invoke(null, new object[6] { connection, tbSqlCommand.Text, new EventHandler(OnSaveQuery), dataSource.Dictionary.Report.Designer, syntaxProvider, metadataProvider }) as string;
                            if (result != null)
                            {
                                this.tbSqlCommand.Text = result;
                            }
                        }
                        finally
                        {
                            dataSource.Dictionary.Disconnect();
                        }
                    }
                    else
                        MessageBox.Show("Type \"Stimulsoft.Database.StiQueryBuilderActivator\" not founded in assembly \"Stimulsoft.Database.dll\"");
                }
                else
                    MessageBox.Show("Assembly \"Stimulsoft.Database.dll\" not founded.");
                
            }
            catch (System.Exception exc)
            {
                // Reflection wraps an exception thrown by the invoked method in another exception,
                // so the inner message is shown when present.
                if (exc.InnerException != null)
                    MessageBox.Show("QueryBuilder error: " + exc.InnerException.Message);
                else
                    MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Returns the live connection whose data store name matches the name-in-source box,
        /// ignoring case under the invariant culture. With several matches the last one wins.
        /// Non-SQL sources always get null.
        /// </summary>
        private IDbConnection GetConnection()
        {
            IDbConnection connection = null;
            if (this.dataSource is StiSqlSource)
            {
                foreach (StiData metaData in this.dataSource.Dictionary.DataStore)
                {
                    if (metaData.Name.ToLower(CultureInfo.InvariantCulture) == this.buttonEditNameInSource.Text.ToLower(CultureInfo.InvariantCulture) &&
                        metaData.Data is IDbConnection) connection = metaData.Data as IDbConnection;
                }
            }
            return connection;
        }
        /// <summary>
        /// Returns the tag of the node after this one among its siblings, else the one before, else
        /// the node's own tag. A root node returns its own tag.
        /// </summary>
        object GetNextNodeTag(TreeNode node)
		{
            if (node.Parent != null)
            {
                int index = node.Parent.Nodes.IndexOf(node);
                if (index < node.Parent.Nodes.Count - 1)node = node.Parent.Nodes[index + 1];
                else if (index > 0)node = node.Parent.Nodes[index - 1];
            }

			return node.Tag;
		}

		/// <summary>
		/// Depth-first search through the nodes and their children, matching tags by reference.
		/// </summary>
		TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag == tag)return node;
				TreeNode result = this.GetNodeByTag(node.Nodes, tag);
				if (result != null)return result;
			}
			return null;
		}
		public TreeNode GetNodeByTag(object tag) 
		{
			return GetNodeByTag(this.tvDataSource.Nodes, tag);
		}
        /// <summary>
        /// Selects the node holding the tag and scrolls it into view. A tag with no node sets the
        /// selection to none.
        /// </summary>
        public void SelectNodeByTag(object tag)
        {
            this.tvDataSource.SelectedNode = this.GetNodeByTag(tag);
            if (this.tvDataSource.SelectedNode != null)
            {
                this.tvDataSource.SelectedNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Clones of the source's columns as they were when the form opened; btCancel_Click uses
        /// them to restore the source.
        /// </summary>
        private StiDataColumnsCollection Columns;

        /// <summary>
        /// Writes the form into the given source, or into a new instance of the edited source's
        /// type when it is null. Columns and parameters are re-added in tree order.
        /// </summary>
        private void SaveParam(ref StiDataStoreSource dataSourceWithParam)
        {
            if (dataSourceWithParam == null)
                dataSourceWithParam = StiActivator.CreateObject(this.dataSource.GetType()) as StiDataStoreSource;

            #region Get source with columns and parameters
            StiDataColumnsCollection sourceColumns = new StiDataColumnsCollection();
            sourceColumns.AddRange(dataSourceWithParam.Columns);
            dataSourceWithParam.Columns.Clear();
            // Nodes[0] is always the Columns root built by Build, and every child tag is a column.
            // The names are looked up in the collection being rebuilt, so an object already added
            // under a name is reused for later nodes with that name.
            foreach (TreeNode node in this.tvDataSource.Nodes[0].Nodes)
            {
                StiDataColumn column = node.Tag as StiDataColumn;
                StiDataColumn sourceColumn = dataSourceWithParam.Columns[column.Name];
                if (sourceColumn == null)dataSourceWithParam.Columns.Add(column);else dataSourceWithParam.Columns.Add(sourceColumn);
            }
            #endregion

            if (dataSourceWithParam is StiSqlSource)
            {
                StiDataParametersCollection sourceParameters = new StiDataParametersCollection();
                sourceParameters.AddRange(dataSourceWithParam.Parameters);
                dataSourceWithParam.Parameters.Clear();
                // Nodes[1] exists here because the target has the edited source's type, and Build
                // adds the Parameters root for SQL sources.
                foreach (TreeNode node in this.tvDataSource.Nodes[1].Nodes)
                {
                    StiDataParameter parameter = node.Tag as StiDataParameter;
                    StiDataParameter sourceParameter = dataSourceWithParam.Parameters[parameter.Name];
                    if (sourceParameter == null)dataSourceWithParam.Parameters.Add(parameter);else dataSourceWithParam.Parameters.Add(sourceParameter);
                }
            }

            dataSourceWithParam.NameInSource = this.buttonEditNameInSource.Text;
			dataSourceWithParam.Name = this.tbName.Text;
			dataSourceWithParam.Alias = this.tbAlias.Text;
			if (dataSourceWithParam is StiSqlSource)
			{
				((StiSqlSource)dataSourceWithParam).SqlCommand = this.tbSqlCommand.Text;
			}
			// The dBase code page is stored on the dictionary's dBase database, not on the source.
			// The selected combo index, always valid after the constructor, picks the code from
			// column 1 of the code table.
			if (dataSourceWithParam is StiDBaseSource)
			{
				// The code page is the dBase connection's (StiDBaseDatabase reads its tables in it).
				if (GetDBaseDatabase() != null)
					GetDBaseDatabase().CodePage = StiDBaseHelper.CodePageCodes[this.comboBoxCodePage.SelectedIndex, 1];
			}
		}

        /// <summary>
        /// Sets every descendant to the same checked state, depth first.
        /// </summary>
        private void NodeSetCheck(TreeNode node, bool check)
        {
            foreach (TreeNode item in node.Nodes)
            {
                item.Checked = check;
                this.NodeSetCheck(item, check);
            }
        }

        /// <summary>
        /// Returns the dBase connection of the data source (the database its category names), null if it has none.
        /// </summary>
        private StiDBaseDatabase GetDBaseDatabase()
        {
            // The first dBase database in the dictionary whose name equals the source's category
            // name is returned.
            foreach (PriviVel database in this.dataSource.Dictionary.Databases)
            {
                if (database is StiDBaseDatabase && database.Name == this.dataSource.GetCategoryName())
                    return (StiDBaseDatabase)database;
            }
            return null;
        }
	}
}
