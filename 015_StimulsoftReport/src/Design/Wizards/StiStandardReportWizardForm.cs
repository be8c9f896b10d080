/*
 * Runs a multi-page report wizard. The user picks one data source, or checks several for a
 * master-detail report, then columns, column order, sort, filters, groups, relations and totals,
 * and lastly units, script language and orientation. Each page change rebuilds the editors on
 * later pages from the choices made on earlier ones, and keeps editors already made for a source.
 * The sorts, filters, relations and totals lists hold those editors in checked-source order, and
 * the Finish handler reads them by that position to lay out bands in a new report. Unit and
 * language choices are read from stored settings on construction and written back on close.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Wizards
{
	/// <summary>
	/// Wizard form that collects data sources, columns, sorting, filtering, grouping, relations,
	/// totals and layout options, then produces a new report in CreatedReport when Finish is
	/// clicked.
	/// </summary>
	[ToolboxItem(false)]
	internal class StiStandardReportWizardForm : Stimulsoft.Report.Design.Wizards.StiReportWizardForm
	{
		#region Fields

		/// <summary>
		/// Data sources offered on the first page: the report's own collection, or an empty one
		/// when no report is passed.
		/// </summary>
		private StiDataSourcesCollection availableDataSources;

		private System.Windows.Forms.ImageList ilButtons;
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Filter collection handed to BuildFilters of each filter editor created for a
        /// master-detail source.
        /// </summary>
        private StiFiltersCollection Filters = new StiFiltersCollection();

        private StiDataSourcePanel pnAvailableDataSources;


        /// <summary>
        /// Sort editors in checked-source order; the Finish handler reads entry N for the Nth data
        /// source it lays out.
        /// </summary>
        private ArrayList sorts = new ArrayList();

        /// <summary>
        /// Filter editors, indexed by source position in the same way as sorts.
        /// </summary>
        private ArrayList filters = new ArrayList();

        /// <summary>
        /// Totals editors, indexed by source position in the same way as sorts.
        /// </summary>
        private ArrayList totals = new ArrayList();

        /// <summary>
        /// Relation editors, one for each checked source after the first, so entry N-1 belongs to
        /// the Nth source.
        /// </summary>
        private ArrayList relations = new ArrayList();

		private StiColumnsSelection columnsSelection;

		private StiColumnsOrder columnsOrder;

		private StiColumnsGroup columnsGroup;

		private Stimulsoft.Controls.StiWizard Wizard;

		private Stimulsoft.Controls.StiWizardPage wpDataSource;

		private Stimulsoft.Controls.StiWizardPage wpSelectColumns;

		private Stimulsoft.Controls.StiWizardPage wpColumsOrder;

		private Stimulsoft.Controls.StiWizardPage wpSort;

		private Stimulsoft.Controls.StiWizardPage wpTotals;

		private Stimulsoft.Controls.StiWizardPage wpFilters;

		private Stimulsoft.Controls.StiWizardPage wpLayout;

		internal StiReportLayout reportLayout;

		private Stimulsoft.Controls.StiWizardPage wpRelation;

		private Stimulsoft.Controls.StiWizardPage wpGroups;

		/// <summary>
		/// Set once in the constructor; it decides checkboxes on the source tree and whether the
		/// relation page stays in the wizard.
		/// </summary>
		private bool isMasterDetailWizard;


		/// <summary>
		/// Page positions in the wizard, matching the order pages are added in InitializeComponent
		/// (data source is 0). Wizard_SelectedIndexChanged compares the selected index with these,
		/// so they must follow any page added or removed.
		/// </summary>
		private int TabIndexColumns = 1;

		private int TabIndexOrder	= 2;

		private int TabIndexSort		= 3;

        private int TabIndexFilters	= 4;

        private int TabIndexGroup		= 5;

        private int TabIndexRelation	= 6;

		/// <summary>
		/// Is 7 with the relation page present and becomes 6 when the constructor removes that
		/// page.
		/// </summary>
		private int TabIndexTotals	= 7;

		#endregion

		/// <summary>
		/// Builds the form and fills the source tree. It hooks tree events to refresh the
		/// Next/Finish state, turns on master-detail behaviour if requested, and loads the stored
		/// layout choices.
		/// </summary>
		public StiStandardReportWizardForm(StiReport report, bool isMasterDetail)
		{
			InitializeComponent();

			// A null report still gets a collection, so BuildDataSources always has something to
			// show.
			this.availableDataSources = report != null ? report.DataSources : new StiDataSourcesCollection(null);

			this.Report = report;

            this.isMasterDetailWizard = isMasterDetail;

			// Localization is skipped in the Visual Studio designer, where the lookup would run at
			// design time.
			if (!DesignMode)
			{
				Localize();
			}

			BuildDataSources();

			// Selecting or checking a source, or checking a column, can change what Wizard_CanNext
			// returns, so each such event asks the wizard to re-evaluate.
			this.pnAvailableDataSources.tvDataSources.AfterSelect += new TreeViewEventHandler(this.OnUpdateWizardState);
			this.pnAvailableDataSources.tvDataSources.AfterCheck += new TreeViewEventHandler(this.OnUpdateWizardState);

			this.columnsSelection.tvColumns.AfterCheck += new TreeViewEventHandler(this.OnUpdateWizardState);

			// Checkboxes let several sources be chosen at once, which is what switches the later
			// pages into their tabbed master-detail form.
			this.pnAvailableDataSources.tvDataSources.CheckBoxes = this.IsMasterDetailWizard;
			this.pnAvailableDataSources.tvDataSources.AllowDrop = this.IsMasterDetailWizard;
			this.columnsGroup.IsMasterDetailWizard = this.IsMasterDetailWizard;

            // Without master-detail there is no relation page, so the totals page moves up one
            // position and its index must follow, e.g. 7 becomes 6.
            if (!this.IsMasterDetailWizard)
            {
                this.Wizard.Controls.Remove(this.wpRelation);

                this.TabIndexTotals--;
            }

            #region Load Settings

            StiSettings.Load();

            // When nothing is stored, the unit defaults to centimetres on metric systems and to
            // inches otherwise, and the language defaults to C#.
            this.reportLayout.rbCentimetres.Checked = StiSettings.GetBool("Wizard", "Centimetres", System.Globalization.RegionInfo.CurrentRegion.IsMetric);
            this.reportLayout.rbMillimeters.Checked = StiSettings.GetBool("Wizard", "Millimeters", false);
            this.reportLayout.rbInch.Checked = StiSettings.GetBool("Wizard", "Inch", !System.Globalization.RegionInfo.CurrentRegion.IsMetric);
            this.reportLayout.rbHundredthsOfInch.Checked = StiSettings.GetBool("Wizard", "HundredthsOfInch", false);
            this.reportLayout.rbCSharp.Checked = StiSettings.GetBool("Wizard", "CSharp", true);
            this.reportLayout.rbVB.Checked = StiSettings.GetBool("Wizard", "VB", false);

            #endregion

            if (!DesignMode) this.Icon = StiAppIcons.GetDesignerIcon();
    	}

		#region Localization
		/// <summary>
		/// Sets the window title, button captions, and each page's title and description from the
		/// "Wizards" localization section. The data source page uses plural wording in
		/// master-detail mode.
		/// </summary>
		private void Localize()
		{
            this.Text = StiLocalization.Get("Wizards", "title");

            this.Wizard.BackText = StiLocalization.Get("Wizards", "ButtonBack");
            this.Wizard.CancelText = StiLocalization.Get("Wizards", "ButtonCancel");
            this.Wizard.FinishText = StiLocalization.Get("Wizards", "ButtonFinish");
            this.Wizard.NextText = StiLocalization.Get("Wizards", "ButtonNext");

            this.wpColumsOrder.Text = StiLocalization.Get("Wizards", "ColumnsOrder");
            this.wpDataSource.Text = this.IsMasterDetailWizard ?
                StiLocalization.Get("Wizards", "DataSources"):
                StiLocalization.Get("Wizards", "DataSource");
            this.wpGroups.Text = StiLocalization.Get("Wizards", "Groups");
            this.wpSelectColumns.Text = StiLocalization.Get("Wizards", "SelectColumns");
            this.wpSort.Text = StiLocalization.Get("Wizards", "Sort");
            this.wpFilters.Text = StiLocalization.Get("Wizards", "Filters");
            this.wpRelation.Text = StiLocalization.Get("Wizards", "DataRelation");
            this.wpTotals.Text = StiLocalization.Get("Wizards", "Totals");
            this.wpLayout.Text = StiLocalization.Get("Wizards", "Layout");

            this.wpColumsOrder.Description = StiLocalization.Get("Wizards", "infoColumnsOrder");
            this.wpDataSource.Description = StiLocalization.Get("Wizards", "infoDataSource");

            this.wpDataSource.Description = this.IsMasterDetailWizard ?
                StiLocalization.Get("Wizards", "infoDataSources") :
                StiLocalization.Get("Wizards", "infoDataSource");

            this.wpGroups.Description = StiLocalization.Get("Wizards", "infoGroups");
            this.wpSelectColumns.Description = StiLocalization.Get("Wizards", "infoSelectColumns");
            this.wpSort.Description = StiLocalization.Get("Wizards", "infoSort");
            this.wpRelation.Description = StiLocalization.Get("Wizards", "infoRelation");
            this.wpTotals.Description = StiLocalization.Get("Wizards", "infoTotals");
            this.wpFilters.Description = StiLocalization.Get("Wizards", "infoFilters");
            this.wpLayout.Description = StiLocalization.Get("Wizards", "infoLayout");
			
        }
		
		#endregion

		/// <summary>
		/// Shared handler for the tree events wired in the constructor; it makes the wizard query
		/// CanNext and CanFinish again.
		/// </summary>
		private void OnUpdateWizardState(object sender, TreeViewEventArgs e)
		{
			this.Wizard.UpdateWizardState();
		}
		
		#region Methods

		/// <summary>
		/// Fills the source panel from availableDataSources; the report is passed along with the
		/// collection.
		/// </summary>
		private void BuildAvailableDataSources()
		{
			this.pnAvailableDataSources.Build(availableDataSources, this.Report);
		}
		
		private void BuildDataSources()
		{
			BuildAvailableDataSources();
		}

		#endregion

        #region Windows Forms Designer generated code
		/// <summary>
		/// Frees the components container, which owns ilButtons, then lets the base form dispose
		/// its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Creates the child controls and wizard pages. The order of pages in
        /// Wizard.Controls.AddRange fixes the page indices that the TabIndex fields assume.
        /// KeyPreview is set so the form sees Escape before the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiStandardReportWizardForm));
            this.pnAvailableDataSources = new Stimulsoft.Report.Design.Wizards.StiDataSourcePanel();
            this.columnsSelection = new Stimulsoft.Report.Design.Wizards.StiColumnsSelection();
            this.columnsOrder = new Stimulsoft.Report.Design.Wizards.StiColumnsOrder();
            this.columnsGroup = new Stimulsoft.Report.Design.Wizards.StiColumnsGroup();
            this.ilButtons = new System.Windows.Forms.ImageList(this.components);
            this.Wizard = new Stimulsoft.Controls.StiWizard();
            this.wpDataSource = new Stimulsoft.Controls.StiWizardPage();
            this.wpSelectColumns = new Stimulsoft.Controls.StiWizardPage();
            this.wpColumsOrder = new Stimulsoft.Controls.StiWizardPage();
            this.wpSort = new Stimulsoft.Controls.StiWizardPage();
            this.wpFilters = new Stimulsoft.Controls.StiWizardPage();
            this.wpGroups = new Stimulsoft.Controls.StiWizardPage();
            this.wpRelation = new Stimulsoft.Controls.StiWizardPage();
            this.wpTotals = new Stimulsoft.Controls.StiWizardPage();
            this.wpLayout = new Stimulsoft.Controls.StiWizardPage();
            this.reportLayout = new Stimulsoft.Report.Design.Wizards.StiReportLayout();
            this.Wizard.SuspendLayout();
            this.wpDataSource.SuspendLayout();
            this.wpSelectColumns.SuspendLayout();
            this.wpColumsOrder.SuspendLayout();
            this.wpGroups.SuspendLayout();
            this.wpLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnAvailableDataSources
            // 
            this.pnAvailableDataSources.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnAvailableDataSources.Location = new System.Drawing.Point(2, 2);
            this.pnAvailableDataSources.Name = "pnAvailableDataSources";
            this.pnAvailableDataSources.Size = new System.Drawing.Size(540, 310);
            this.pnAvailableDataSources.TabIndex = 0;
            // 
            // columnsSelection
            // 
            this.columnsSelection.CheckedDataSources = null;
            this.columnsSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsSelection.Location = new System.Drawing.Point(2, 2);
            this.columnsSelection.Name = "columnsSelection";
            this.columnsSelection.SelectedDataSource = null;
            this.columnsSelection.Size = new System.Drawing.Size(540, 310);
            this.columnsSelection.TabIndex = 0;
            // 
            // columnsOrder
            // 
            this.columnsOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsOrder.Location = new System.Drawing.Point(2, 2);
            this.columnsOrder.Name = "columnsOrder";
            this.columnsOrder.SelectedColumns = null;
            this.columnsOrder.Size = new System.Drawing.Size(540, 310);
            this.columnsOrder.TabIndex = 0;
            // 
            // columnsGroup
            // 
            this.columnsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsGroup.Location = new System.Drawing.Point(2, 2);
            this.columnsGroup.Name = "columnsGroup";
            this.columnsGroup.SelectedColumns = null;
            this.columnsGroup.Size = new System.Drawing.Size(540, 310);
            this.columnsGroup.TabIndex = 0;
            // 
            // ilButtons
            // 
            this.ilButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButtons.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButtons.ImageStream")));
            this.ilButtons.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // Wizard
            // 
            this.Wizard.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.wpDataSource,
            this.wpSelectColumns,
            this.wpColumsOrder,
            this.wpSort,
            this.wpFilters,
            this.wpGroups,
            this.wpRelation,
            this.wpTotals,
            this.wpLayout});
            this.Wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Wizard.HeaderColor = System.Drawing.Color.White;
            this.Wizard.HeaderDescriptionFont = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Wizard.HeaderTitleFont = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Wizard.HelpButtonVisible = false;
            this.Wizard.MarkLastPage = false;
            this.Wizard.Name = "Wizard";
            this.Wizard.ProgressTreeOneLevel = true;
            this.Wizard.ShowProgressLine = false;
            this.Wizard.Size = new System.Drawing.Size(744, 430);
            this.Wizard.TabIndex = 2;
            this.Wizard.Text = "Introduction";
            this.Wizard.TreeProgressFont = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Wizard.CanNext += new Stimulsoft.Controls.StiCanNextHandler(this.Wizard_CanNext);
            this.Wizard.FinishClick += new System.EventHandler(this.Wizard_FinishClick);
            this.Wizard.CanFinish += new Stimulsoft.Controls.StiCanFinishHandler(this.Wizard_CanFinish);
            this.Wizard.SelectedIndexChanged += new System.EventHandler(this.Wizard_SelectedIndexChanged);
            // 
            // wpDataSource
            // 
            this.wpDataSource.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pnAvailableDataSources});
            this.wpDataSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpDataSource.Location = new System.Drawing.Point(200, 66);
            this.wpDataSource.Name = "wpDataSource";
            this.wpDataSource.Size = new System.Drawing.Size(544, 314);
            this.wpDataSource.TabIndex = 1006;
            this.wpDataSource.Text = "Data Source";
            this.wpDataSource.Visible = false;
            // 
            // wpSelectColumns
            // 
            this.wpSelectColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.columnsSelection});
            this.wpSelectColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpSelectColumns.Location = new System.Drawing.Point(200, 66);
            this.wpSelectColumns.Name = "wpSelectColumns";
            this.wpSelectColumns.Size = new System.Drawing.Size(544, 314);
            this.wpSelectColumns.TabIndex = 1007;
            this.wpSelectColumns.Text = "Select Columns";
            this.wpSelectColumns.Visible = false;
            // 
            // wpColumsOrder
            // 
            this.wpColumsOrder.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.columnsOrder});
            this.wpColumsOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpColumsOrder.Location = new System.Drawing.Point(200, 66);
            this.wpColumsOrder.Name = "wpColumsOrder";
            this.wpColumsOrder.Size = new System.Drawing.Size(544, 314);
            this.wpColumsOrder.TabIndex = 1008;
            this.wpColumsOrder.Text = "Colums Order";
            this.wpColumsOrder.Visible = false;
            // 
            // wpSort
            // 
            this.wpSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpSort.Location = new System.Drawing.Point(200, 66);
            this.wpSort.Name = "wpSort";
            this.wpSort.Size = new System.Drawing.Size(544, 314);
            this.wpSort.TabIndex = 1010;
            this.wpSort.Text = "Sort";
            this.wpSort.Visible = false;
            // 
            // wpFilters
            // 
            this.wpFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpFilters.Location = new System.Drawing.Point(200, 66);
            this.wpFilters.Name = "wpFilters";
            this.wpFilters.Size = new System.Drawing.Size(544, 314);
            this.wpFilters.TabIndex = 1012;
            this.wpFilters.Text = "Filters";
            this.wpFilters.Visible = false;
            // 
            // wpGroups
            // 
            this.wpGroups.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.columnsGroup});
            this.wpGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpGroups.Location = new System.Drawing.Point(200, 66);
            this.wpGroups.Name = "wpGroups";
            this.wpGroups.Size = new System.Drawing.Size(544, 314);
            this.wpGroups.TabIndex = 1009;
            this.wpGroups.Text = "Groups";
            this.wpGroups.Visible = false;
            // 
            // wpRelation
            // 
            this.wpRelation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpRelation.Location = new System.Drawing.Point(200, 66);
            this.wpRelation.Name = "wpRelation";
            this.wpRelation.Size = new System.Drawing.Size(544, 314);
            this.wpRelation.TabIndex = 1014;
            this.wpRelation.Text = "Relation";
            this.wpRelation.Visible = false;
            // 
            // wpTotals
            // 
            this.wpTotals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpTotals.Location = new System.Drawing.Point(200, 66);
            this.wpTotals.Name = "wpTotals";
            this.wpTotals.Size = new System.Drawing.Size(544, 314);
            this.wpTotals.TabIndex = 1011;
            this.wpTotals.Text = "Totals";
            this.wpTotals.Visible = false;
            // 
            // wpLayout
            // 
            this.wpLayout.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.reportLayout});
            this.wpLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpLayout.Location = new System.Drawing.Point(200, 66);
            this.wpLayout.Name = "wpLayout";
            this.wpLayout.Size = new System.Drawing.Size(544, 314);
            this.wpLayout.TabIndex = 1013;
            this.wpLayout.Text = "Layout";
            this.wpLayout.Visible = false;
            // 
            // reportLayout
            // 
            this.reportLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportLayout.Location = new System.Drawing.Point(2, 2);
            this.reportLayout.Name = "reportLayout";
            this.reportLayout.Size = new System.Drawing.Size(540, 310);
            this.reportLayout.TabIndex = 0;
            // 
            // StiStandardReportWizardForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(744, 430);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.Wizard});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiStandardReportWizardForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiStandardReportWizardForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiStandardReportWizardForm_KeyDown);
            this.Load += new System.EventHandler(this.StiStandardReportWizardForm_Load);
            this.Closed += new System.EventHandler(this.StiStandardReportWizardForm_Closed);
            this.Wizard.ResumeLayout(false);
            this.wpDataSource.ResumeLayout(false);
            this.wpSelectColumns.ResumeLayout(false);
            this.wpColumsOrder.ResumeLayout(false);
            this.wpGroups.ResumeLayout(false);
            this.wpLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Saves the six layout radio-button states under the "Wizard" section, so the next wizard
        /// opens with the same unit and language. The store is reloaded first, then these keys are
        /// set, then everything is saved.
        /// </summary>
        private void StiStandardReportWizardForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();

            StiSettings.Set("Wizard", "Centimetres", this.reportLayout.rbCentimetres.Checked);
            StiSettings.Set("Wizard", "Millimeters", this.reportLayout.rbMillimeters.Checked);
            StiSettings.Set("Wizard", "Inch", this.reportLayout.rbInch.Checked);
            StiSettings.Set("Wizard", "HundredthsOfInch", this.reportLayout.rbHundredthsOfInch.Checked);
            StiSettings.Set("Wizard", "CSharp", this.reportLayout.rbCSharp.Checked);
            StiSettings.Set("Wizard", "VB", this.reportLayout.rbVB.Checked);

            StiSettings.Save();
        }

        /// <summary>
        /// Runs on every page change. Each region fires when the selected page is at or past the
        /// page it feeds, so jumping ahead still refreshes every page in between. Tabbed
        /// master-detail editors are reused by data source name so edits survive going back and
        /// forth. Tabs for sources that were unchecked are dropped.
        /// </summary>
        private void Wizard_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region Set DataSource Current in Columns Selection

            // Hands the column page either the whole checked set (master-detail) or the single
            // selected source.
            if (this.Wizard.SelectedIndex >= this.TabIndexColumns)
            {
                if (this.pnAvailableDataSources.CheckedDataSources != null)
                {
                    this.columnsSelection.CheckedDataSources = this.pnAvailableDataSources.CheckedDataSources;
                }
                else
                {
                    // Setting the source rebuilds the column tree, which clears the checked columns: it is set
                    // only when another source was chosen, so moving on from the columns page keeps them.
                    if (this.columnsSelection.SelectedDataSource != this.pnAvailableDataSources.SelectedDataSource)
                        this.columnsSelection.SelectedDataSource = this.pnAvailableDataSources.SelectedDataSource;
                }
            }

            #endregion

            #region Set Columns

            // The order page always gets the columns as currently checked, so a change on the
            // columns page shows up when the user returns.
            if (this.Wizard.SelectedIndex >= this.TabIndexOrder)
            {
                this.columnsOrder.SelectedColumns = this.columnsSelection.Columns;
            }

            #endregion

            #region Sorting

            // In the single-source case one sort editor fills the page; in the multi-source case a
            // tabulator holds one sort editor per checked source.
            if (this.Wizard.SelectedIndex >= this.TabIndexSort)
            {
                if (this.pnAvailableDataSources.CheckedDataSources == null)
                {
                    #region Standard Report
                    StiColumnsSort sort = null;
                    // Reuses the existing editor if the page already holds the right kind of
                    // control. Otherwise it clears whatever is there, such as a tabulator left
                    // from master-detail use, and adds a fresh one.
                    if (this.wpSort.Controls.Count > 0 && this.wpSort.Controls[0] is StiColumnsSort)
                    {
                        sort = this.wpSort.Controls[0] as StiColumnsSort;
                    }
                    else
                    {
                        this.wpSort.Controls.Clear();
                        sort = new StiColumnsSort();
                        sort.Dock = DockStyle.Fill;
                        this.wpSort.Controls.Add(sort);
                    }

                    sort.DataSource = this.pnAvailableDataSources.SelectedDataSource;
                    // sorts is rebuilt on each visit so it holds exactly one editor per source, in
                    // the order the Finish handler will walk them.
                    this.sorts.Clear();
                    this.sorts.Add(sort);
                    #endregion
                }
                else
                {
                    #region Master-Detail Report
                    Stimulsoft.Controls.StiTabulator tabCont = null;
                    if (this.wpSort.Controls.Count > 0 && this.wpSort.Controls[0] is Stimulsoft.Controls.StiTabulator)
                    {
                        tabCont = this.wpSort.Controls[0] as Stimulsoft.Controls.StiTabulator;
                    }
                    else
                    {
                        this.wpSort.Controls.Clear();
                        tabCont = new Stimulsoft.Controls.StiTabulator();
                        tabCont.Dock = DockStyle.Fill;
                        this.wpSort.Controls.Add(tabCont);
                    }

                    this.sorts.Clear();

                    // Old tab pages are indexed by their text, which is the data source name.
                    // After the tabulator is emptied, only pages for sources still checked are put
                    // back, in checked order.
                    Hashtable controls = new Hashtable();
                    foreach (Control control in tabCont.Controls)
                    {
                        controls[control.Text] = control;
                    }
                    tabCont.Controls.Clear();

                    foreach (StiDataSource dataSource in this.pnAvailableDataSources.CheckedDataSources)
                    {
                        Stimulsoft.Controls.StiTabulatorPage page = controls[dataSource.Name] as Stimulsoft.Controls.StiTabulatorPage;
                        if (page == null)
                        {
                            page = new Stimulsoft.Controls.StiTabulatorPage();
                            page.Text = dataSource.Name;
                            StiColumnsSort sort = new StiColumnsSort();
                            sort.Dock = DockStyle.Fill;
                            sort.DataSource = dataSource;
                            page.Controls.Add(sort);
                            this.sorts.Add(sort);
                        }
                        else
                        {
                            // A reused page keeps its editor as its first control, and that
                            // editor's settings are kept.
                            this.sorts.Add(page.Controls[0]);
                        }
                        tabCont.Controls.Add(page);
                    }
                    controls.Clear();
                    #endregion
                }                
            }
            #endregion

            #region Filters

            // Same build-or-reuse pattern as sorting, for filter editors.
            if (this.Wizard.SelectedIndex >= this.TabIndexFilters)
            {
                if (this.pnAvailableDataSources.CheckedDataSources == null)
                {
                    #region Standard Report
                    StiColumnsFilters filter = null;
                    if (this.wpFilters.Controls.Count > 0 && this.wpFilters.Controls[0] is StiColumnsFilters)
                    {
                        filter = this.wpFilters.Controls[0] as StiColumnsFilters;
                    }
                    else
                    {
                        this.wpFilters.Controls.Clear();
                        filter = new StiColumnsFilters();
                        filter.Dock = DockStyle.Fill;
                        this.wpFilters.Controls.Add(filter);
                    }

                    filter.DataSource = this.pnAvailableDataSources.SelectedDataSource;
                    this.filters.Clear();
                    this.filters.Add(filter);
                    #endregion
                }
                else
                {
                    #region Master-Detail Report
                    Stimulsoft.Controls.StiTabulator tabCont = null;
                    if (this.wpFilters.Controls.Count > 0 && this.wpFilters.Controls[0] is Stimulsoft.Controls.StiTabulator)
                    {
                        tabCont = this.wpFilters.Controls[0] as Stimulsoft.Controls.StiTabulator;
                    }
                    else
                    {
                        this.wpFilters.Controls.Clear();
                        tabCont = new Stimulsoft.Controls.StiTabulator();
                        tabCont.Dock = DockStyle.Fill;
                        this.wpFilters.Controls.Add(tabCont);
                    }
                    this.filters.Clear();
                    Hashtable controls = new Hashtable();
                    foreach (Control control in tabCont.Controls)
                    {
                        controls[control.Text] = control;
                    }
                    tabCont.Controls.Clear();

                    foreach (StiDataSource dataSource in this.pnAvailableDataSources.CheckedDataSources)
                    {
                        Stimulsoft.Controls.StiTabulatorPage page = controls[dataSource.Name] as Stimulsoft.Controls.StiTabulatorPage;
                        if (page == null)
                        {
                            page = new Stimulsoft.Controls.StiTabulatorPage();
                            page.Text = dataSource.Name;
                            StiColumnsFilters filter = new StiColumnsFilters();
                            filter.Dock = DockStyle.Fill;
                            filter.DataSource = dataSource;
                            // Only a newly created editor is filled from the shared Filters
                            // collection; reused editors keep the user's entries.
                            filter.BuildFilters(this.Filters);
                            page.Controls.Add(filter);
                            this.filters.Add(filter);
                        }
                        else
                        {
                            this.filters.Add(page.Controls[0]);
                        }
                        tabCont.Controls.Add(page);
                    }
                    controls.Clear();
                    #endregion
                }
            }
            #endregion

            #region Groups

            // Grouping works on the order page's output, so the group tree follows the chosen
            // column order.
            if (this.Wizard.SelectedIndex >= this.TabIndexGroup)
            {
                this.columnsGroup.SelectedColumns = this.columnsOrder.OrderedColumns;
            }
            #endregion

            #region Relations

            // Relations exist only when more than one source is checked, because each relation
            // links a source to the one before it.
            if (this.Wizard.SelectedIndex >= this.TabIndexRelation && 
                this.pnAvailableDataSources.CheckedDataSources != null && 
                this.pnAvailableDataSources.CheckedDataSources.Count > 1)
            {
                Stimulsoft.Controls.StiTabulator tabCont = null;
                if (this.wpRelation.Controls.Count > 0 && this.wpRelation.Controls[0] is Stimulsoft.Controls.StiTabulator)
                {
                    tabCont = this.wpRelation.Controls[0] as Stimulsoft.Controls.StiTabulator;
                }
                else
                {
                    this.wpRelation.Controls.Clear();
                    tabCont = new Stimulsoft.Controls.StiTabulator();
                    tabCont.Dock = DockStyle.Fill;
                    this.wpRelation.Controls.Add(tabCont);
                }
                this.relations.Clear();

                Hashtable controls = new Hashtable();
                foreach (Control control in tabCont.Controls)
                {
                    controls[control.Text] = control;
                }
                tabCont.Controls.Clear();

                // Chains the sources in checked order: the first gets no page, and each later one
                // is detail of the previous. For example, with A, B and C checked, B's page has
                // master A and C's page has master B.
                StiDataSource lastDataSource = null;
                int baseIndex = 0;
                foreach (StiDataSource dataSource in this.pnAvailableDataSources.CheckedDataSources)
                {
                    if (baseIndex != 0)
                    {
                        Stimulsoft.Controls.StiTabulatorPage page = controls[dataSource.Name] as Stimulsoft.Controls.StiTabulatorPage;
                        if (page == null)
                        {
                            page = new Stimulsoft.Controls.StiTabulatorPage();
                            page.Text = dataSource.Name;
                            StiColumnsRelation relation = new StiColumnsRelation();
                            relation.Dock = DockStyle.Fill;
                            relation.MasterDataSource = lastDataSource;
                            relation.DataSource = dataSource;
                            page.Controls.Add(relation);
                            this.relations.Add(relation);
                        }
                        else
                        {
                            this.relations.Add(page.Controls[0]);
                        }
                        tabCont.Controls.Add(page);
                    }
                    lastDataSource = dataSource;
                    baseIndex++;
                }
                controls.Clear();
            }

            #endregion

            #region Totals

            // Totals editors get the ordered columns, so each total lines up with a column
            // position. That position is what the Finish handler uses to match totals to columns.
            if (this.Wizard.SelectedIndex >= this.TabIndexTotals)
            {
                if (this.pnAvailableDataSources.CheckedDataSources == null)
                {
                    StiColumnsTotals totals = null;
                    if (this.wpTotals.Controls.Count > 0 && this.wpTotals.Controls[0] is StiColumnsTotals)
                    {
                        totals = this.wpTotals.Controls[0] as StiColumnsTotals;
                    }
                    else
                    {
                        this.wpTotals.Controls.Clear();
                        totals = new StiColumnsTotals();
                        totals.Dock = DockStyle.Fill;
                        this.wpTotals.Controls.Add(totals);
                    }

                    totals.DataSource = this.pnAvailableDataSources.SelectedDataSource;
                    totals.SelectedColumns = this.columnsOrder.OrderedColumns;
                    this.totals.Clear();
                    this.totals.Add(totals);
                }
                else
                {
                    Stimulsoft.Controls.StiTabulator tabCont = null;
                    if (this.wpTotals.Controls.Count > 0 && this.wpTotals.Controls[0] is Stimulsoft.Controls.StiTabulator)
                    {
                        tabCont = this.wpTotals.Controls[0] as Stimulsoft.Controls.StiTabulator;
                    }
                    else
                    {
                        this.wpTotals.Controls.Clear();
                        tabCont = new Stimulsoft.Controls.StiTabulator();
                        tabCont.Dock = DockStyle.Fill;
                        this.wpTotals.Controls.Add(tabCont);
                    }
                    this.totals.Clear();

                    Hashtable controls = new Hashtable();
                    foreach (Control control in tabCont.Controls)
                    {
                        controls[control.Text] = control;
                    }
                    tabCont.Controls.Clear();

                    foreach (StiDataSource dataSource in this.pnAvailableDataSources.CheckedDataSources)
                    {
                        Stimulsoft.Controls.StiTabulatorPage page = controls[dataSource.Name] as Stimulsoft.Controls.StiTabulatorPage;
                        if (page == null)
                        {
                            page = new Stimulsoft.Controls.StiTabulatorPage();
                            page.Text = dataSource.Name;
                            StiColumnsTotals totals = new StiColumnsTotals();
                            totals.Dock = DockStyle.Fill;
                            totals.DataSource = dataSource;
                            totals.SelectedColumns = this.columnsOrder.OrderedColumns;
                            page.Controls.Add(totals);
                            this.totals.Add(totals);
                        }
                        else
                        {
                            this.totals.Add(page.Controls[0]);
                        }
                        tabCont.Controls.Add(page);
                    }
                    controls.Clear();
                }
            }

            #endregion
        }

        /// <summary>
        /// Gates only the first two pages. Leaving the source page needs a selected or checked
        /// source, and leaving the columns page needs at least one column. Other pages leave
        /// e.CanNext as the wizard supplied it.
        /// </summary>
        private void Wizard_CanNext(object sender, Stimulsoft.Controls.StiCanNextEventArgs e)
        {
            if (this.Wizard.SelectedIndex == 0)
            {
                e.CanNext = this.pnAvailableDataSources.SelectedDataSource != null || this.pnAvailableDataSources.CheckedDataSources != null;
            }
            else if (this.Wizard.SelectedIndex == 1)
            {
                e.CanNext = this.columnsSelection.ColumnIsSelect();
            }
        }

        /// <summary>
        /// Sets the Next/Finish state once the form is shown, before any tree event has fired.
        /// </summary>
        private void StiStandardReportWizardForm_Load(object sender, EventArgs e)
        {
            this.Wizard.UpdateWizardState();
        }

        internal bool IsMasterDetailWizard 
        {
            get
            {
                return this.isMasterDetailWizard;
            }
        }
        

        /// <summary>
        /// Builds CreatedReport from the wizard's choices. It applies language and unit, copies the
        /// dictionary and data, then for each source adds header, group header, data, group footer
        /// and footer bands with one text per column. The global wizard start and finish events
        /// wrap the construction.
        /// </summary>
        private void Wizard_FinishClick(object sender, EventArgs e)
		{
			this.CreatedReport = StiReport.GetReport();

            this.CreatedReport.ScriptLanguage = this.reportLayout.rbCSharp.Checked ? StiReportLanguageType.CSharp : StiReportLanguageType.VB;

            if (reportLayout.rbCentimetres.Checked) this.CreatedReport.ReportUnit = StiReportUnitType.Centimeters;
            if (reportLayout.rbMillimeters.Checked) this.CreatedReport.ReportUnit = StiReportUnitType.Millimeters;
            if (reportLayout.rbInch.Checked) this.CreatedReport.ReportUnit = StiReportUnitType.Inches;
            if (reportLayout.rbHundredthsOfInch.Checked) this.CreatedReport.ReportUnit = StiReportUnitType.HundredthsOfInch;
			
			// The new report gets a cloned dictionary re-pointed at itself, plus the source
			// report's registered data, so the column paths chosen in the wizard resolve against
			// it.
			this.CreatedReport.Dictionary = this.Report.Dictionary.Clone() as StiDictionary;
			this.CreatedReport.Dictionary.Report = this.CreatedReport;
            this.CreatedReport.RegData(this.Report.DataStore);
			
			StiOptions.Engine.GlobalEvents.InvokeWizardStart(this.CreatedReport, EventArgs.Empty);

			StiPage page = this.CreatedReport.GetCurrentPage();
			
			page.Orientation = this.reportLayout.rbPortrait.Checked ? StiPageOrientation.Portrait : StiPageOrientation.Landscape;

			// In single-source mode the selected source becomes a one-item list, so the layout
			// loop below handles both modes the same way.
			StiDataSourcesCollection checkedDataSource = this.pnAvailableDataSources.CheckedDataSources;
			if (checkedDataSource == null) checkedDataSource = new StiDataSourcesCollection(null);
			
			if (checkedDataSource.Count == 0 && this.pnAvailableDataSources.SelectedDataSource != null)
			{
				checkedDataSource.Add(this.pnAvailableDataSources.SelectedDataSource);
			}

			bool functionFirst = true;
			string headerText = string.Empty;
			// The title lists source aliases separated by commas, e.g. "Orders, Customers".
			foreach (StiDataSource dataSource in checkedDataSource)
			{
				if (!functionFirst) headerText += ", ";
				headerText += dataSource.Alias;
				functionFirst = false;
			}

			#region Create report title band
			StiReportTitleBand reportTitle = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.ReportTitleBand) as StiReportTitleBand;
			reportTitle.Name = "ReportTitle";
			// Band heights are given in hundredths of an inch and converted to the page unit. Here
			// 50 becomes the title height, also used by its text.
			reportTitle.Height = this.AlignToMaxGrid(page, 50, true);
			page.Components.Add(reportTitle);

			StiText reportTitleText = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
			reportTitleText.HorAlignment = StiTextHorAlignment.Center;
			reportTitleText.VertAlignment = StiVertAlignment.Center;
			reportTitleText.Font = new Font("Arial", 20, FontStyle.Bold);
			reportTitleText.Name = "ReportTitleText";
			reportTitleText.Text = headerText;
			reportTitleText.Top = 0;
			reportTitleText.Left = 0;
			reportTitleText.Width = page.Width;
			reportTitleText.Height = reportTitle.Height;
			reportTitle.Components.Add(reportTitleText);
			#endregion			

			StiDataBand lastData = null;
			Hashtable aggrFunctions = new Hashtable();

			#region Collect aggregate functions

			// Maps aggregate service names to services, so the totals code can check whether a
			// chosen function takes the column as an argument.
			foreach (StiAggregateFunctionService temp in StiConfig.Services.GetServices(typeof(StiAggregateFunctionService)))
			{
				aggrFunctions[temp.ServiceName] = temp;
			}
			#endregion

			// sortIndex is the position of the current source in checkedDataSource. It indexes
			// sorts, filters and totals directly, and relations at sortIndex-1.
			int sortIndex = 0;
			foreach (StiDataSource dataSource in checkedDataSource)
			{
				string cleanName = StiNameValidator.CorrectName(dataSource.Name);
				// With a single source, names carry no suffix ("Header", "Data"). With several,
				// the corrected source name is appended, e.g. "HeaderOrders", to keep component
				// names unique.
				if (checkedDataSource.Count == 1) cleanName = string.Empty;

				StiHeaderBand headerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.HeaderBand) as StiHeaderBand;
				headerBand.Name = "Header" + cleanName;
				headerBand.Height = this.AlignToMaxGrid(page, 30, true);
				page.Components.Add(headerBand);

				TreeNodeCollection treeNodes = this.columnsGroup.tvColumnsGroup.Nodes;
				// With several sources the group tree has one node per source name, and its
				// children are that source's columns. If no node matches, the top-level nodes are
				// used.
				if (checkedDataSource.Count > 1)
				{
					foreach (TreeNode node in this.columnsGroup.tvColumnsGroup.Nodes)
					{
						if (dataSource.Name == node.Text)
						{
							treeNodes = node.Nodes;
							break;
						}
					}
				}

				// Each checked group column adds a group header, nested in tree order, with the
				// column expression as its condition, e.g. "{Orders.Country}".
				int groupIndex = 0;
				foreach (TreeNode node in treeNodes)
				{
					if (node.Checked)
					{
						#region Create group header
						StiGroupHeaderBand groupHeadeBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.GroupHeaderBand) as StiGroupHeaderBand;
						groupHeadeBand.Name = string.Format("GroupHeader{0}{1}", cleanName, groupIndex);
						groupHeadeBand.Height = this.AlignToMaxGrid(page, 30, true);
						groupHeadeBand.Condition.Value = "{" + node.Tag + "}";
						page.Components.Add(groupHeadeBand);

						StiText groupText = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
						groupText.Text = "{" + node.Tag + "}";
						groupText.VertAlignment = StiVertAlignment.Center;
						groupText.Font = new Font("Arial", 16, FontStyle.Bold);
						groupText.Name = string.Format("GroupHeaderText{0}{1}", cleanName, groupIndex);
						groupText.Top = 0;
						groupText.Left = 0;
						groupText.Width = page.Width;
						groupText.Height = groupHeadeBand.Height;
						groupHeadeBand.Components.Add(groupText);
						#endregion

						groupIndex++;
					}
				}

				#region Create data band
				StiDataBand dataBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.DataBand) as StiDataBand;

				// Sort, filter and totals editors are read at sortIndex, which assumes the page
				// lists follow the same checked-source order as checkedDataSource.
				if (this.sorts.Count > 0)
				{
					dataBand.Sort = ((StiColumnsSort)this.sorts[sortIndex]).Sort;
				}

				dataBand.Name = "Data" + cleanName;
				dataBand.DataSourceName = dataSource.Name;
				dataBand.Height = this.AlignToMaxGrid(page, 20, true);
				// Each data band is detail of the previous source's data band; the first has no
				// master.
				dataBand.MasterComponent = lastData;
				page.Components.Add(dataBand);

				// A relation name is set only when the user selected a node other than the first
				// one and that node carries a StiDataRelation. Otherwise the band keeps no
				// relation name.
				if (sortIndex > 0 && this.relations.Count > 0)
				{
					StiColumnsRelation relation = this.relations[sortIndex-1] as StiColumnsRelation;

					StiDataRelation dataRelation = null;
					if (relation.tvRelations.SelectedNode != null &&
						relation.tvRelations.SelectedNode.Index != 0 && 
						relation.tvRelations.SelectedNode.Tag is StiDataRelation)
					{
						dataRelation = relation.tvRelations.SelectedNode.Tag as StiDataRelation;
					}

					if (dataRelation != null) dataBand.DataRelationName = dataRelation.NameInSource;
				}
			
				lastData = dataBand;

				if (this.filters.Count > 0)
				{
					dataBand.FilterMode = ((StiColumnsFilters)this.filters[sortIndex]).rbAnd.Checked ? StiFilterMode.And : StiFilterMode.Or;
					((StiColumnsFilters)this.filters[sortIndex]).FillFilters(dataBand.Filters);
					dataBand.FilterOn = ((StiColumnsFilters)this.filters[sortIndex]).cbFilterOn.Checked;
				}				
				#endregion

				// Group footers follow the data band in the same order and count as the group
				// headers, with matching index suffixes.
				groupIndex = 0;
				foreach (TreeNode node in treeNodes)
				{
					if (node.Checked)
					{
						#region Create group footer
						StiGroupFooterBand groupFooterBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.GroupFooterBand) as StiGroupFooterBand;
						groupFooterBand.Name = string.Format("GroupFooter{0}{1}", cleanName, groupIndex);
						groupFooterBand.Height = this.AlignToMaxGrid(page, 10, true);
						page.Components.Add(groupFooterBand);

						groupIndex++;
						#endregion
					}
				}

				#region Create footer band
				StiFooterBand footerBand = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.Bands.FooterBand) as StiFooterBand;
				footerBand.Name = "Footer" + cleanName;
				footerBand.Height = this.AlignToMaxGrid(page, 20, true);
				page.Components.Add(footerBand);
                #endregion

				// Column list for this source, picked the same way as the group nodes: the child
				// nodes under the source's name when several sources are used.
				TreeNodeCollection nodes = this.columnsOrder.OrderedColumns.Nodes;
				if (checkedDataSource.Count > 1)
				{
					foreach (TreeNode node in this.columnsOrder.OrderedColumns.Nodes)
					{
						if (dataSource.Name == node.Text)
						{
							nodes = node.Nodes;
							break;
						}
					}
				}

				// Every column gets the grid-aligned share of the page width, and the last one
				// takes whatever remains. For example, if the share aligns to 6 on a page 19 wide
				// with three columns, lefts are 0, 6 and 12 and the last width is 7.
				double columnWidth = AlignToGrid(page, page.Width / nodes.Count, false);
				double leftPos = 0;

				int index = 1;
				int headerIndex = 1;
				int dataIndex = 1;
				int footerIndex = 1;
				foreach (TreeNode node in nodes)
				{					
					double width = columnWidth;
					if (index == nodes.Count)
					{
                        width = this.AlignToGrid(page, page.Width - leftPos, false);
						// If earlier columns already used up the page, the last column still gets
						// one grid step of width.
						if (width <= 0) width = page.GridSize;
					}

					#region Create text about columns
					StiText headerText1 = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
					headerText1.VertAlignment = StiVertAlignment.Center;
					headerText1.Font = new Font("Arial", 10, FontStyle.Bold);
					headerText1.Name = string.Format("HeaderText{0}{1}", cleanName, headerIndex);
					headerText1.Top = 0;
					headerText1.Left = leftPos;
					headerText1.Width = width;
					headerText1.Height = headerBand.Height;
					// The header shows the dictionary alias when the path resolves. Otherwise it
					// shows the text after the last dot, e.g. "Orders.OrderID" gives "OrderID", or
					// the whole text if there is no dot.
					int point = node.Text.LastIndexOf('.');
					StiDataColumn column = StiDataBuilder.GetColumnFromPath(node.Tag as string, this.CreatedReport.Dictionary);
					if (column != null) 
					{
						headerText1.Text = column.Alias;
					}
					else if (point == -1)
					{						
						headerText1.Text = node.Text;
					}
					else
					{
						headerText1.Text = node.Text.Substring(point+1);
					}
					headerIndex++;
					headerBand.Components.Add(headerText1);
					#endregion

					#region Create text about data
					StiText dataText1 = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
					dataText1.Name = string.Format("DataText{0}{1}", cleanName, dataIndex);
					dataText1.VertAlignment = StiVertAlignment.Center;
					dataText1.Top = 0;
					dataText1.Left = leftPos;
					dataText1.Width = width;
					dataText1.Height = dataBand.Height;
					// The data cell prints the column's expression, e.g. "{Orders.OrderID}".
					dataText1.Text = "{" + node.Tag + "}";
					dataIndex++;
					dataBand.Components.Add(dataText1);
					#endregion

					#region Create text about totals
					string totalsKey = string.Empty;
					if (this.totals.Count > 0)
					{
						// ct.Totals holds one entry per ordered column. The entry at index-1
						// belongs to this column, and a column past the end of that list gets no
						// total.
						StiColumnsTotals ct = this.totals[sortIndex] as StiColumnsTotals;
						if (ct != null && ct.Totals.Count >= index)
						{
							totalsKey = ct.Totals[index-1] as string;
							if (totalsKey != StiLocalization.Get("Wizards", "NoFunction"))
							{
								StiAggregateFunctionService service = aggrFunctions[totalsKey] as StiAggregateFunctionService;

								if (this.totals.Count > 0)
								{
									// Functions that take a parameter get the column path, e.g.
									// "Sum" becomes "Sum(Orders.Freight)". Others get empty
									// parentheses, e.g. "Count()".
									if (service != null && service.RecureParam)
									{
										totalsKey = totalsKey + "(" + (string)node.Tag + ")";
									}
									else
									{
										totalsKey += "()";
									}
								}		

								StiText footerText = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text) as StiText;
								footerText.VertAlignment = StiVertAlignment.Center;
								footerText.HorAlignment = StiTextHorAlignment.Right;
								footerText.Font = new Font("Arial", 10, FontStyle.Bold);
								footerText.Name = string.Format("FooterText{0}{1}", cleanName, footerIndex);
								footerText.Top = 0;
								footerText.Left = leftPos;
								footerText.Width = width;
								footerText.Height = footerBand.Height;
								footerText.Text = this.totals.Count > 0 ? "{" + totalsKey + "}" : string.Empty;
								// footerIndex counts only footer texts actually created, so their
								// names stay consecutive even when some columns have no total.
								footerIndex++;
								footerBand.Components.Add(footerText);
							}
						}
					}
                    #endregion

                    // Advances by the shared width rather than the last column's own width; the
                    // last column is the final step, so this does not shift any text.
                    leftPos += columnWidth;
				    index++;
				}
				sortIndex++;
				
			}
			
			StiOptions.Engine.GlobalEvents.InvokeWizardFinish(this.CreatedReport, EventArgs.Empty);
			this.CreatedReport.IsModified = true;
		}

        /// <summary>
        /// Escape closes the form without building a report; KeyPreview makes this work whatever
        /// control has focus.
        /// </summary>
        private void StiStandardReportWizardForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) this.Close();
        }

		/// <summary>
		/// Returns the part before the first dot, e.g. "Orders.OrderID" gives "Orders", or an empty
		/// string when there is no dot.
		/// </summary>
		private string GetDataSourceName(string text)
		{
			int point = text.IndexOf(".");
			if (point == -1) return string.Empty;

			return text.Substring(0, point);
		}

		/// <summary>
		/// Converts a value given in hundredths of an inch to the page unit when converted is true,
		/// then aligns it to the page grid. Grid use follows the report's AlignToGrid setting.
		/// </summary>
		private double AlignToMaxGrid(StiPage page, double value, bool converted)
		{
			if (converted) value = page.Unit.ConvertFromHInches(value);
			return StiAlignValue.AlignToMaxGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
		}

		/// <summary>
		/// Same as AlignToMaxGrid but uses StiAlignValue.AlignToGrid. The layout code calls it with
		/// converted false for widths already in page units.
		/// </summary>
		private double AlignToGrid(StiPage page, double value, bool converted)
		{
			if (converted) value = page.Unit.ConvertFromHInches(value);
			return StiAlignValue.AlignToGrid(value, page.GridSize, page.Report.Info.AlignToGrid);
		}

		/// <summary>
		/// Finish is enabled from the column order page onward, i.e. once a source and columns have
		/// been chosen.
		/// </summary>
		private void Wizard_CanFinish(object sender, Stimulsoft.Controls.StiCanFinishEventArgs e)
		{
            e.CanFinish = this.Wizard.SelectedIndex > 1;
		}
    }
}
