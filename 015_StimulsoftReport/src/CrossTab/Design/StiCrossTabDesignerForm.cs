/*
 * A modal Windows Forms editor for one cross-tab component. It edits a clone of the component
 * passed in and copies the clone's components back only when OK is clicked. The user drags data
 * columns into three lists (rows, columns and summaries); the order of the nodes in those lists
 * decides the order of the fields. Every edit ends in UpdateCrossTab, which renames fields, adds
 * any missing totals, summary headers and titles, deletes components that are no longer
 * referenced, rebuilds the cell grid and lays out the preview panel. Moving a field between lists
 * turns it into another field type through the Copy helpers. The tree views, the preview panel and
 * the property grid share one selection, held in the clone's IsSelected flags.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;

#endregion

namespace Stimulsoft.Report.CrossTab.Design
{
	public class StiCrossTabDesignerForm : System.Windows.Forms.Form
	{
		#region Fields
		/// <summary>
		/// The tree view that started the current drag, set in TreeView_ItemDrag. TreeView_DragDrop
		/// uses it to take the node out of its old list and to tell a move within one list from a
		/// move between lists.
		/// </summary>
		private TreeView sourceTreeView;

		private System.ComponentModel.IContainer components;
		private Stimulsoft.Controls.StiGroupLine glButtons;
		private System.Windows.Forms.ImageList ilData;
		private Stimulsoft.Controls.StiTreeViewBox tvbDataSources;
		/// <summary>
		/// The component being edited. It is only written in btOk_Click, so Cancel leaves it as it
		/// was; all editing goes to selectedCrossTab.
		/// </summary>
		private StiCrossTab crossTab; 
		/// <summary>
		/// Shows the clone's selected components. Any property edit fires
		/// PropertyGrid_PropertyValueChanged, which runs a full UpdateCrossTab.
		/// </summary>
		public Stimulsoft.Report.Design.StiReportPropertyGrid PropertyGrid;
		private Stimulsoft.Controls.StiGroupLine stiGroupLine1;
		private System.Windows.Forms.Label infoSummary;
		private System.Windows.Forms.Label infoColumns;
        private Stimulsoft.Controls.StiGroupLine stiGroupLine2;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Panel panel1;
		private Stimulsoft.Controls.StiTreeView tvDataSourceColumns;
		private System.Windows.Forms.Label infoDataSource;
		private Stimulsoft.Controls.StiTreeView tvRows;
		private Stimulsoft.Controls.StiTreeView tvColumns;
		private Stimulsoft.Controls.StiTreeView tvSummary;
		private Stimulsoft.Report.Dictionary.StiDataSource selectedDataSource;
		private StiCrossPanel pnCrossGrid;
		private Stimulsoft.Controls.StiToolButton tbRemoveRow;
		private Stimulsoft.Controls.StiToolButton tbRemoveSummary;
		private Stimulsoft.Controls.StiToolButton tbRemoveColumn;
		private System.Windows.Forms.ImageList ilRemove;
		private System.Windows.Forms.ImageList ilArrows;
		private Stimulsoft.Controls.StiToolButton tbUpRow;
		private Stimulsoft.Controls.StiToolButton tbDownRow;
		private Stimulsoft.Controls.StiToolButton tbUpColumn;
		private Stimulsoft.Controls.StiToolButton tbDownSummary;
		private Stimulsoft.Controls.StiToolButton tbUpSummary;
		private Stimulsoft.Controls.StiToolButton tbDownColumn;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lbProperties;
		private Stimulsoft.Controls.StiToolBar tbMain;
		private Stimulsoft.Controls.StiToolButton tbRetrieveColumns;
		private Stimulsoft.Controls.StiToolButton stiToolButton2;
		private Stimulsoft.Controls.StiToolButton tbDelete;
		private Stimulsoft.Controls.StiToolButton tbCalcColumnNew;
		private Stimulsoft.Controls.StiToolButton tbColumnNew;
        private Stimulsoft.Controls.StiToolButton tbSwap;
		private System.Windows.Forms.Label infoRows;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// The working clone created in the constructor. The trees, the preview and the property
		/// grid all act on this object, not on crossTab.
		/// </summary>
		private StiCrossTab selectedCrossTab;
		private System.Windows.Forms.ImageList ilDirection;
		private Stimulsoft.Controls.StiToolButton toolButtonSummaryDirection;
		private Stimulsoft.Report.Design.Controls.StiStyleBox styleBoxSelect;
		#endregion

		#region Properties
		public StiDataSource SelectedDataSource
		{
			get
			{
				return selectedDataSource;
			}
			set
			{
				// The column tree is rebuilt only when the reference changes. The field starts as
				// null, so the constructor's assignment of a null data source never calls
				// BuildColumns, and the column tree stays empty.
				if (selectedDataSource != value)
				{
					selectedDataSource = value;
					BuildColumns();
				}
			}
		}

		public StiCrossTab SelectedCrossTab
		{
			get
			{
				return selectedCrossTab;
			}
			set
			{
                // Unlike SelectedDataSource, assigning this property does not refresh anything.
                selectedCrossTab = value;
			}
		}
		#endregion

		/// <summary>
		/// Totals gathered during one UpdateCrossTab pass so they can be renamed in order. This
		/// list and colTotals are cleared at the start of each pass.
		/// </summary>
		private ArrayList rowTotals = new ArrayList();
        private ArrayList colTotals = new ArrayList();
		/// <summary>
		/// Summary headers kept between passes. The constructor seeds it with the clone's existing
		/// headers, and UpdateCrossTab grows or trims it to match the number of summaries.
		/// </summary>
		private ArrayList sumHeaders = new ArrayList();
        /// <summary>
        /// Caches totals by the guid of the header they belong to. If a header that lost its total
        /// needs a new one, the cached instance is used again instead of a fresh one.
        /// </summary>
        private Hashtable CreatedTotals = new Hashtable();

		#region Methods
		public StiCrossTabDesignerForm(StiCrossTab crossTab)
		{			
			InitializeComponent();

			#region Load Settings
			StiSettings.Load();
			StiFormSettings.Load(this);
			#endregion
			
			PropertyGrid.SetStandardPropertyTabs();
			PropertyGrid.HelpVisible = false;

			this.crossTab = crossTab;
            // All edits go to this copy. crossTab itself only changes when OK is clicked.
            this.selectedCrossTab = crossTab.Clone() as StiCrossTab;
            // Puts the clone at the origin so its cells are placed from the top-left corner of the
            // preview panel.
            SelectedCrossTab.Left = SelectedCrossTab.Top = 0;
			SelectedDataSource = crossTab.DataSource;
			
			if (SelectedDataSource == null)
				tvbDataSources.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
			else
				tvbDataSources.Text = SelectedDataSource.ToString();

            // Fills the three lists from the clone's components in collection order, using each
            // alias as the node text. Existing summary headers go into sumHeaders so
            // UpdateCrossTab keeps them.
            foreach (StiComponent comp in SelectedCrossTab.Components)
            {
                if (comp is StiCrossSummary || comp is StiCrossColumn || comp is StiCrossRow)
                {
                    TreeNode tn = new TreeNode(comp.Alias);
                    tn.Tag = comp;
                    if (comp is StiCrossSummary)
                        tvSummary.Nodes.Add(tn);
                    if (comp is StiCrossColumn)
                        tvColumns.Nodes.Add(tn);
                    if (comp is StiCrossRow)
                        tvRows.Nodes.Add(tn);
                }
                if (comp is StiCrossSummaryHeader)
                    this.sumHeaders.Add(comp);
            }

			PropertyGrid.HelpVisible = false;

			toolButtonSummaryDirection.BackColor = System.Drawing.Color.Transparent;

			// The style box reads its styles through the report's designer. It is set to show only
			// the predefined cross-tab styles.
			styleBoxSelect.Designer = crossTab.Report.Designer;
			styleBoxSelect.ShowNone = false;
			styleBoxSelect.ShowStyle = false;
			styleBoxSelect.ShowPredefinedStyles = true;
			styleBoxSelect.IsCrossTabStyle = true;

			// The first layout pass. It creates any missing totals and titles for the loaded
			// fields and sizes the preview.
			UpdateCrossTab();

			//Localization
			if (!this.DesignMode)Localize();

            //Icon
            if (!this.DesignMode) this.Icon = StiAppIcons.GetDesignerIcon();
		}

		/// <summary>
		/// Fills the window title, labels, buttons and tooltips from the localization tables. The
		/// constructor calls it only when not in design mode.
		/// </summary>
		private void Localize()
		{
			this.Text			= StiLocalization.Get("FormCrossTabDesigner", "title");

			lbProperties.Text	= StiLocalization.Get("FormCrossTabDesigner", "Properties");
			this.infoColumns.Text = StiLocalization.Get("FormCrossTabDesigner", "Columns");
			this.infoRows.Text = StiLocalization.Get("FormCrossTabDesigner", "Rows");
			this.infoSummary.Text = StiLocalization.Get("FormCrossTabDesigner", "Summary");
			this.infoDataSource.Text = StiLocalization.Get("FormCrossTabDesigner", "DataSource");
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
			this.styleBoxSelect.Text = StiLocalization.Get("FormConditions", "SelectStyle");

			//Toolbar Main
			this.toolTip1.SetToolTip(tbSwap, StiLocalization.Get("FormCrossTabDesigner", "Swap"));
			this.toolTip1.SetToolTip(tbDownColumn, StiLocalization.Get("Buttons", "Down"));
			this.toolTip1.SetToolTip(tbDownRow, StiLocalization.Get("Buttons", "Down"));
			this.toolTip1.SetToolTip(tbDownSummary, StiLocalization.Get("Buttons", "Down"));
			this.toolTip1.SetToolTip(tbRemoveColumn, StiLocalization.Get("Buttons", "Remove"));
			this.toolTip1.SetToolTip(tbRemoveRow, StiLocalization.Get("Buttons", "Remove"));
			this.toolTip1.SetToolTip(tbRemoveSummary, StiLocalization.Get("Buttons", "Remove"));
			this.toolTip1.SetToolTip(tbUpColumn, StiLocalization.Get("Buttons", "Up"));
			this.toolTip1.SetToolTip(tbUpRow, StiLocalization.Get("Buttons", "Up"));
			this.toolTip1.SetToolTip(tbUpSummary, StiLocalization.Get("Buttons", "Up"));
		}		

		/// <summary>
		/// Disposes the designer container, which owns the image lists and the tooltip, before the
		/// base form is disposed.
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
		/// Designer-generated layout. All four tree views share the TreeView_MouseDown, DragOver,
		/// DragDrop and ItemDrag handlers, and the three field lists also share
		/// TreeView_AfterSelect. OK and Cancel carry their DialogResult, so clicking either one
		/// closes the form.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Stimulsoft.Report.CrossTab.Design.StiCrossTabDesignerForm));
            this.ilData = new System.Windows.Forms.ImageList(this.components);
            this.PropertyGrid = new Stimulsoft.Report.Design.StiReportPropertyGrid();
            this.infoRows = new System.Windows.Forms.Label();
            this.infoSummary = new System.Windows.Forms.Label();
            this.infoColumns = new System.Windows.Forms.Label();
            this.tvbDataSources = new Stimulsoft.Controls.StiTreeViewBox();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.tvDataSourceColumns = new Stimulsoft.Controls.StiTreeView();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.stiGroupLine2 = new Stimulsoft.Controls.StiGroupLine();
            this.styleBoxSelect = new Stimulsoft.Report.Design.Controls.StiStyleBox();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnCrossGrid = new Stimulsoft.Report.CrossTab.Design.StiCrossPanel();
            this.toolButtonSummaryDirection = new Stimulsoft.Controls.StiToolButton();
            this.ilDirection = new System.Windows.Forms.ImageList(this.components);
            this.infoDataSource = new System.Windows.Forms.Label();
            this.tvRows = new Stimulsoft.Controls.StiTreeView();
            this.tvColumns = new Stimulsoft.Controls.StiTreeView();
            this.tvSummary = new Stimulsoft.Controls.StiTreeView();
            this.tbRemoveRow = new Stimulsoft.Controls.StiToolButton();
            this.ilRemove = new System.Windows.Forms.ImageList(this.components);
            this.tbRemoveSummary = new Stimulsoft.Controls.StiToolButton();
            this.tbRemoveColumn = new Stimulsoft.Controls.StiToolButton();
            this.ilArrows = new System.Windows.Forms.ImageList(this.components);
            this.tbUpRow = new Stimulsoft.Controls.StiToolButton();
            this.tbDownRow = new Stimulsoft.Controls.StiToolButton();
            this.tbDownColumn = new Stimulsoft.Controls.StiToolButton();
            this.tbUpColumn = new Stimulsoft.Controls.StiToolButton();
            this.tbDownSummary = new Stimulsoft.Controls.StiToolButton();
            this.tbUpSummary = new Stimulsoft.Controls.StiToolButton();
            this.tbSwap = new Stimulsoft.Controls.StiToolButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbProperties = new System.Windows.Forms.Label();
            this.tbMain = new Stimulsoft.Controls.StiToolBar();
            this.tbRetrieveColumns = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.tbDelete = new Stimulsoft.Controls.StiToolButton();
            this.tbCalcColumnNew = new Stimulsoft.Controls.StiToolButton();
            this.tbColumnNew = new Stimulsoft.Controls.StiToolButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.stiGroupLine2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tbMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilData
            // 
            this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilData.ImageSize = new System.Drawing.Size(16, 16);
            this.ilData.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilData.ImageStream")));
            this.ilData.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.PropertyGrid.CommandsVisibleIfAvailable = true;
            this.PropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.PropertyGrid.LargeButtons = false;
            this.PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.PropertyGrid.Location = new System.Drawing.Point(608, 24);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.ScrollOffset = 0;
            this.PropertyGrid.Size = new System.Drawing.Size(240, 416);
            this.PropertyGrid.TabIndex = 1;
            this.PropertyGrid.Text = "stiPropertyGrid1";
            this.PropertyGrid.ToolbarVisible = false;
            this.PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
            // 
            // infoRows
            // 
            this.infoRows.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.infoRows.Location = new System.Drawing.Point(256, 120);
            this.infoRows.Name = "infoRows";
            this.infoRows.Size = new System.Drawing.Size(120, 16);
            this.infoRows.TabIndex = 25;
            this.infoRows.Text = "Rows:";
            // 
            // infoSummary
            // 
            this.infoSummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.infoSummary.Location = new System.Drawing.Point(432, 120);
            this.infoSummary.Name = "infoSummary";
            this.infoSummary.Size = new System.Drawing.Size(120, 16);
            this.infoSummary.TabIndex = 25;
            this.infoSummary.Text = "Summary:";
            // 
            // infoColumns
            // 
            this.infoColumns.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.infoColumns.Location = new System.Drawing.Point(432, 8);
            this.infoColumns.Name = "infoColumns";
            this.infoColumns.Size = new System.Drawing.Size(120, 16);
            this.infoColumns.TabIndex = 26;
            this.infoColumns.Text = "Columns:";
            // 
            // tvbDataSources
            // 
            this.tvbDataSources.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tvbDataSources.BackColor = System.Drawing.SystemColors.Window;
            this.tvbDataSources.DropDownWidth = 400;
            this.tvbDataSources.Flat = false;
            this.tvbDataSources.Location = new System.Drawing.Point(8, 24);
            this.tvbDataSources.MaxDropDownHeight = 400;
            this.tvbDataSources.Name = "tvbDataSources";
            this.tvbDataSources.Size = new System.Drawing.Size(240, 20);
            this.tvbDataSources.TabIndex = 0;
            this.tvbDataSources.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.tvbDataSources_ValueChanged);
            this.tvbDataSources.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.tvbDataSources_TreeNodesFill);
            // 
            // glButtons
            // 
            this.glButtons.Name = "glButtons";
            this.glButtons.TabIndex = 28;
            // 
            // tvDataSourceColumns
            // 
            this.tvDataSourceColumns.AllowDrop = true;
            this.tvDataSourceColumns.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tvDataSourceColumns.HideSelection = false;
            this.tvDataSourceColumns.ImageIndex = -1;
            this.tvDataSourceColumns.Location = new System.Drawing.Point(8, 48);
            this.tvDataSourceColumns.Name = "tvDataSourceColumns";
            this.tvDataSourceColumns.SelectedImageIndex = -1;
            this.tvDataSourceColumns.Size = new System.Drawing.Size(240, 176);
            this.tvDataSourceColumns.TabIndex = 1;
            this.tvDataSourceColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            this.tvDataSourceColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            this.tvDataSourceColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.tvDataSourceColumns.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.TabIndex = 33;
            // 
            // stiGroupLine2
            // 
            this.stiGroupLine2.BackColor = System.Drawing.SystemColors.Control;
            this.stiGroupLine2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.styleBoxSelect,
                                                                                        this.btOk,
                                                                                        this.btCancel});
            this.stiGroupLine2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine2.Location = new System.Drawing.Point(0, 445);
            this.stiGroupLine2.Name = "stiGroupLine2";
            this.stiGroupLine2.Size = new System.Drawing.Size(857, 40);
            this.stiGroupLine2.TabIndex = 5;
            // 
            // styleBoxSelect
            // 
            this.styleBoxSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.styleBoxSelect.Designer = null;
            this.styleBoxSelect.Draw3DButton = false;
            this.styleBoxSelect.DropDownMenu = null;
            this.styleBoxSelect.HotDragDrop = false;
            this.styleBoxSelect.IsCrossTabStyle = false;
            this.styleBoxSelect.Location = new System.Drawing.Point(8, 8);
            this.styleBoxSelect.Name = "styleBoxSelect";
            this.styleBoxSelect.SelectedIndex = 0;
            this.styleBoxSelect.SelectedStyle = null;
            this.styleBoxSelect.ShowNone = true;
            this.styleBoxSelect.ShowPredefinedStyles = false;
            this.styleBoxSelect.ShowStyle = true;
            this.styleBoxSelect.Size = new System.Drawing.Size(184, 23);
            this.styleBoxSelect.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.styleBoxSelect.TabIndex = 12;
            this.styleBoxSelect.Text = "Select Style";
            this.styleBoxSelect.SelectedIndexChanged += new System.EventHandler(this.styleBoxSelect_SelectedIndexChanged);
            // 
            // btOk
            // 
            this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(695, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(775, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.pnCrossGrid,
                                                                                 this.toolButtonSummaryDirection});
            this.panel1.Location = new System.Drawing.Point(8, 232);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 208);
            this.panel1.TabIndex = 0;
            // 
            // pnCrossGrid
            // 
            this.pnCrossGrid.BackColor = System.Drawing.Color.White;
            this.pnCrossGrid.Location = new System.Drawing.Point(8, 8);
            this.pnCrossGrid.Name = "pnCrossGrid";
            this.pnCrossGrid.Size = new System.Drawing.Size(416, 136);
            this.pnCrossGrid.TabIndex = 0;
            this.pnCrossGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.pnCrossGrid_Paint);
            this.pnCrossGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnCrossGrid_MouseDown);
            // 
            // toolButtonSummaryDirection
            // 
            this.toolButtonSummaryDirection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.toolButtonSummaryDirection.Draw3DButton = false;
            this.toolButtonSummaryDirection.DropDownMenu = null;
            this.toolButtonSummaryDirection.HotDragDrop = false;
            this.toolButtonSummaryDirection.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonSummaryDirection.Image")));
            this.toolButtonSummaryDirection.ImageIndex = 0;
            this.toolButtonSummaryDirection.ImageList = this.ilDirection;
            this.toolButtonSummaryDirection.Location = new System.Drawing.Point(562, 0);
            this.toolButtonSummaryDirection.Name = "toolButtonSummaryDirection";
            this.toolButtonSummaryDirection.Size = new System.Drawing.Size(26, 26);
            this.toolButtonSummaryDirection.TabIndex = 48;
            this.toolButtonSummaryDirection.Click += new System.EventHandler(this.toolButtonSummaryDirection_Click);
            // 
            // ilDirection
            // 
            this.ilDirection.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilDirection.ImageSize = new System.Drawing.Size(24, 24);
            this.ilDirection.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDirection.ImageStream")));
            this.ilDirection.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // infoDataSource
            // 
            this.infoDataSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.infoDataSource.Location = new System.Drawing.Point(8, 8);
            this.infoDataSource.Name = "infoDataSource";
            this.infoDataSource.Size = new System.Drawing.Size(240, 16);
            this.infoDataSource.TabIndex = 26;
            this.infoDataSource.Text = "DataSource:";
            // 
            // tvRows
            // 
            this.tvRows.AllowDrop = true;
            this.tvRows.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tvRows.HideSelection = false;
            this.tvRows.ImageIndex = -1;
            this.tvRows.Location = new System.Drawing.Point(256, 136);
            this.tvRows.Name = "tvRows";
            this.tvRows.SelectedImageIndex = -1;
            this.tvRows.ShowLines = false;
            this.tvRows.ShowPlusMinus = false;
            this.tvRows.ShowRootLines = false;
            this.tvRows.Size = new System.Drawing.Size(168, 88);
            this.tvRows.TabIndex = 3;
            this.tvRows.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvRows_KeyDown);
            this.tvRows.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            this.tvRows.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            this.tvRows.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.tvRows.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.tvRows.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            // 
            // tvColumns
            // 
            this.tvColumns.AllowDrop = true;
            this.tvColumns.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tvColumns.HideSelection = false;
            this.tvColumns.ImageIndex = -1;
            this.tvColumns.Location = new System.Drawing.Point(432, 24);
            this.tvColumns.Name = "tvColumns";
            this.tvColumns.SelectedImageIndex = -1;
            this.tvColumns.ShowLines = false;
            this.tvColumns.ShowPlusMinus = false;
            this.tvColumns.ShowRootLines = false;
            this.tvColumns.Size = new System.Drawing.Size(168, 88);
            this.tvColumns.TabIndex = 2;
            this.tvColumns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvColumns_KeyDown);
            this.tvColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            this.tvColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            this.tvColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.tvColumns.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.tvColumns.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            // 
            // tvSummary
            // 
            this.tvSummary.AllowDrop = true;
            this.tvSummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tvSummary.HideSelection = false;
            this.tvSummary.ImageIndex = -1;
            this.tvSummary.Location = new System.Drawing.Point(432, 136);
            this.tvSummary.Name = "tvSummary";
            this.tvSummary.SelectedImageIndex = -1;
            this.tvSummary.ShowLines = false;
            this.tvSummary.ShowPlusMinus = false;
            this.tvSummary.ShowRootLines = false;
            this.tvSummary.Size = new System.Drawing.Size(168, 88);
            this.tvSummary.TabIndex = 4;
            this.tvSummary.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvSummary_KeyDown);
            this.tvSummary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            this.tvSummary.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeView_DragOver);
            this.tvSummary.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.tvSummary.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            this.tvSummary.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            // 
            // tbRemoveRow
            // 
            this.tbRemoveRow.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbRemoveRow.Draw3DButton = false;
            this.tbRemoveRow.DropDownMenu = null;
            this.tbRemoveRow.HotDragDrop = false;
            this.tbRemoveRow.Image = ((System.Drawing.Image)(resources.GetObject("tbRemoveRow.Image")));
            this.tbRemoveRow.ImageIndex = 0;
            this.tbRemoveRow.ImageList = this.ilRemove;
            this.tbRemoveRow.Location = new System.Drawing.Point(408, 120);
            this.tbRemoveRow.Name = "tbRemoveRow";
            this.tbRemoveRow.Size = new System.Drawing.Size(16, 16);
            this.tbRemoveRow.TabIndex = 36;
            this.tbRemoveRow.Click += new System.EventHandler(this.tbRemoveRow_Click);
            // 
            // ilRemove
            // 
            this.ilRemove.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilRemove.ImageSize = new System.Drawing.Size(9, 10);
            this.ilRemove.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRemove.ImageStream")));
            this.ilRemove.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // tbRemoveSummary
            // 
            this.tbRemoveSummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbRemoveSummary.Draw3DButton = false;
            this.tbRemoveSummary.DropDownMenu = null;
            this.tbRemoveSummary.HotDragDrop = false;
            this.tbRemoveSummary.Image = ((System.Drawing.Image)(resources.GetObject("tbRemoveSummary.Image")));
            this.tbRemoveSummary.ImageIndex = 0;
            this.tbRemoveSummary.ImageList = this.ilRemove;
            this.tbRemoveSummary.Location = new System.Drawing.Point(584, 120);
            this.tbRemoveSummary.Name = "tbRemoveSummary";
            this.tbRemoveSummary.Size = new System.Drawing.Size(16, 16);
            this.tbRemoveSummary.TabIndex = 37;
            this.tbRemoveSummary.Click += new System.EventHandler(this.tbRemoveSummary_Click);
            // 
            // tbRemoveColumn
            // 
            this.tbRemoveColumn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbRemoveColumn.Draw3DButton = false;
            this.tbRemoveColumn.DropDownMenu = null;
            this.tbRemoveColumn.HotDragDrop = false;
            this.tbRemoveColumn.Image = ((System.Drawing.Image)(resources.GetObject("tbRemoveColumn.Image")));
            this.tbRemoveColumn.ImageIndex = 0;
            this.tbRemoveColumn.ImageList = this.ilRemove;
            this.tbRemoveColumn.Location = new System.Drawing.Point(584, 8);
            this.tbRemoveColumn.Name = "tbRemoveColumn";
            this.tbRemoveColumn.Size = new System.Drawing.Size(16, 16);
            this.tbRemoveColumn.TabIndex = 38;
            this.tbRemoveColumn.Click += new System.EventHandler(this.tbRemoveColumn_Click);
            // 
            // ilArrows
            // 
            this.ilArrows.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilArrows.ImageSize = new System.Drawing.Size(16, 16);
            this.ilArrows.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilArrows.ImageStream")));
            this.ilArrows.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // tbUpRow
            // 
            this.tbUpRow.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbUpRow.Draw3DButton = false;
            this.tbUpRow.DropDownMenu = null;
            this.tbUpRow.HotDragDrop = false;
            this.tbUpRow.Image = ((System.Drawing.Image)(resources.GetObject("tbUpRow.Image")));
            this.tbUpRow.ImageIndex = 0;
            this.tbUpRow.ImageList = this.ilArrows;
            this.tbUpRow.Location = new System.Drawing.Point(376, 120);
            this.tbUpRow.Name = "tbUpRow";
            this.tbUpRow.Size = new System.Drawing.Size(16, 16);
            this.tbUpRow.TabIndex = 39;
            this.tbUpRow.Click += new System.EventHandler(this.tbUpRow_Click);
            // 
            // tbDownRow
            // 
            this.tbDownRow.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbDownRow.Draw3DButton = false;
            this.tbDownRow.DropDownMenu = null;
            this.tbDownRow.HotDragDrop = false;
            this.tbDownRow.Image = ((System.Drawing.Image)(resources.GetObject("tbDownRow.Image")));
            this.tbDownRow.ImageIndex = 1;
            this.tbDownRow.ImageList = this.ilArrows;
            this.tbDownRow.Location = new System.Drawing.Point(392, 120);
            this.tbDownRow.Name = "tbDownRow";
            this.tbDownRow.Size = new System.Drawing.Size(16, 16);
            this.tbDownRow.TabIndex = 40;
            this.tbDownRow.Click += new System.EventHandler(this.tbDownRow_Click);
            // 
            // tbDownColumn
            // 
            this.tbDownColumn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbDownColumn.Draw3DButton = false;
            this.tbDownColumn.DropDownMenu = null;
            this.tbDownColumn.HotDragDrop = false;
            this.tbDownColumn.Image = ((System.Drawing.Image)(resources.GetObject("tbDownColumn.Image")));
            this.tbDownColumn.ImageIndex = 1;
            this.tbDownColumn.ImageList = this.ilArrows;
            this.tbDownColumn.Location = new System.Drawing.Point(568, 8);
            this.tbDownColumn.Name = "tbDownColumn";
            this.tbDownColumn.Size = new System.Drawing.Size(16, 16);
            this.tbDownColumn.TabIndex = 42;
            this.tbDownColumn.Click += new System.EventHandler(this.tbDownColumn_Click);
            // 
            // tbUpColumn
            // 
            this.tbUpColumn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbUpColumn.Draw3DButton = false;
            this.tbUpColumn.DropDownMenu = null;
            this.tbUpColumn.HotDragDrop = false;
            this.tbUpColumn.Image = ((System.Drawing.Image)(resources.GetObject("tbUpColumn.Image")));
            this.tbUpColumn.ImageIndex = 0;
            this.tbUpColumn.ImageList = this.ilArrows;
            this.tbUpColumn.Location = new System.Drawing.Point(552, 8);
            this.tbUpColumn.Name = "tbUpColumn";
            this.tbUpColumn.Size = new System.Drawing.Size(16, 16);
            this.tbUpColumn.TabIndex = 41;
            this.tbUpColumn.Click += new System.EventHandler(this.tbUpColumn_Click);
            // 
            // tbDownSummary
            // 
            this.tbDownSummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbDownSummary.Draw3DButton = false;
            this.tbDownSummary.DropDownMenu = null;
            this.tbDownSummary.HotDragDrop = false;
            this.tbDownSummary.Image = ((System.Drawing.Image)(resources.GetObject("tbDownSummary.Image")));
            this.tbDownSummary.ImageIndex = 1;
            this.tbDownSummary.ImageList = this.ilArrows;
            this.tbDownSummary.Location = new System.Drawing.Point(568, 120);
            this.tbDownSummary.Name = "tbDownSummary";
            this.tbDownSummary.Size = new System.Drawing.Size(16, 16);
            this.tbDownSummary.TabIndex = 44;
            this.tbDownSummary.Click += new System.EventHandler(this.tbDownSummary_Click);
            // 
            // tbUpSummary
            // 
            this.tbUpSummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbUpSummary.Draw3DButton = false;
            this.tbUpSummary.DropDownMenu = null;
            this.tbUpSummary.HotDragDrop = false;
            this.tbUpSummary.Image = ((System.Drawing.Image)(resources.GetObject("tbUpSummary.Image")));
            this.tbUpSummary.ImageIndex = 0;
            this.tbUpSummary.ImageList = this.ilArrows;
            this.tbUpSummary.Location = new System.Drawing.Point(552, 120);
            this.tbUpSummary.Name = "tbUpSummary";
            this.tbUpSummary.Size = new System.Drawing.Size(16, 16);
            this.tbUpSummary.TabIndex = 43;
            this.tbUpSummary.Click += new System.EventHandler(this.tbUpSummary_Click);
            // 
            // tbSwap
            // 
            this.tbSwap.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.tbSwap.Draw3DButton = false;
            this.tbSwap.DropDownMenu = null;
            this.tbSwap.HotDragDrop = false;
            this.tbSwap.Image = ((System.Drawing.Image)(resources.GetObject("tbSwap.Image")));
            this.tbSwap.ImageIndex = 2;
            this.tbSwap.ImageList = this.ilArrows;
            this.tbSwap.Location = new System.Drawing.Point(140, 60);
            this.tbSwap.Name = "tbSwap";
            this.tbSwap.Size = new System.Drawing.Size(24, 24);
            this.tbSwap.TabIndex = 45;
            this.tbSwap.Click += new System.EventHandler(this.tbSwap_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.tbSwap});
            this.panel2.Location = new System.Drawing.Point(256, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(168, 88);
            this.panel2.TabIndex = 46;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // lbProperties
            // 
            this.lbProperties.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lbProperties.Location = new System.Drawing.Point(608, 8);
            this.lbProperties.Name = "lbProperties";
            this.lbProperties.Size = new System.Drawing.Size(112, 16);
            this.lbProperties.TabIndex = 26;
            this.lbProperties.Text = "Properties:";
            // 
            // tbMain
            // 
            this.tbMain.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.tbRetrieveColumns,
                                                                                 this.stiToolButton2,
                                                                                 this.tbDelete,
                                                                                 this.tbCalcColumnNew,
                                                                                 this.tbColumnNew});
            this.tbMain.DockPadding.Bottom = 3;
            this.tbMain.DockPadding.Left = 12;
            this.tbMain.DockPadding.Right = 3;
            this.tbMain.DockPadding.Top = 3;
            this.tbMain.Location = new System.Drawing.Point(8, 248);
            this.tbMain.Name = "tbMain";
            this.tbMain.Size = new System.Drawing.Size(536, 28);
            this.tbMain.TabIndex = 47;
            this.tbMain.Visible = false;
            // 
            // tbRetrieveColumns
            // 
            this.tbRetrieveColumns.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRetrieveColumns.Draw3DButton = false;
            this.tbRetrieveColumns.DropDownMenu = null;
            this.tbRetrieveColumns.HotDragDrop = false;
            this.tbRetrieveColumns.ImageIndex = 9;
            this.tbRetrieveColumns.Location = new System.Drawing.Point(86, 3);
            this.tbRetrieveColumns.Name = "tbRetrieveColumns";
            this.tbRetrieveColumns.Size = new System.Drawing.Size(22, 22);
            this.tbRetrieveColumns.TabIndex = 7;
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton2.Draw3DButton = false;
            this.stiToolButton2.DropDownMenu = null;
            this.stiToolButton2.HotDragDrop = false;
            this.stiToolButton2.Location = new System.Drawing.Point(78, 3);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton2.TabIndex = 9;
            // 
            // tbDelete
            // 
            this.tbDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbDelete.Draw3DButton = false;
            this.tbDelete.DropDownMenu = null;
            this.tbDelete.HotDragDrop = false;
            this.tbDelete.ImageIndex = 8;
            this.tbDelete.Location = new System.Drawing.Point(56, 3);
            this.tbDelete.Name = "tbDelete";
            this.tbDelete.Size = new System.Drawing.Size(22, 22);
            this.tbDelete.TabIndex = 5;
            // 
            // tbCalcColumnNew
            // 
            this.tbCalcColumnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbCalcColumnNew.Draw3DButton = false;
            this.tbCalcColumnNew.DropDownMenu = null;
            this.tbCalcColumnNew.HotDragDrop = false;
            this.tbCalcColumnNew.ImageIndex = 10;
            this.tbCalcColumnNew.Location = new System.Drawing.Point(34, 3);
            this.tbCalcColumnNew.Name = "tbCalcColumnNew";
            this.tbCalcColumnNew.Size = new System.Drawing.Size(22, 22);
            this.tbCalcColumnNew.TabIndex = 10;
            // 
            // tbColumnNew
            // 
            this.tbColumnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbColumnNew.Draw3DButton = false;
            this.tbColumnNew.DropDownMenu = null;
            this.tbColumnNew.HotDragDrop = false;
            this.tbColumnNew.ImageIndex = 7;
            this.tbColumnNew.Location = new System.Drawing.Point(12, 3);
            this.tbColumnNew.Name = "tbColumnNew";
            this.tbColumnNew.Size = new System.Drawing.Size(22, 22);
            this.tbColumnNew.TabIndex = 4;
            // 
            // StiCrossTabDesignerForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(857, 485);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.PropertyGrid,
                                                                          this.panel2,
                                                                          this.tbDownSummary,
                                                                          this.tbUpSummary,
                                                                          this.tbDownColumn,
                                                                          this.tbUpColumn,
                                                                          this.tbDownRow,
                                                                          this.tbUpRow,
                                                                          this.tbRemoveColumn,
                                                                          this.tbRemoveSummary,
                                                                          this.tbRemoveRow,
                                                                          this.tvSummary,
                                                                          this.tvColumns,
                                                                          this.tvRows,
                                                                          this.stiGroupLine2,
                                                                          this.infoColumns,
                                                                          this.infoRows,
                                                                          this.infoSummary,
                                                                          this.infoDataSource,
                                                                          this.tvbDataSources,
                                                                          this.glButtons,
                                                                          this.tvDataSourceColumns,
                                                                          this.stiGroupLine1,
                                                                          this.lbProperties,
                                                                          this.panel1,
                                                                          this.tbMain});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiCrossTabDesignerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CrossTab Editor";
            this.Closed += new System.EventHandler(this.StiCrossTabDesignerForm_Closed);
            this.stiGroupLine2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tbMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#region Update
		/// <summary>
		/// Refreshes the up, down and remove buttons of all three lists. It runs after every layout
		/// pass and after every selection change.
		/// </summary>
		private void UpdateButtons()
		{
			UpdateRowsButtons();
			UpdateColumnsButtons();
			UpdateSummaryButtons();
		}

		/// <summary>
		/// Up is enabled unless the first node is selected, and down unless the last one is. With
		/// three rows and the middle one selected, the index is 1, so both are enabled. With no
		/// selection, all three buttons are disabled.
		/// </summary>
		private void UpdateRowsButtons()
		{
			if (tvRows.SelectedNode != null)
			{
				tbUpRow.Enabled = tvRows.Nodes.IndexOf(tvRows.SelectedNode) > 0;
				tbDownRow.Enabled = tvRows.Nodes.IndexOf(tvRows.SelectedNode) < tvRows.Nodes.Count - 1;
				tbRemoveRow.Enabled = true;
			}
			else
			{
				tbUpRow.Enabled = false;
				tbDownRow.Enabled = false;
				tbRemoveRow.Enabled = false;
			}
		}

		private void UpdateColumnsButtons()
		{
			if (tvColumns.SelectedNode != null)
			{
				tbUpColumn.Enabled = tvColumns.Nodes.IndexOf(tvColumns.SelectedNode) > 0;
				tbDownColumn.Enabled = tvColumns.Nodes.IndexOf(tvColumns.SelectedNode) < tvColumns.Nodes.Count - 1;
				tbRemoveColumn.Enabled = true;
			}
			else
			{
				tbUpColumn.Enabled = false;
				tbDownColumn.Enabled = false;
				tbRemoveColumn.Enabled = false;
			}
		}

		private void UpdateSummaryButtons()
		{
			if (tvSummary.SelectedNode != null)
			{
				tbUpSummary.Enabled = tvSummary.Nodes.IndexOf(tvSummary.SelectedNode) > 0;
				tbDownSummary.Enabled = tvSummary.Nodes.IndexOf(tvSummary.SelectedNode) < tvSummary.Nodes.Count - 1;
				tbRemoveSummary.Enabled = true;
			}
			else
			{
				tbUpSummary.Enabled = false;
				tbDownSummary.Enabled = false;
				tbRemoveSummary.Enabled = false;
			}
		}

		/// <summary>
		/// Wraps the column path of the selected data-source node in braces to make the expression
		/// stored in a new field's Value: a path P becomes {P}. TreeView_DragDrop relies on the
		/// dragged node still being the selected one.
		/// </summary>
		private string GetColumn()
		{
			return "{" + StiDataBuilder.GetColumnPathFromNode(tvDataSourceColumns.SelectedNode) + "}";
		}

		/// <summary>
		/// Copies the clone's selected components into an array because SelectedObjects takes one.
		/// An empty selection gives an empty array, which clears the grid.
		/// </summary>
		private void UpdatePropertyGrid()
		{
			StiComponentsCollection compsCollect = SelectedCrossTab.GetSelectedComponents();
			StiComponent[] comps = new StiComponent[compsCollect.Count];
			compsCollect.CopyTo(comps, 0);
			PropertyGrid.SelectedObjects = comps;
		}

		/// <summary>
		/// Returns the cached total for this row guid, or a new one styled like the other fields.
		/// The total is stored in the cache and added to rowTotals for naming.
		/// </summary>
		private StiCrossRowTotal CreateRowTotal(string rowGuid)
		{
			StiCrossRowTotal total = CreatedTotals[rowGuid] as StiCrossRowTotal;
			if (total == null)
			{
                total = new StiCrossRowTotal();
                SelectedCrossTab.ApplyFieldStyle(total);
			}
			CreatedTotals[rowGuid] = total;
			rowTotals.Add(total);
			return total;
		}

        /// <summary>
        /// The same as CreateRowTotal, for column totals, sharing the CreatedTotals cache keyed by
        /// column guid.
        /// </summary>
        private StiCrossColumnTotal CreateColTotal(string colGuid)
        {
            StiCrossColumnTotal total = CreatedTotals[colGuid] as StiCrossColumnTotal;
            if (total == null)
            {
                total = new StiCrossColumnTotal();
                SelectedCrossTab.ApplyFieldStyle(total);
            }
            CreatedTotals[colGuid] = total;
            colTotals.Add(total);
            return total;
        }

		/// <summary>
		/// Rebuilds the clone from the three lists. It places and names each header and summary,
		/// makes sure every header has a total, matches the summary headers and titles to the
		/// current layout, then deletes every component not marked as kept. Finally it builds the
		/// cross grid and lays out the preview.
		/// </summary>
		private void UpdateCrossTab()
		{
			crossTab.Report.Designer.TextAliasesHash.Clear();

			rowTotals.Clear();
            colTotals.Clear();
			ArrayList rows = new ArrayList();
			ArrayList cols = new ArrayList();
			// Holds the components to keep. Any component still in the clone but missing from this
			// hash is removed in the cleanup loop near the end.
			Hashtable compsHash = new Hashtable();

			int count = 0;
			foreach (TreeNode node in tvRows.Nodes)
			{
				StiCrossRow row = node.Tag as StiCrossRow;
                // Page is detached while the positional name is assigned and attached again
                // afterwards. The same pattern is used for every field renamed in this method.
                row.Page = null;
                // Names follow the list position, so reordering renames fields: the second row
                // becomes <crossTabName>_Row2.
                row.Name = SelectedCrossTab.Name + "_Row" + (count + 1);
				row.Page = SelectedCrossTab.Page;

				// Each row is removed and inserted again just before the last component, so the
				// collection ends up in list order. Example: [r2, r1, T] with list order r1, r2.
				// Moving r1 gives [r2, r1, T]; moving r2 gives [r1, r2, T].
				if (!SelectedCrossTab.Components.Contains(row))
				{
					if (SelectedCrossTab.Components.Count > 0)
						SelectedCrossTab.Components.Insert(SelectedCrossTab.Components.Count - 1, row);
					else
						SelectedCrossTab.Components.Add(row);
				}
				else
				{
					SelectedCrossTab.Components.Remove(row);
					if (SelectedCrossTab.Components.Count > 0)
						SelectedCrossTab.Components.Insert(SelectedCrossTab.Components.Count - 1, row);
					else
						SelectedCrossTab.Components.Add(row);
				}
				compsHash[row] = row;
				rows.Add(row);

				// A header with no total gets one, linked through TotalGuid and added to the
				// clone.
				StiCrossTotal total = row.Total;
				if (total == null)
				{
					total = CreateRowTotal(row.Guid);
                    row.TotalGuid = total.Guid;
                    SelectedCrossTab.Components.Add(total);
				}
				compsHash[total] = total;
                rowTotals.Add(total);

				count++;
			}

			count = 0;
			foreach (TreeNode node in tvColumns.Nodes)
			{
				StiCrossColumn col = node.Tag as StiCrossColumn;
                col.Page = null;
                col.Name = SelectedCrossTab.Name + "_Column" + (count + 1);
				col.Page = SelectedCrossTab.Page;

				if (!SelectedCrossTab.Components.Contains(col))
				{
					if (SelectedCrossTab.Components.Count > 0)
						SelectedCrossTab.Components.Insert(SelectedCrossTab.Components.Count - 1, col);
					else
						SelectedCrossTab.Components.Add(col);
				}
				else
				{
					SelectedCrossTab.Components.Remove(col);
					if (SelectedCrossTab.Components.Count > 0)
						SelectedCrossTab.Components.Insert(SelectedCrossTab.Components.Count - 1, col);
					else
						SelectedCrossTab.Components.Add(col);
				}
				compsHash[col] = col;
				cols.Add(col);

				StiCrossTotal total = col.Total;
				if (total == null)
				{
					total = CreateColTotal(col.Guid);
					col.TotalGuid = total.Guid;
                    SelectedCrossTab.Components.Add(total);
				}
				compsHash[total] = total;
				colTotals.Add(total);

				count++;
			}

			// Summaries are placed the same way and named _Sum1, _Sum2 and so on in list order.
			// They have no totals.
			int i = 1;
			foreach (TreeNode node in tvSummary.Nodes)
			{
				StiCrossSummary field = node.Tag as StiCrossSummary;
                field.Page = null;
                field.Name = SelectedCrossTab.Name + "_Sum" + i;
				field.Page = SelectedCrossTab.Page;

				compsHash[field] = field;

				if (!SelectedCrossTab.Components.Contains(field))
				{
					if (SelectedCrossTab.Components.Count > 0)
						SelectedCrossTab.Components.Insert(SelectedCrossTab.Components.Count - 1, field);
					else
						SelectedCrossTab.Components.Add(field);
				}
				else
				{
					SelectedCrossTab.Components.Remove(field);
					if (SelectedCrossTab.Components.Count > 0)
						SelectedCrossTab.Components.Insert(SelectedCrossTab.Components.Count - 1, field);
					else
						SelectedCrossTab.Components.Add(field);
				}

				i++;
			}

			i = 1;
			// Summary headers exist only when there are two or more summaries. Otherwise every
			// header is removed and the list is emptied.
			if (tvSummary.Nodes.Count < 2)
			{
				foreach (StiCrossSummaryHeader header in sumHeaders)
				{
					if (SelectedCrossTab.Components.Contains(header))SelectedCrossTab.Components.Remove(header);
				}
				sumHeaders.Clear();
			}
			else if (sumHeaders.Count > tvSummary.Nodes.Count)
			{
				while (sumHeaders.Count > tvSummary.Nodes.Count)
				{
					StiCrossSummaryHeader header = sumHeaders[sumHeaders.Count - 1] as StiCrossSummaryHeader;
					if (SelectedCrossTab.Components.Contains(header))SelectedCrossTab.Components.Remove(header);
					sumHeaders.RemoveAt(sumHeaders.Count - 1);
				}
			}
			else if (sumHeaders.Count < tvSummary.Nodes.Count)
			{
				while (sumHeaders.Count < tvSummary.Nodes.Count)
				{
					StiCrossSummaryHeader header = new StiCrossSummaryHeader();
					header.Text.Value = (sumHeaders.Count + 1).ToString();
                    header.Page = null;
                    header.Name = SelectedCrossTab.Name + "_SumHeader" + (sumHeaders.Count + 1);
                    header.Page = SelectedCrossTab.Page;
                    SelectedCrossTab.ApplyFieldStyle(header);
                    SelectedCrossTab.Components.Add(header);
					sumHeaders.Add(header);
				}
			}
			foreach (StiCrossSummaryHeader header in sumHeaders)
			{
				compsHash[header] = header;
			}

			// Totals are renamed in the order they were gathered: row totals become _RowTotal1,
			// _RowTotal2 and so on, and column totals _ColTotal1 and so on.
			count = 0;
			foreach (StiCrossRowTotal total in rowTotals)
			{
                total.Page = null;
                total.Name = SelectedCrossTab.Name + "_RowTotal" + (count + 1);
                total.Page = SelectedCrossTab.Page;
				count++;
			}
			count = 0;
			foreach (StiCrossColumnTotal total in colTotals)
			{
                total.Page = null;
                total.Name = SelectedCrossTab.Name + "_ColTotal" + (count + 1);
                total.Page = SelectedCrossTab.Page;
				count++;
			}

			//titles

			bool isSummaryColumnPresent = tvColumns.Nodes.Count > 0 && tvRows.Nodes.Count > 0;

			ArrayList VColumnTitles = new ArrayList();
			ArrayList VRowTitles = new ArrayList();
			StiCrossTitle leftTitle = null;
			StiCrossTitle rightTitle = null;
			StiCrossTitle summaryTitle = null;
			// Sorts the existing titles by the prefix of their TypeOfComponent, so they are reused
			// and not created again.
			foreach (StiCrossField comp in SelectedCrossTab.Components)
			{
				if (comp is StiCrossTitle)
				{
					StiCrossTitle title = comp as StiCrossTitle;
					if (title.TypeOfComponent.StartsWith("Col:"))
						VColumnTitles.Add(title);
					if (title.TypeOfComponent.StartsWith("Row:"))
						VRowTitles.Add(title);

					if (title.TypeOfComponent.StartsWith("LeftTitle"))
						leftTitle = title;
					if (title.TypeOfComponent.StartsWith("RightTitle"))
						rightTitle = title;
					if (title.TypeOfComponent.StartsWith("SummaryTitle"))
						summaryTitle = title;
				}
			}

			// Per-column titles are made only when there are no rows. Titles are matched by "Col:"
			// plus the positional name, so a title belongs to a position rather than to a
			// particular column.
			if (tvRows.Nodes.Count == 0)
			{
				foreach (StiCrossColumn col in cols)
				{
					string typeOfComponent = "Col:" + col.Name;

					bool found = false;
					foreach (StiCrossTitle currTitle in VColumnTitles)
					{
						if (currTitle.TypeOfComponent == typeOfComponent)
						{
							VColumnTitles.Remove(currTitle);
							found = true;
							compsHash[currTitle] = currTitle;
							break;
						}
					}

					// A new title takes its text from the list node whose Tag is this column.
					if (!found)
					{
						string text = string.Empty;
						foreach (TreeNode node in tvColumns.Nodes)
						{
							if (node.Tag == col)text = node.Text;
						}

                        StiCrossTitle title = new StiCrossTitle();
                        title.Name = col.Name + "_Title";
                        title.Text.Value = text;
                        title.TypeOfComponent = "Col:" + col.Name;
                        SelectedCrossTab.ApplyFieldStyle(title);
                        SelectedCrossTab.Components.Add(title);
						compsHash[title] = title;
					}
				}
			}

			// Per-row titles are always matched or created, using the same position-based "Row:"
			// keys as the column titles.
			foreach (StiCrossRow row in rows)
			{
				string typeOfComponent = "Row:" + row.Name;

				bool found = false;
				foreach (StiCrossTitle currTitle in VRowTitles)
				{
					if (currTitle.TypeOfComponent == typeOfComponent)
					{
						VRowTitles.Remove(currTitle);
						found = true;
						compsHash[currTitle] = currTitle;
						break;
					}
				}

				if (!found)
				{
					string text = string.Empty;
					foreach (TreeNode node in tvRows.Nodes)
					{
						if (node.Tag == row)text = node.Text;
					}

                    StiCrossTitle title = new StiCrossTitle();
                    title.Name = row.Name + "_Title";
                    title.Text.Value = text;
                    title.TypeOfComponent = "Row:" + row.Name;
                    SelectedCrossTab.ApplyFieldStyle(title);
                    SelectedCrossTab.Components.Add(title);
					compsHash[title] = title;
				}
			}

			// The left title shows the data source name, or is empty when no source is chosen.
			// When rows or columns are missing, the title is not put in compsHash and the cleanup
			// loop removes it.
			if (leftTitle == null)
			{
				if (isSummaryColumnPresent)
				{
                    leftTitle = new StiCrossTitle();
                    leftTitle.Name = SelectedCrossTab.Name + "_LeftTitle";
                    leftTitle.Text.Value = SelectedDataSource != null ? SelectedDataSource.Name : string.Empty;
                    leftTitle.TypeOfComponent = "LeftTitle";
                    SelectedCrossTab.ApplyFieldStyle(leftTitle);
                    SelectedCrossTab.Components.Add(leftTitle);
					compsHash[leftTitle] = leftTitle;
				}
			}
			else if(isSummaryColumnPresent)
			{
				compsHash[leftTitle] = leftTitle;
			}

			// The right title joins the column node texts with commas, for example "A, B".
			// KillRightTitle deletes it after column changes so the text is built again here.
			if (rightTitle == null)
			{
				if (isSummaryColumnPresent)
				{
					string text = string.Empty;

					bool first = true;
					foreach (TreeNode node in tvColumns.Nodes)
					{
						if (!first) text += ", ";
						text += node.Text;
						first = false;
					}

                    rightTitle = new StiCrossTitle();
                    rightTitle.Name = SelectedCrossTab.Name + "_RightTitle";
                    rightTitle.Text.Value = text;
                    rightTitle.TypeOfComponent = "RightTitle";
                    SelectedCrossTab.ApplyFieldStyle(rightTitle);
                    SelectedCrossTab.Components.Add(rightTitle);
					compsHash[rightTitle] = rightTitle;;
				}
			}
			else if(isSummaryColumnPresent)
			{
				compsHash[rightTitle] = rightTitle;
			}

			// The summary title is needed when one axis is empty and there is at least one
			// summary. Its text is the comma-joined summary node texts.
			bool isSummaryTitlePresent = (tvColumns.Nodes.Count == 0 || tvRows.Nodes.Count == 0) && tvSummary.Nodes.Count > 0;
			if (summaryTitle == null)
			{
				if (isSummaryTitlePresent)
				{
					string text = string.Empty;

					bool first = true;
					foreach (TreeNode node in tvSummary.Nodes)
					{
						if (!first) text += ", ";
						text += node.Text;
						first = false;
					}

                    summaryTitle = new StiCrossTitle();
                    summaryTitle.Name = SelectedCrossTab.Name + "_SummaryTitle";
                    summaryTitle.Text.Value = text;
                    summaryTitle.TypeOfComponent = "SummaryTitle";
                    SelectedCrossTab.ApplyFieldStyle(summaryTitle);
                    SelectedCrossTab.Components.Add(summaryTitle);
					compsHash[summaryTitle] = summaryTitle;
				}
			}
			else if(isSummaryTitlePresent)
			{
				compsHash[summaryTitle] = summaryTitle;
			}

			#region Remove Not existing components
			// The index moves on only when a component is kept, because RemoveAt shifts the next
			// component into the current slot.
			int index = 0;
			while (index < SelectedCrossTab.Components.Count)
			{
				StiComponent comp = SelectedCrossTab.Components[index];
				if (compsHash[comp] == null)
				{
					SelectedCrossTab.Components.RemoveAt(index);
				}
				else 
				{
					index++;
				}
			}
			#endregion

            // Builds the cross grid from the components. Each field that gets a cell then copies
            // its CellText into that cell.
            SelectedCrossTab.BuildCross(true);

            foreach (StiCrossField field in SelectedCrossTab.Components)
            {
                if (SelectedCrossTab.Cross.Fields[field] is Point)
                {
                    Point point = (Point)SelectedCrossTab.Cross.Fields[field];
                    SelectedCrossTab.Cross.Cells[point.X][point.Y].Text = field.CellText;
                }
            }

            // Cells default to 5 hundredths of an inch square and may grow up to the page size.
            // DoAutoSize then fits the cells to their content.
            SelectedCrossTab.Cross.DefaultWidth = SelectedCrossTab.Report.Unit.ConvertFromHInches(5);
            SelectedCrossTab.Cross.DefaultHeight = SelectedCrossTab.Report.Unit.ConvertFromHInches(5);
            SelectedCrossTab.Cross.MaxWidth = SelectedCrossTab.Page.Width;
            SelectedCrossTab.Cross.MaxHeight = SelectedCrossTab.Page.Height;
		
			SelectedCrossTab.Cross.DoAutoSize();

			//Info
			RectangleD bounds = RectangleD.Empty;

            // Collects the totals whose header has ShowTotal off. These get a zero-size rectangle
            // below, so the preview hides them.
            Hashtable hashTotals = new Hashtable();
            foreach (StiCrossField field in SelectedCrossTab.Components)
            {
                StiCrossHeader header = field as StiCrossHeader;
                if (header != null && !header.ShowTotal && header.Total != null)
                {
                    hashTotals[header.Total] = header.Total;
                }
            }
            // Offsets of 2 hundredths of an inch used to shift each field's rectangle by its kind.
            double margin = SelectedCrossTab.Report.Unit.ConvertFromHInches(2);
            double marginY = SelectedCrossTab.Report.Unit.ConvertFromHInches(2);

            foreach (StiCrossField field in SelectedCrossTab.Components)
			{
                if (SelectedCrossTab.Cross.Fields[field] is Point)
				{
                    Point point = (Point)SelectedCrossTab.Cross.Fields[field];
                    // The preview bounds are measured in hundredths of an inch before the offset
                    // and before hidden totals are zeroed. Hidden totals still count toward the
                    // panel size.
                    RectangleD rect = SelectedCrossTab.Report.Unit.ConvertToHInches(SelectedCrossTab.GetCellRect(point.X, point.Y));
                    bounds.Width = Math.Max(bounds.Width, rect.Right);
					bounds.Height = Math.Max(bounds.Height, rect.Bottom);
                    rect = SelectedCrossTab.Report.Unit.ConvertFromHInches(rect);
                    if (hashTotals[field] != null)
					{
						rect.Width = 0;
						rect.Height = 0;
					}

					//Margin
                    double l = 0;
                    double t = 0;

					// The type tests below run in order, and a later match overwrites l and t.
					// With both rows and columns empty, a summary title ends up at (margin,
					// marginY).
					if (field is StiCrossTitle)
					{
						StiCrossTitle title = field as StiCrossTitle;
						if (title.TypeOfComponent.StartsWith("LeftTitle"))
						{
							l = 0;
							t = 0;
						}
						if (title.TypeOfComponent.StartsWith("RightTitle"))
						{
							l = margin;
							t = 0;
						}
						if (title.TypeOfComponent.StartsWith("SummaryTitle"))
						{
							if (tvRows.Nodes.Count == 0)
							{
								l = 0;
                                t = marginY * 2;
							}
							if (tvColumns.Nodes.Count == 0)
							{
								l = margin;
								t = marginY;
							}
						}
						if (title.TypeOfComponent.StartsWith("Row:"))
						{
							l = 0;
                            t = marginY;
						}

						if (title.TypeOfComponent.StartsWith("Col:"))
						{
							l = 0;
                            t = marginY;
						}
					}

                    // Rows and row totals move down by two margins. Columns and column totals move
                    // right by one margin and down by one. Summaries move right by one margin and
                    // down by two. A row whose cell starts at (0, 10) is placed at (0, 10 + 2 ×
                    // marginY).
                    if (field is StiCrossRow)
					{
						l = 0;
                        t = marginY * 2;
					}

                    if (field is StiCrossRowTotal)
					{
						l = 0;
                        t = marginY * 2;
					}

                    if (field is StiCrossColumn)
					{
						l = margin;
						t = marginY;
					}

                    if (field is StiCrossColumnTotal)
					{
						l = margin;
						t = marginY;
					}

                    if (field is StiCrossSummary)
					{
						l = margin;
                        t = marginY * 2;
					}

                    // Summary headers follow the summary direction. Left-to-right headers sit like
                    // columns, and up-to-down headers sit like rows.
                    if (field is StiCrossSummaryHeader)
					{
						if (SelectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
						{
							l = margin;
							t = marginY;
						}
						else
						{
							l = 0;
                            t = marginY * 2;
						}
					}

					rect.X += l;
					rect.Y += t;

                    field.ClientRectangle = rect;
				}
			}
			// The bounds value is truncated to int and padded by 16 to size the preview panel
			// inside its scrolling parent.
			pnCrossGrid.Width = (int)bounds.Width + 16;
			pnCrossGrid.Height = (int)bounds.Height + 16;		

			//Status
			toolButtonSummaryDirection.Visible = tvSummary.Nodes.Count > 1;
            toolButtonSummaryDirection.ImageIndex = selectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight ? 0 : 1; 
			pnCrossGrid.Invalidate();
			UpdateButtons();
		}

		/// <summary>
		/// Removes the first right title found. The loop stops at once so the collection is not
		/// enumerated after it has been changed.
		/// </summary>
		private void KillRightTitle()
		{
			foreach (StiComponent comp in SelectedCrossTab.Components)
			{
				StiCrossTitle title = comp as StiCrossTitle;
				if (title != null && title.TypeOfComponent.StartsWith("RightTitle"))
				{
                    SelectedCrossTab.Components.Remove(comp);
					break;
				}
			}
		}

		/// <summary>
		/// Fills the column tree with one root node built from the selected data source and expands
		/// that root.
		/// </summary>
		private void BuildColumns()
		{
			tvDataSourceColumns.Nodes.Clear();
			tvDataSourceColumns.ImageList = StiDataBuilder.Images;

			StiDataBuilder builder = new StiDataBuilder();

			TreeNode node = new TreeNode();
			builder.BuildDataSource(SelectedDataSource, ref node, true);

			tvDataSourceColumns.Nodes.Add(node);
            node.Expand();
		}
		#endregion

		#region CopyProperties
        /// <summary>
        /// A summary has only a Value, so the new header uses it as both Value and DisplayValue.
        /// </summary>
        private StiCrossHeader CopySummaryToRow(StiCrossSummary field)
		{
			StiCrossRow row = new StiCrossRow();
			CopyFieldToField(row, field);
			row.DisplayValue.Value = row.Value.Value = field.Value.Value;
			return row;
		}

        private StiCrossHeader CopySummaryToColumn(StiCrossSummary field)
		{
			StiCrossColumn row = new StiCrossColumn();
			CopyFieldToField(row, field);
			row.DisplayValue.Value = row.Value.Value = field.Value.Value;
			return row;
		}

		/// <summary>
		/// Only Value is carried over; the header's DisplayValue is dropped.
		/// </summary>
		private StiCrossSummary CopyHeaderToSummary(StiCrossHeader header)
		{
			StiCrossSummary row = new StiCrossSummary();
			CopyFieldToField(row, header);
			row.Value.Value = header.Value.Value;
			return row;
		}

		/// <summary>
		/// Row and column fields both have Value and DisplayValue, so both are copied when one type
		/// is turned into the other.
		/// </summary>
		private StiCrossColumn CopyRowToColumn(StiCrossRow row)
		{
			StiCrossColumn column = new StiCrossColumn();
			CopyFieldToField(column, row);
			column.Value.Value = row.Value.Value;
			column.DisplayValue.Value = row.DisplayValue.Value;
			return column;
		}

		private StiCrossRow CopyColumnToRow(StiCrossColumn column)
		{
			StiCrossRow row = new StiCrossRow();
			CopyFieldToField(row, column);
			row.Value.Value = column.Value.Value;
			row.DisplayValue.Value = column.DisplayValue.Value;
			return row;
		}

        /// <summary>
        /// Total conversions copy only the shared settings and the Text value.
        /// </summary>
        private StiCrossColumnTotal CopyRowTotalToColumnTotal(StiCrossRowTotal row)
        {
            StiCrossColumnTotal column = new StiCrossColumnTotal();
            CopyFieldToField(column, row);
            column.Text.Value = row.Text.Value;
            return column;
        }

		private StiCrossRowTotal CopyColumnTotalToRowTotal(StiCrossColumnTotal column)
		{
			StiCrossRowTotal row = new StiCrossRowTotal();
			CopyFieldToField(row, column);
			row.Text.Value = column.Text.Value;
			return row;
		}

		/// <summary>
		/// Copies name, alias and guid so the converted field keeps its identity. Border, brushes,
		/// font, format and text options are cloned so the two fields do not share style objects.
		/// Sort, total and paging settings are copied only when both fields are headers.
		/// </summary>
		private void CopyFieldToField(StiCrossField dest, StiCrossField source)
		{
			dest.Name = source.Name;
			dest.Alias = source.Alias;
			dest.Guid = source.Guid;
            dest.Border = (StiBorder)source.Border.Clone();
            dest.Brush = (StiBrush)source.Brush.Clone();
			dest.Font = (Font)source.Font.Clone();
			dest.TextFormat = (Stimulsoft.Report.Components.TextFormats.StiFormatService)source.TextFormat.Clone();
            dest.TextBrush = (StiBrush)source.TextBrush.Clone();
            dest.TextOptions = (StiTextOptions)source.TextOptions.Clone();

			if (source is StiCrossHeader && dest is StiCrossHeader)
			{
				((StiCrossHeader)dest).ShowTotal = ((StiCrossHeader)source).ShowTotal;
				((StiCrossHeader)dest).SortDirection = ((StiCrossHeader)source).SortDirection;
				((StiCrossHeader)dest).SortType = ((StiCrossHeader)source).SortType;
				((StiCrossHeader)dest).PrintOnAllPages = ((StiCrossHeader)source).PrintOnAllPages;
			}

			dest.HorAlignment = source.HorAlignment;
			dest.VertAlignment = source.VertAlignment;
		}

		/// <summary>
		/// Swaps a column's total for an equivalent row total. The new total gets the old total's
		/// guid through CopyFieldToField, so destRow.TotalGuid ends up equal to the guid it
		/// replaces. Nothing happens when the column has no TotalGuid.
		/// </summary>
		private void ConvertColumnTotal(StiCrossColumn sourceColumn, StiCrossRow destRow)
		{
			if (sourceColumn.TotalGuid != null)
			{
				StiCrossColumnTotal total = sourceColumn.Total as StiCrossColumnTotal;
                selectedCrossTab.Components.Remove(total);

				StiCrossRowTotal newTotal = CopyColumnTotalToRowTotal(total);
                selectedCrossTab.Components.Add(newTotal);

				destRow.TotalGuid = newTotal.Guid;
			}
		}

		/// <summary>
		/// The mirror of ConvertColumnTotal: it turns a row's total into a column total and links
		/// it to destColumn.
		/// </summary>
		private void ConvertRowTotal(StiCrossRow sourceRow, StiCrossColumn destColumn)
		{
			if (sourceRow.TotalGuid != null)
			{
				StiCrossRowTotal total = sourceRow.Total as StiCrossRowTotal;
                selectedCrossTab.Components.Remove(total);

				StiCrossColumnTotal newTotal = CopyRowTotalToColumnTotal(total);
                selectedCrossTab.Components.Add(newTotal);

				destColumn.TotalGuid = newTotal.Guid;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Builds the drop-down tree. Node 0 is the "not assigned" entry, followed by one category
		/// node per distinct category name, with each source under its category. The current source
		/// becomes the selected node.
		/// </summary>
		private void tvbDataSources_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
		{
			StiTreeView tv = e.TreeView;
			StiDataSourcesCollection sourcesCol = crossTab.Report.Dictionary.DataSources; 

			tv.Nodes.Clear();
			tv.Nodes.Add(new TreeNode("[" + StiLocalization.Get("Report", "NotAssigned") + "]", 0, 0));
			tv.SelectedNode = tv.Nodes[0];
			
			foreach (StiDataSource source in sourcesCol)
			{
				TreeNode node = new TreeNode(source.ToString(), 2, 2);
				node.Tag = source;

				StiDataAdapterService.GetDataAdapter(source);
				
                string categoryName = source.GetCategoryName();
				TreeNode nameSpaceNode = null;
				// Looks up the category by node text among the top-level nodes, so sources with
				// the same category name share one parent node.
				foreach (TreeNode nsNode in tv.Nodes)
				{
					if (nsNode.Text == categoryName)
					{
						nameSpaceNode = nsNode;
						break;
					}
				}
				if (nameSpaceNode == null)
				{
					nameSpaceNode = new TreeNode(categoryName, 1, 1);
					tv.Nodes.Add(nameSpaceNode);
				}
				nameSpaceNode.Nodes.Add(node);
				
				if (source == SelectedDataSource)
					tv.SelectedNode = node;
			}
			tv.ImageList = ilData;
			tv.ExpandAll();
		}

		private void tvbDataSources_ValueChanged(object sender, StiValueChangedEventArgs e)
		{
			tvbDataSources.Text = e.Text;

            // Choosing node 0 clears the source. Choosing a category node, whose Tag is not a data
            // source, leaves the source as it was.
            if (e.TreeView.SelectedNode == e.TreeView.Nodes[0])
			{
				SelectedDataSource = null;
			}
            else if (e.TreeView.SelectedNode.Tag is StiDataSource)
            {
                SelectedDataSource = e.TreeView.SelectedNode.Tag as StiDataSource;
            }

			if (SelectedDataSource == null)
				tvbDataSources.Text = "[" + StiLocalization.Get("Report", "NotAssigned") + "]";
			else
                tvbDataSources.Text = SelectedDataSource.ToString();

            // All three lists are cleared on every pick, even when the same source is chosen
            // again. The next UpdateCrossTab then removes every field.
            tvColumns.Nodes.Clear();
			tvRows.Nodes.Clear();
			tvSummary.Nodes.Clear();

            rowTotals.Clear();
            colTotals.Clear();

			UpdateCrossTab();
			UpdatePropertyGrid();
		}

		/// <summary>
		/// Always allows a copy. On the three field lists, the node under the cursor is selected so
		/// the user can see where the drop will insert.
		/// </summary>
		private void TreeView_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;

			TreeView tv = sender as TreeView;
			if (tv != tvDataSourceColumns)
			{
				TreeNode node = tv.GetNodeAt(tv.PointToClient(Cursor.Position));
				if (node != null) tv.SelectedNode = node;
			}
		}

		private void TreeView_DragDrop(object sender, DragEventArgs e)
		{
			TreeView tv = sender as TreeView;
			bool createNew = false;

			// A node with no cross field in its Tag comes from the data-source tree. A new field
			// of the target list's type is made from it, with the node text as alias and the
			// column expression as value.
			TreeNode sourceNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
			StiCrossField field = sourceNode.Tag as StiCrossField;

			if (field == null)
			{
				createNew = true;
				if (tv == tvColumns)
				{
					field = new StiCrossColumn();
					field.Alias = sourceNode.Text;
					((StiCrossHeader)field).DisplayValue.Value = ((StiCrossHeader)field).Value.Value = GetColumn();
				}
				else if (tv == tvRows)
				{
					field = new StiCrossRow();
					field.Alias = sourceNode.Text;
					((StiCrossHeader)field).DisplayValue.Value = ((StiCrossHeader)field).Value.Value = GetColumn();
				}
				else if (tv == tvSummary)
				{
					field = new StiCrossSummary();
					field.Alias = sourceNode.Text;
					((StiCrossSummary)field).Value.Value = GetColumn();
				}
			}
            SelectedCrossTab.ApplyFieldStyle(field);

			// Takes the node out of its source list before inserting it elsewhere. Dropping onto
			// the data-source tree therefore only removes the field, and the following
			// UpdateCrossTab deletes it.
			if (sourceTreeView != null && sourceTreeView != tvDataSourceColumns)
			{
				sourceTreeView.Nodes.Remove(sourceNode);
			}

			if (tv != tvDataSourceColumns)
			{
				// Existing fields are converted only when they move to a different list. A reorder
				// within one list keeps the same object.
				if (!createNew && tv != sourceTreeView)
				{
					#region Convert fields

                    if (field is StiCrossSummary && tv == tvRows)
					{
						field = CopySummaryToRow(field as StiCrossSummary);
					}
					else if (field is StiCrossSummary && tv == tvColumns)
					{
						field = CopySummaryToColumn(field as StiCrossSummary);
					}
					else if (field is StiCrossHeader)
					{
						if (tv == tvSummary)
						{
							field = CopyHeaderToSummary(field as StiCrossHeader);
						}

						if (tv == tvRows)
						{
							StiCrossColumn column = field as StiCrossColumn;
							StiCrossRow row = CopyColumnToRow(column);

							this.ConvertColumnTotal(column, row);

							field = row;
						}

						if (tv == tvColumns)
						{
							StiCrossRow row = field as StiCrossRow;
							StiCrossColumn column = CopyRowToColumn(row);

							this.ConvertRowTotal(row, column);

							field = column;
						}
					}
					#endregion
				}

                SelectedCrossTab.ResetSelection();
				field.IsSelected = true;
				UpdatePropertyGrid();

				// Inserts the new node before the node under the cursor, or appends it when the
				// drop lands below the last node.
				TreeNode targetNode = tv.GetNodeAt(tv.PointToClient(Cursor.Position));
				TreeNode newNode = new TreeNode(sourceNode.Text);
				newNode.Tag = field;

				if (targetNode != null)
				{
					tv.Nodes.Insert(tv.Nodes.IndexOf(targetNode), newNode);
				}
				else
				{
					tv.Nodes.Add(newNode);
				}

				tv.SelectedNode = newNode;

				// Column captions may have changed, so the right title is dropped and built again
				// by the next UpdateCrossTab.
				KillRightTitle();
			}

			UpdateCrossTab();
		}

		/// <summary>
		/// Selects the node under the pointer. On the field lists, that field also becomes the only
		/// selected component and is shown in the property grid.
		/// </summary>
		private void TreeView_MouseDown(object sender, MouseEventArgs e)
		{
			TreeView tv = sender as TreeView;

			TreeNode node = tv.GetNodeAt(tv.PointToClient(Cursor.Position));
			if (node != null)
			{
				tv.SelectedNode = node;
                if (tv != tvDataSourceColumns)
                {
                    SelectedCrossTab.ResetSelection();
                    ((StiCrossField)tv.SelectedNode.Tag).IsSelected = true;
                    UpdatePropertyGrid();
                }
			}
		}

		/// <summary>
		/// Starts a drag that carries the TreeNode itself. In the data-source tree, dragging is
		/// allowed only while the selected node holds a data column, which keeps data sources and
		/// relations out of the lists.
		/// </summary>
		private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			TreeView tv = sender as TreeView;
			TreeNode node = e.Item as TreeNode;

			if (node != null && node.Tag != null)
			{
				if (tv == tvDataSourceColumns && !(tvDataSourceColumns.SelectedNode.Tag is StiDataColumn))return;
				sourceTreeView = tv;
				tv.DoDragDrop(node, DragDropEffects.Copy);
			}
		}

		/// <summary>
		/// Selects only this node's component and shows it alone in the property grid, then
		/// repaints the preview and refreshes the buttons.
		/// </summary>
		private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeView tv = sender as TreeView;
			if (tv.SelectedNode != null)
			{
                SelectedCrossTab.ResetSelection();
				PropertyGrid.SelectedObject = tv.SelectedNode.Tag;
				StiComponent component = tv.SelectedNode.Tag as StiComponent;
				component.IsSelected = true;
                pnCrossGrid.Invalidate();
			}
			
			UpdateButtons(); 
		}

		/// <summary>
		/// Runs a final layout pass so the clone is complete. Then the data source name, summary
		/// direction, style index and the whole component set are copied onto the original.
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			if (SelectedDataSource != null)
                crossTab.DataSourceName = SelectedDataSource.Name;
            else
                crossTab.DataSourceName = string.Empty;
			UpdateCrossTab();
            crossTab.SummaryDirection = SelectedCrossTab.SummaryDirection;
			crossTab.Components.Clear();
            crossTab.CrossTabStyleIndex = SelectedCrossTab.CrossTabStyleIndex;
            crossTab.Components.AddRange(SelectedCrossTab.Components);
		}

		/// <summary>
		/// Draws the clone at zoom 1, so preview pixels match the layout units, then restores the
		/// report's zoom. The 4-pixel offset here matches the -4 used in pnCrossGrid_MouseDown.
		/// </summary>
		private void pnCrossGrid_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.TranslateTransform(4, 4);

			double zoom = SelectedCrossTab.Report.Info.Zoom;
			SelectedCrossTab.Report.Info.Zoom = 1;
			RectangleD rect = SelectedCrossTab.GetPaintRectangle(true, true);

			e.Graphics.TranslateTransform(-(float)rect.X, -(float)rect.Y);
			StiPaintEventArgs pe = new StiPaintEventArgs(e.Graphics, rect);

            SelectedCrossTab.PaintComponents(pe);
			
			SelectedCrossTab.Report.Info.Zoom = zoom;
		}

		/// <summary>
		/// Hit-tests fields in collection order, and the first hit wins. Ctrl toggles a field's
		/// selection; a plain click selects only that field. A click on empty space clears the
		/// selection unless Ctrl is held.
		/// </summary>
		private void pnCrossGrid_MouseDown(object sender, MouseEventArgs e)
		{
            foreach (StiCrossField field in SelectedCrossTab.Components)
			{
                Rectangle rect = SelectedCrossTab.Report.Unit.ConvertToHInches(field.ClientRectangle).ToRectangle();
				if (rect.Contains(e.X - 4, e.Y - 4))
				{
					if ((Control.ModifierKeys & Keys.Control) != 0)
					{
						field.Invert();
					}
					else
					{
                        SelectedCrossTab.ResetSelection();
						field.IsSelected = true;
					}
					pnCrossGrid.Invalidate();
					UpdatePropertyGrid();
					return;
				}
			}

			if ((Control.ModifierKeys & Keys.Control) == 0)
			{
                SelectedCrossTab.ResetSelection();
			}
			pnCrossGrid.Invalidate();
			UpdatePropertyGrid();
		}

		private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			UpdateCrossTab();
		}

		/// <summary>
		/// Removing the node is enough to remove the field: the next UpdateCrossTab no longer puts
		/// it in compsHash and deletes it.
		/// </summary>
		private void tbRemoveRow_Click(object sender, EventArgs e)
		{
			if (tvRows.Nodes.Count > 0)
			{
				tvRows.Nodes.Remove(tvRows.SelectedNode);
				UpdateCrossTab();
			}
		}

		private void tbRemoveSummary_Click(object sender, EventArgs e)
		{
			if (tvSummary.Nodes.Count > 0)
			{
				tvSummary.Nodes.Remove(tvSummary.SelectedNode);
				UpdateCrossTab();
			}
		}

		/// <summary>
		/// Also drops the right title so its comma-joined column text is built again.
		/// </summary>
		private void tbRemoveColumn_Click(object sender, EventArgs e)
		{
			if (tvColumns.Nodes.Count > 0)
			{
				tvColumns.Nodes.Remove(tvColumns.SelectedNode);
				this.KillRightTitle();
				UpdateCrossTab();
			}
		}

		/// <summary>
		/// Moves the selected node one place by removing it and inserting it at index - 1.
		/// UpdateRowsButtons disables this button on the first node. The other up and down handlers
		/// work the same way.
		/// </summary>
		private void tbUpRow_Click(object sender, EventArgs e)
		{
			TreeNode node = tvRows.SelectedNode;
			int index = tvRows.Nodes.IndexOf(node);
			tvRows.Nodes.Remove(node);
			tvRows.Nodes.Insert(index - 1, node);
			tvRows.SelectedNode = tvRows.Nodes[index - 1];
			UpdateCrossTab();
		}

		private void tbDownRow_Click(object sender, EventArgs e)
		{
			TreeNode node = tvRows.SelectedNode;
			int index = tvRows.Nodes.IndexOf(node);
			tvRows.Nodes.Remove(node);
			tvRows.Nodes.Insert(index + 1, node);
			tvRows.SelectedNode = tvRows.Nodes[index + 1];
			UpdateCrossTab();
		}

		private void tbUpColumn_Click(object sender, EventArgs e)
		{
			TreeNode node = tvColumns.SelectedNode;
			int index = tvColumns.Nodes.IndexOf(node);
			tvColumns.Nodes.Remove(node);
			tvColumns.Nodes.Insert(index - 1, node);
			tvColumns.SelectedNode = tvColumns.Nodes[index - 1];
			UpdateCrossTab();
		}

		private void tbUpSummary_Click(object sender, EventArgs e)
		{
			TreeNode node = tvSummary.SelectedNode;
			int index = tvSummary.Nodes.IndexOf(node);
			tvSummary.Nodes.Remove(node);
			tvSummary.Nodes.Insert(index - 1, node);
			tvSummary.SelectedNode = tvSummary.Nodes[index - 1];
			UpdateCrossTab();
		}

		private void tbDownColumn_Click(object sender, EventArgs e)
		{
			TreeNode node = tvColumns.SelectedNode;
			int index = tvColumns.Nodes.IndexOf(node);
			tvColumns.Nodes.Remove(node);
			tvColumns.Nodes.Insert(index + 1, node);
			tvColumns.SelectedNode = tvColumns.Nodes[index + 1];
			UpdateCrossTab();
		}

		private void tbDownSummary_Click(object sender, EventArgs e)
		{
			TreeNode node = tvSummary.SelectedNode;
			int index = tvSummary.Nodes.IndexOf(node);
			tvSummary.Nodes.Remove(node);
			tvSummary.Nodes.Insert(index + 1, node);
			tvSummary.SelectedNode = tvSummary.Nodes[index + 1];
			UpdateCrossTab();
		}

		/// <summary>
		/// Draws a dark line with a light line outside it along the bottom and right edges, giving
		/// panel2 a two-tone edge.
		/// </summary>
		private void panel2_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rect = panel2.ClientRectangle;
			using (Pen p = new Pen(StiColorUtils.Light(SystemColors.Control, 30)))
			{
				using (Pen p2 = new Pen(StiColorUtils.Dark(SystemColors.Control, 50)))
				{
					g.DrawLine(p2, 0, rect.Height - 2, rect.Width, rect.Height - 2);
					g.DrawLine(p, 0, rect.Height - 1, rect.Width, rect.Height - 1);
					
					g.DrawLine(p2, rect.Width - 2, 0, rect.Width - 2, rect.Height - 2);
					g.DrawLine(p, rect.Width - 1, 0, rect.Width - 1, rect.Height - 2);
				}
			}
		}

		/// <summary>
		/// Turns every column into a row and every row into a column, converting their totals too.
		/// The new rows are collected before the rows list is cleared, because that list still
		/// holds the old rows while the columns are rebuilt. New node texts come from the aliases.
		/// </summary>
		private void tbSwap_Click(object sender, EventArgs e)
		{
			ArrayList rows = new ArrayList();

			foreach (TreeNode node in tvColumns.Nodes)
			{
				StiCrossColumn column = node.Tag as StiCrossColumn;
				StiCrossRow row = CopyColumnToRow(column);
                rows.Add(row);

				this.ConvertColumnTotal(column, row);
			}
			tvColumns.Nodes.Clear();

			foreach (TreeNode node in tvRows.Nodes)
			{
				StiCrossRow row = node.Tag as StiCrossRow;
				StiCrossColumn column = CopyRowToColumn(row);

				TreeNode newNode = new TreeNode(column.Alias);
				newNode.Tag = column;
				tvColumns.Nodes.Add(newNode);

				this.ConvertRowTotal(row, column);
			}

			tvRows.Nodes.Clear();

			foreach (StiCrossRow row in rows)
			{
				TreeNode newNode = new TreeNode(row.Alias);
				newNode.Tag = row;
				tvRows.Nodes.Add(newNode);
			}
            this.UpdateCrossTab();
		}

		/// <summary>
		/// Loads the settings, stores this form's settings into them and saves them, as the
		/// constructor's load step expects.
		/// </summary>
		private void StiCrossTabDesignerForm_Closed(object sender, EventArgs e)
		{
			#region Save Settings
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Save();
			#endregion
		}

		/// <summary>
		/// The Delete key does the same as the row remove button. The column and summary lists
		/// below do the same for their own buttons.
		/// </summary>
		private void tvRows_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				tbRemoveRow_Click(null, EventArgs.Empty);
			}
		}

		private void tvColumns_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				tbRemoveColumn_Click(null, EventArgs.Empty);
			}
		}

		private void tvSummary_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				tbRemoveSummary_Click(null, EventArgs.Empty);
			}
		}


		/// <summary>
		/// Toggles between left-to-right and up-to-down, then lays out again so the summary headers
		/// move.
		/// </summary>
		private void toolButtonSummaryDirection_Click(object sender, System.EventArgs e)
		{
			if (SelectedCrossTab.SummaryDirection == StiSummaryDirection.LeftToRight)
				SelectedCrossTab.SummaryDirection = StiSummaryDirection.UpToDown;
			else
				SelectedCrossTab.SummaryDirection = StiSummaryDirection.LeftToRight;
			
			UpdateCrossTab();
		}

		/// <summary>
		/// Applies the chosen style to the clone's fields. Only a repaint follows, since the layout
		/// does not change.
		/// </summary>
		private void styleBoxSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            SelectedCrossTab.CrossTabStyleIndex = styleBoxSelect.SelectedIndex;
            SelectedCrossTab.UpdateStyles();
			pnCrossGrid.Invalidate();
		}
		#endregion
		#endregion
	}
}
