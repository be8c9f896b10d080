/*
 * A designer dialog that shows the rows of a dictionary data source or a business object in a
 * read-only grid. Each constructor sets up one of these two cases. For SQL sources, a query panel
 * holds the command text. The run button, which is also pressed once on open, puts that text into
 * the source for the run and passes it through the SQL expressions form. Build then loads the
 * rows, and the old command is restored afterwards. Window settings are loaded on open and saved
 * on close. Escape and the Close button both close the form.
 */
#region Using Directives 

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Dialogs;

#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
	public class StiViewDataForm : Form
	{
		private DataGrid dataGrid;
		private Panel pnSQL;
		private Stimulsoft.Controls.StiGroupBox gbSqlCommand;
		private Stimulsoft.Controls.StiToolBar tbSQL;
		private Stimulsoft.Controls.StiToolButton tbRunScript;
		private Splitter splitter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Stimulsoft.Report.Design.Editors.StiCodeEditor tbSqlCommand;
		private Stimulsoft.Editor.SyntaxEdit syntaxEdit1;
		private Stimulsoft.Editor.SyntaxEdit syntaxEdit2;
		private System.Windows.Forms.ToolTip toolTip1;
		private Stimulsoft.Controls.StiToolButton tbEditSql;
		private ImageList ilButtons;
		private Stimulsoft.Controls.StiToolButton tbClose;
		private Stimulsoft.Report.Dictionary.StiDataSource dataSource;

		public StiViewDataForm(StiDataSource dataSource)
		{			
			InitializeComponent();
			// Localize replaces Text with the localized title, so the name prefix below must come
			// after it; for example, "Orders - <title>".
			if(!DesignMode)Localize();
			
			Text = string.Format("{0} - {1}", dataSource.Name, Text);
																					

			//form settings
			StiSettings.Load();
			StiFormSettings.Load(this);

			tbSqlCommand.Init(dataSource.Dictionary.Report, StiCodeEditorMode.EditorSQL);
			this.dataSource = dataSource;
			// Only SQL sources have a query to show. For any other source, the panel and splitter
			// are hidden and the grid fills the form.
			StiSqlSource sqlSource = dataSource as StiSqlSource;
            if (sqlSource != null)
			{				
                tbSqlCommand.Text = sqlSource.SqlCommand;
			}
			else
			{
				pnSQL.Visible = false;
				splitter1.Visible = false;
			}

			// Runs the query once on open, so IsCancelSqlExpressionsForm reflects this first run.
			tbRunScript_Click(null, EventArgs.Empty);

			if(!DesignMode)this.Icon = StiAppIcons.GetDesignerIcon();
		}

		#region Properties
		/// <summary>
		/// True when the SQL expressions dialog of the last run (the one on open) was cancelled: the data was not loaded.
		/// </summary>
		public bool IsCancelSqlExpressionsForm { get; private set; }
		#endregion

		/// <summary>
		/// Set only by the business-object constructor. Build checks it first, so when it is set,
		/// the dataSource field is not used.
		/// </summary>
		private StiBusinessObject businessObject;

		/// <summary>
		/// Shows the rows of a business object; it has no query, so the SQL panel is hidden.
		/// </summary>
		public StiViewDataForm(StiBusinessObject businessObject)
		{
			InitializeComponent();
			if(!DesignMode)Localize();

			Text = string.Format("{0} - {1}", businessObject.Name, Text);

			StiSettings.Load();
			StiFormSettings.Load(this);

			this.businessObject = businessObject;
			pnSQL.Visible = false;
			splitter1.Visible = false;

			Build();

			if(!DesignMode)this.Icon = StiAppIcons.GetDesignerIcon();
		}

		#region Methods
		/// <summary>
		/// Copies every row of the business object into a table of its columns (nullable types as their
		/// underlying types, nulls as DBNull).
		/// </summary>
		private DataTable GetBusinessObjectTable()
		{
			var table = new DataTable(businessObject.Name);
			foreach (StiDataColumn column in businessObject.Columns)
				table.Columns.Add(column.Name, Nullable.GetUnderlyingType(column.Type) ?? column.Type);

			// First rewinds the object, and the loop reads until IsEof, which leaves the business
			// object positioned at its end.
			businessObject.First();
			while (!businessObject.IsEof)
			{
				var row = table.NewRow();
				foreach (StiDataColumn column in businessObject.Columns)
					row[column.Name] = businessObject.GetData(column.Name) ?? DBNull.Value;

				table.Rows.Add(row);
				businessObject.Next();
			}
			return table;
		}

		private void Build()
		{
			if (businessObject != null)
			{
				dataGrid.DataSource = GetBusinessObjectTable();
				dataGrid.ReadOnly = true;
				return;
			}

            if (this.dataSource is StiDataTableSource)
            {
                // The name match is a substring test. For example, a database named "Data" matches
                // NameInSource "Data.Orders", since IndexOf returns 0. Every matching database is
                // registered and connected.
                foreach (PriviVel database in dataSource.Dictionary.Databases)
                {
                    // File databases (XML, JSON, CSV...) whose name appears in the table's NameInSource
                    // are registered and connected before the rows are shown.
                    if (database is StiFileDatabase &&
                        ((StiDataTableSource)this.dataSource).NameInSource != null &&
                        ((StiDataTableSource)this.dataSource).NameInSource.IndexOf(database.Name) != -1)
                    {
                        database.RegData(dataSource.Dictionary, true);
                        dataSource.Connect(true);
                    }
                }
            }

            StiDataTableSource source = dataSource as StiDataTableSource;
			// Sources that are not table sources, and all SQL sources, are fetched through
			// GetDataTable. The table is wrapped in a new DataSet because the grid binds by
			// DataSet plus table name.
			if (source == null || source is StiSqlSource)
			{
				try
				{
                    dataSource.Connect(true);
					System.Data.DataTable dataTable = dataSource.GetDataTable();
					System.Data.DataSet dataSet = new System.Data.DataSet();
					dataSet.Tables.Add(dataTable);

					dataGrid.DataSource = dataSet;
					dataGrid.DataMember = dataTable.TableName;
					
					dataSource.Connect(false);
				}
				catch (Exception ex)
				{
					// Any exception from connecting or fetching is shown in a message box, and the
					// grid keeps whatever it showed before.
					MessageBox.Show(ex.Message);
				}
			}
			else
			{
				// Other table sources take their rows here: the designer connects the dictionary
				// with their structure alone.
				dataSource.Connect(true);
				dataGrid.DataSource = source.DataTable.DataSet;
				dataGrid.DataMember = source.DataTable.TableName;
			}

			dataGrid.ReadOnly = true;
		}
		
		private void Localize()
		{
			this.Text = StiLocalization.Get("FormTitles", "ViewDataForm");
			this.gbSqlCommand.Text = StiLocalization.Get("FormDictionaryDesigner", "QueryText");
            toolTip1.SetToolTip(tbRunScript, StiLocalization.Get("FormDictionaryDesigner", "Run"));
			toolTip1.SetToolTip(tbEditSql, StiLocalization.Get("FormDictionaryDesigner", "EditQuery"));
            tbClose.Text = StiLocalization.Get("Buttons", "Close");
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiViewDataForm));
            this.dataGrid = new System.Windows.Forms.DataGrid();
            this.pnSQL = new System.Windows.Forms.Panel();
            this.gbSqlCommand = new Stimulsoft.Controls.StiGroupBox();
            this.tbSqlCommand = new Stimulsoft.Report.Design.Editors.StiCodeEditor();
            this.tbSQL = new Stimulsoft.Controls.StiToolBar();
            this.tbClose = new Stimulsoft.Controls.StiToolButton();
            this.tbEditSql = new Stimulsoft.Controls.StiToolButton();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.tbRunScript = new Stimulsoft.Controls.StiToolButton();
            this.syntaxEdit1 = new Stimulsoft.Editor.SyntaxEdit(this.components);
            this.syntaxEdit2 = new Stimulsoft.Editor.SyntaxEdit(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.pnSQL.SuspendLayout();
            this.gbSqlCommand.SuspendLayout();
            this.tbSQL.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            this.dataGrid.DataMember = "";
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid.Location = new System.Drawing.Point(0, 112);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(488, 357);
            this.dataGrid.TabIndex = 0;
            // 
            // pnSQL
            // 
            this.pnSQL.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.gbSqlCommand,
                                                                                 this.tbSQL});
            this.pnSQL.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnSQL.Name = "pnSQL";
            this.pnSQL.Size = new System.Drawing.Size(488, 112);
            this.pnSQL.TabIndex = 3;
            // 
            // gbSqlCommand
            // 
            this.gbSqlCommand.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSqlCommand.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.tbSqlCommand});
            this.gbSqlCommand.Location = new System.Drawing.Point(4, 32);
            this.gbSqlCommand.Name = "gbSqlCommand";
            this.gbSqlCommand.ResHeight = 0;
            this.gbSqlCommand.Size = new System.Drawing.Size(480, 76);
            this.gbSqlCommand.TabIndex = 0;
            this.gbSqlCommand.TabStop = false;
            this.gbSqlCommand.Text = "SQL";
            // 
            // tbSqlCommand
            // 
            this.tbSqlCommand.AllowOutlining = false;
            this.tbSqlCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSqlCommand.DockPadding.All = 1;
            this.tbSqlCommand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSqlCommand.Location = new System.Drawing.Point(3, 16);
            this.tbSqlCommand.Name = "tbSqlCommand";
            this.tbSqlCommand.ReplaceMode = false;
            this.tbSqlCommand.ShowLineNumbersInEditor = false;
            this.tbSqlCommand.Size = new System.Drawing.Size(474, 57);
            this.tbSqlCommand.TabIndex = 0;
            // 
            // tbSQL
            // 
            this.tbSQL.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                this.tbClose,
                                                                                this.tbEditSql,
                                                                                this.tbRunScript});
            this.tbSQL.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbSQL.DockPadding.Bottom = 3;
            this.tbSQL.DockPadding.Left = 12;
            this.tbSQL.DockPadding.Right = 3;
            this.tbSQL.DockPadding.Top = 3;
            this.tbSQL.Name = "tbSQL";
            this.tbSQL.Size = new System.Drawing.Size(488, 28);
            this.tbSQL.TabIndex = 1;
            // 
            // tbClose
            // 
            this.tbClose.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbClose.Draw3DButton = false;
            this.tbClose.DropDownMenu = null;
            this.tbClose.HotDragDrop = false;
            this.tbClose.Location = new System.Drawing.Point(56, 3);
            this.tbClose.Name = "tbClose";
            this.tbClose.Size = new System.Drawing.Size(64, 22);
            this.tbClose.TabIndex = 2;
            this.tbClose.Text = "Close";
            this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
            // 
            // tbEditSql
            // 
            this.tbEditSql.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbEditSql.Draw3DButton = false;
            this.tbEditSql.DropDownMenu = null;
            this.tbEditSql.HotDragDrop = false;
            this.tbEditSql.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbEditSql.Image")));
            this.tbEditSql.ImageIndex = 1;
            this.tbEditSql.ImageList = this.ilButtons;
            this.tbEditSql.Location = new System.Drawing.Point(34, 3);
            this.tbEditSql.Name = "tbEditSql";
            this.tbEditSql.Size = new System.Drawing.Size(22, 22);
            this.tbEditSql.TabIndex = 1;
            this.tbEditSql.Click += new System.EventHandler(this.tbEditSql_Click);
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // tbRunScript
            // 
            this.tbRunScript.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRunScript.Draw3DButton = false;
            this.tbRunScript.DropDownMenu = null;
            this.tbRunScript.HotDragDrop = false;
            this.tbRunScript.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbRunScript.Image")));
            this.tbRunScript.ImageIndex = 0;
            this.tbRunScript.ImageList = this.ilButtons;
            this.tbRunScript.Location = new System.Drawing.Point(12, 3);
            this.tbRunScript.Name = "tbRunScript";
            this.tbRunScript.Size = new System.Drawing.Size(22, 22);
            this.tbRunScript.TabIndex = 0;
            this.tbRunScript.Click += new System.EventHandler(this.tbRunScript_Click);
            // 
            // syntaxEdit1
            // 
            this.syntaxEdit1.BackColor = System.Drawing.SystemColors.Window;
            this.syntaxEdit1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.syntaxEdit1.Font = new System.Drawing.Font("Courier New", 10F);
            this.syntaxEdit1.Name = "syntaxEdit1";
            this.syntaxEdit1.Size = new System.Drawing.Size(100, 96);
            this.syntaxEdit1.TabIndex = 0;
            this.syntaxEdit1.Text = "";
            // 
            // syntaxEdit2
            // 
            this.syntaxEdit2.BackColor = System.Drawing.SystemColors.Window;
            this.syntaxEdit2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.syntaxEdit2.Font = new System.Drawing.Font("Courier New", 10F);
            this.syntaxEdit2.Name = "syntaxEdit2";
            this.syntaxEdit2.Size = new System.Drawing.Size(100, 96);
            this.syntaxEdit2.TabIndex = 0;
            this.syntaxEdit2.Text = "";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 112);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(488, 4);
            this.splitter1.TabIndex = 0;
            this.splitter1.TabStop = false;
            // 
            // StiViewDataForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 469);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.splitter1,
                                                                          this.dataGrid,
                                                                          this.pnSQL});
            this.KeyPreview = true;
            this.Name = "StiViewDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiViewDataForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiViewDataForm_KeyDown);
            this.Closed += new System.EventHandler(this.StiViewDataForm_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.pnSQL.ResumeLayout(false);
            this.gbSqlCommand.ResumeLayout(false);
            this.tbSQL.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Events
		/// <summary>
		/// Reloads the stored settings, adds this form's window settings, then writes them all
		/// back.
		/// </summary>
		private void StiViewDataForm_Closed(object sender, System.EventArgs e)
		{
			//save form settings
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Save();
		}

		/// <summary>
		/// For SQL sources, the editor text is run instead of the saved command. Other sources are
		/// simply rebuilt.
		/// </summary>
		private void tbRunScript_Click(object sender, System.EventArgs e)
		{
			var sqlSource = dataSource as StiSqlSource;
            if (sqlSource != null)
			{
				// The source's own command is restored after the run, so viewing data with an
				// edited query never changes the dictionary.
				string oldValue = sqlSource.SqlCommand;
				sqlSource.SqlCommand = tbSqlCommand.Text;
				var lexems = Stimulsoft.Report.Components.StiExpression.GetLexem(sqlSource.SqlCommand);
				
				DialogResult result = DialogResult.OK;
				using (var form = new StiSqlExpressionsForm(sqlSource, lexems, sqlSource.Dictionary.Report))
				{
					// When CheckResult is false, the expressions dialog is not shown and result
					// stays OK, so Build runs with the editor text as typed.
					if (form.CheckResult)
					{
						result = form.ShowDialog();
						sqlSource.SqlCommand = form.Value;
					}
				}

				// On cancel, Build is skipped and the grid keeps its earlier rows.
				IsCancelSqlExpressionsForm = result != DialogResult.OK;
				if (result == DialogResult.OK) Build();

				sqlSource.SqlCommand = oldValue;
			}
			else
			{
				Build();
			}			
		}

		/// <summary>
		/// Opens the query in a larger text editor. On OK the text comes back to the panel; it does
		/// not run until the run button is pressed.
		/// </summary>
		private void tbEditSql_Click(object sender, System.EventArgs e)
		{
			string text = tbSqlCommand.Text;
			var result = Stimulsoft.Report.Design.Editors.StiTextEditor.EditText(null, ref text, StiCodeEditorMode.EditorSQL);
			if (result == DialogResult.OK)
			{
				tbSqlCommand.Text = text;
			}		
		}

		private void tbClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		private void StiViewDataForm_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so Escape reaches the form even while a child control has focus.
			if (e.KeyCode == Keys.Escape)Close();
		}

		// The grid's cell editor keeps Escape from the form's key preview (Mono): the form closes on it here.
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Every other key goes to the base handling. Escape closes the form and returns true,
			// so it is not passed on.
			if (keyData != Keys.Escape) return base.ProcessCmdKey(ref msg, keyData);

			Close();
			return true;
		}
	}
}
