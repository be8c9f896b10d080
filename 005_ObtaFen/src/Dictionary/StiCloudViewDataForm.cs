/*
 * Shows the rows of either a business object or a data source in a read-only grid that the
 * constructor builds once. For a business object, Build creates a DataTable from its columns and
 * collects its parent chain. The recursive FillLevel then steps through every parent level and
 * appends the child's rows for each parent position. For a data source, non-SQL table sources bind
 * to their loaded DataTable, while other sources are connected, fetched into a new DataSet and
 * disconnected. Form settings are loaded at construction and saved on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Dictionary
{
	/// <summary>
	/// Summary description for StiViewDataForm.
	/// </summary>
	public class StiCloudViewDataForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dataGrid;
		private System.ComponentModel.IContainer components = null;
		private StiDataSource dataSource = null;
        private StiBusinessObject businessObject = null;

        public StiCloudViewDataForm(StiBusinessObject businessObject)
            : this(null, businessObject)
        {
        }

        public StiCloudViewDataForm(StiDataSource dataSource)
            : this(dataSource, null)
        {
        }

        public StiCloudViewDataForm(StiDataSource dataSource, StiBusinessObject businessObject)
		{
			Application.EnableVisualStyles();
			InitializeComponent();

			if (!DesignMode)
				this.Localize();

            // Localize has already set the title, so a source named Orders gives "Orders - " plus
            // the localized title; the business object's name is used when no data source is
            // given.
            this.Text = dataSource != null ? string.Format("{0} - {1}", dataSource.Name, this.Text) : string.Format("{0} - {1}", businessObject.Name, this.Text);

            // Global settings are loaded before the form reads its own entry from them.
            StiSettings.Load();
            StiFormSettings.Load(this);

            this.dataSource = dataSource;
            this.businessObject = businessObject;

		    if (dataSource != null)
		    {
		        dataSource.Dictionary.Connect(false);
		    }

			this.Build();
            if (!DesignMode) Icon = StiAppIcons.GetDesignerIcon();
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                if (dataGrid != null)
                    dataGrid.DataSource = null;

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Methods
		private void InitializeComponent()
		{
            this.dataGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGrid
            // 
            this.dataGrid.AllowUserToAddRows = false;
            this.dataGrid.AllowUserToDeleteRows = false;
            this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid.Location = new System.Drawing.Point(0, 0);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new System.Drawing.Size(684, 662);
            this.dataGrid.TabIndex = 0;
            this.dataGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGrid_DataError);
            // 
            // StiViewDataForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(684, 662);
            this.Controls.Add(this.dataGrid);
            this.KeyPreview = true;
            this.Name = "StiViewDataForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "View Data";
            this.Closed += new System.EventHandler(this.StiViewDataForm_Closed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiViewDataForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Copies rows from First until IsEof; a cell that cannot be read or stored is left at its
		/// default, and the row is still added.
		/// </summary>
		private void FillLevel(StiBusinessObject businessObject, DataTable tempTable)
		{
			businessObject.Connect();
			businessObject.First();

			while (!businessObject.IsEof)
			{
				DataRow tempRow = tempTable.NewRow();
				foreach (StiDataColumn column in businessObject.Columns)
				{
                    try
                    {
                        tempRow[column.Name] = businessObject[column.Name];
                    }
                    catch
                    {
                    }
				}
				tempTable.Rows.Add(tempRow);
				businessObject.Next();
			}
		}

		/// <summary>
		/// Each level is rewound and stepped through, recursing at every position until, past the
		/// last level, the child is copied. For parents [A, B], with A holding 2 rows and B 3 under
		/// each, the child is copied 6 times.
		/// </summary>
		private void FillLevel(int index, List<StiBusinessObject> list, StiBusinessObject businessObject, DataTable tempTable)
		{
			if (index >= list.Count)
			{
				FillLevel(businessObject, tempTable);
                return;
			}

			StiBusinessObject level = list[index];
			level.Connect();
			level.First();

			while (!level.IsEof)
			{
				this.FillLevel(index + 1, list, businessObject, tempTable);
				level.Next();
			}
            
		}

		private void Build()
		{
            if (businessObject != null)			
            {
                DataTable tempTable = new DataTable();
                tempTable.TableName = businessObject.Name;

                foreach (StiDataColumn column in businessObject.Columns)
				{
                    DataColumn tempColumn;
                    // DataColumn does not accept Nullable types, so an int? column becomes int and
                    // its nulls appear as DBNull.
                    if (Nullable.GetUnderlyingType(column.Type) != null)
                        tempColumn = new DataColumn(column.Name, Nullable.GetUnderlyingType(column.Type));
                    else
                        tempColumn = new DataColumn(column.Name, column.Type);

					tempTable.Columns.Add(tempColumn);
				}

                // The list runs from the outermost parent inward.
                StiBusinessObject level = businessObject.ParentBusinessObject;
				// For a chain A → B → C viewed at C, levels becomes [A, B]; a top-level object
				// gives an empty list and is copied directly.
				List<StiBusinessObject> levels = new List<StiBusinessObject>();
				while (level != null)
				{
					levels.Insert(0, level);
					level = level.ParentBusinessObject;
				}
                this.FillLevel(0, levels, businessObject, tempTable);

                this.dataGrid.DataSource = tempTable;
            }
            else
            {
                if (this.dataSource is StiDataTableSource)
                {
                    foreach (PriviVel database in dataSource.Dictionary.Databases)
                    {
                        // Matches when the database name occurs anywhere in NameInSource, so
                        // "Demo" matches "Demo.Customers".
                        if ((database is StiXmlDatabase) && (((StiDataTableSource)this.dataSource).NameInSource != null) && (((StiDataTableSource)this.dataSource).NameInSource.IndexOf(database.Name, StringComparison.InvariantCulture) != -1))
                        {
                            database.RegData(dataSource.Dictionary, true);
                            dataSource.Connect(true);
                        }
                    }
                }
                StiDataTableSource dataTableSource = this.dataSource as StiDataTableSource;
                // SQL sources fall through to the fetch branch; other table sources bind only if
                // already connected, and the grid stays empty otherwise.
                if ((dataTableSource != null) && !(dataTableSource is StiSqlSource))
                {
                    if (this.dataSource.IsConnected)
                    {
                        // A dotted DataMember would be read as a relation path, so such tables are
                        // bound directly.
                        if (dataTableSource.DataTable.TableName.IndexOf(".") != -1)
                            this.dataGrid.DataSource = dataTableSource.DataTable.DataSet.Tables[dataTableSource.DataTable.TableName];
                        else
                        {
                            this.dataGrid.DataSource = dataTableSource.DataTable.DataSet;
                            this.dataGrid.DataMember = dataTableSource.DataTable.TableName;
                        }
                    }
                }
                else
                {
                    // Failures here, such as a table that already belongs to another DataSet, are
                    // shown to the user and leave the grid unbound.
                    try
                    {
                        dataSource.Connect(true);
                        DataTable table = dataSource.GetDataTable();
                        DataSet dataSet = new DataSet();
                        dataSet.Tables.Add(table);

                        if (table.TableName.IndexOf(".") != -1)
                            this.dataGrid.DataSource = dataSet.Tables[table.TableName];
                        else
                        {
                            this.dataGrid.DataSource = dataSet;
                            this.dataGrid.DataMember = table.TableName;
                        }
                        dataSource.Connect(false);
                    }
                    catch (Exception e)
                    {
                        StiWpfExceptionProvider.Show(e);
                    }
                }
            }

            this.dataGrid.ReadOnly = true;
		}
		
		private void Localize()
		{
			this.Text = StiLocalization.Get("FormTitles", "ViewDataForm");
		}

		private void StiViewDataForm_Closed(object sender, EventArgs e)
		{
			StiSettings.Load();
			// Reloads before saving so this form's entry is written over the current stored
			// settings.
			StiFormSettings.Save(this);
			StiSettings.Save();
		}

		#endregion

		#region Handlers
		private void tbClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

        private void StiViewDataForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
				this.Close();
            }
        }

        private void dataGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Cancelling keeps values the grid cannot format from raising its default error
            // dialog.
            e.Cancel = true;
        }

		#endregion
	}
}
