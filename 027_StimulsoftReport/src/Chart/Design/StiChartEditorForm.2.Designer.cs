namespace Stimulsoft.Report.Chart.Design
{
	public partial class StiChartEditorForm : Stimulsoft.Controls.StiForm
	{
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.Wizard = new Stimulsoft.Controls.StiWizard();
            this.wpChartType = new Stimulsoft.Controls.StiWizardPage();
            this.scChartType = new Stimulsoft.Controls.Win.DotNetBar.ScrollableControlAdv();
            this.wpStyle = new Stimulsoft.Controls.StiWizardPage();
            this.scChartStyle = new Stimulsoft.Controls.Win.DotNetBar.ScrollableControlAdv();
            this.wpSeriesData = new Stimulsoft.Controls.StiWizardPage();
            this.stiTabControl1 = new Stimulsoft.Controls.StiTabControl();
            this.tabPageDataColumns = new Stimulsoft.Controls.StiTabPage();
            this.twBoxValues = new Stimulsoft.Controls.StiTreeViewBox();
            this.twBoxEndValues = new Stimulsoft.Controls.StiTreeViewBox();
            this.twBoxOpenValues = new Stimulsoft.Controls.StiTreeViewBox();
            this.twBoxCloseValues = new Stimulsoft.Controls.StiTreeViewBox();
            this.twBoxHighValues = new Stimulsoft.Controls.StiTreeViewBox();
            this.twBoxLowValues = new Stimulsoft.Controls.StiTreeViewBox();
            this.twBoxArguments = new Stimulsoft.Controls.StiTreeViewBox();
            this.labelValueDataColumn = new Stimulsoft.Controls.StiLabel();
            this.labelEndValueDataColumn = new Stimulsoft.Controls.StiLabel();
            this.labelOpenValueDataColumn = new Stimulsoft.Controls.StiLabel();
            this.labelCloseValueDataColumn = new Stimulsoft.Controls.StiLabel();
            this.labelHighValueDataColumn = new Stimulsoft.Controls.StiLabel();
            this.labelLowValueDataColumn = new Stimulsoft.Controls.StiLabel();
            this.labelArgumentDataColumn = new Stimulsoft.Controls.StiLabel();
            this.tabPageListOfValues = new Stimulsoft.Controls.StiTabPage();
            this.dgPoints = new System.Windows.Forms.DataGridView();
            this.dtPoints = new System.Data.DataTable();
            this.tbSeriesName = new Stimulsoft.Controls.StiTextBox();
            this.labelSeriesName = new Stimulsoft.Controls.StiLabel();
            this.lbSeries = new Stimulsoft.Controls.StiListBox();
            this.tbTool = new Stimulsoft.Controls.StiToolBar();
            this.tbNewDataSource = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.tbMoveDown = new Stimulsoft.Controls.StiToolButton();
            this.tbMoveUp = new Stimulsoft.Controls.StiToolButton();
            this.tbRemove = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.tbAddSeries = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.stiToolButton1 = new Stimulsoft.Controls.StiPanel();
            this.wpLabels = new Stimulsoft.Controls.StiWizardPage();
            this.scrollableLabels = new Stimulsoft.Controls.Win.DotNetBar.ScrollableControlAdv();
            this.gbLabels = new Stimulsoft.Controls.StiHeaderPanel();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.labelValueType = new Stimulsoft.Controls.StiLabel();
            this.cbxAutoRotation = new Stimulsoft.Controls.StiCheckBox();
            this.lbAngle = new Stimulsoft.Controls.StiLabel();
            this.udLabelsAngle = new Stimulsoft.Controls.StiNumericUpDown();
            this.tbTextAfter = new Stimulsoft.Controls.StiTextBox();
            this.lbTextBefore = new Stimulsoft.Controls.StiLabel();
            this.tbTextBefore = new Stimulsoft.Controls.StiTextBox();
            this.lbTextAfter = new Stimulsoft.Controls.StiLabel();
            this.cbValueType = new Stimulsoft.Controls.StiComboBox();
            this.wpAxes = new Stimulsoft.Controls.StiWizardPage();
            this.scAxes = new Stimulsoft.Controls.Win.DotNetBar.ScrollableControlAdv();
            this.tcAxes = new Stimulsoft.Controls.StiTabControl();
            this.tpAxisX = new Stimulsoft.Controls.StiTabPage();
            this.stiGroupLine2 = new Stimulsoft.Controls.StiGroupLine();
            this.gbLabelsX = new Stimulsoft.Controls.StiHeaderPanel();
            this.udAngleX = new Stimulsoft.Controls.StiNumericUpDown();
            this.lbAngleX = new Stimulsoft.Controls.StiLabel();
            this.cbLabelsX = new Stimulsoft.Controls.StiComboBox();
            this.gbGridLinesX = new Stimulsoft.Controls.StiHeaderPanel();
            this.cbxInterlacedX = new Stimulsoft.Controls.StiCheckBox();
            this.cbGridLinesX = new Stimulsoft.Controls.StiComboBox();
            this.gbTicksX = new Stimulsoft.Controls.StiHeaderPanel();
            this.udMinorCountX = new Stimulsoft.Controls.StiNumericUpDown();
            this.lbMinorCountX = new Stimulsoft.Controls.StiLabel();
            this.cbTicksX = new Stimulsoft.Controls.StiComboBox();
            this.gbTitleX = new Stimulsoft.Controls.StiHeaderPanel();
            this.cbAligmentX = new Stimulsoft.Controls.StiComboBox();
            this.lbAligmentX = new Stimulsoft.Controls.StiLabel();
            this.tbTitleX = new Stimulsoft.Controls.StiTextBox();
            this.cbxReverseX = new Stimulsoft.Controls.StiCheckBox();
            this.cbxVisibleX = new Stimulsoft.Controls.StiCheckBox();
            this.tpAxisY = new Stimulsoft.Controls.StiTabPage();
            this.stiGroupLine3 = new Stimulsoft.Controls.StiGroupLine();
            this.gbLabelsY = new Stimulsoft.Controls.StiHeaderPanel();
            this.udAngleY = new Stimulsoft.Controls.StiNumericUpDown();
            this.lbAngleY = new Stimulsoft.Controls.StiLabel();
            this.cbLabelsY = new Stimulsoft.Controls.StiComboBox();
            this.gbGridLinesY = new Stimulsoft.Controls.StiHeaderPanel();
            this.cbxInterlacedY = new Stimulsoft.Controls.StiCheckBox();
            this.cbGridLinesY = new Stimulsoft.Controls.StiComboBox();
            this.gbTicksY = new Stimulsoft.Controls.StiHeaderPanel();
            this.udMinorCountY = new Stimulsoft.Controls.StiNumericUpDown();
            this.lbMinorCountY = new Stimulsoft.Controls.StiLabel();
            this.cbTicksY = new Stimulsoft.Controls.StiComboBox();
            this.gbTitleY = new Stimulsoft.Controls.StiHeaderPanel();
            this.cbAligmentY = new Stimulsoft.Controls.StiComboBox();
            this.lbAligmentY = new Stimulsoft.Controls.StiLabel();
            this.tbTitleY = new Stimulsoft.Controls.StiTextBox();
            this.cbxReverseY = new Stimulsoft.Controls.StiCheckBox();
            this.cbxVisibleY = new Stimulsoft.Controls.StiCheckBox();
            this.wpLegend = new Stimulsoft.Controls.StiWizardPage();
            this.scLegends = new Stimulsoft.Controls.Win.DotNetBar.ScrollableControlAdv();
            this.tabControlLegend = new Stimulsoft.Controls.StiTabControl();
            this.gbLegends = new Stimulsoft.Controls.StiTabPage();
            this.gbSpacing = new Stimulsoft.Controls.StiHeaderPanel();
            this.udVerticalSpacing = new Stimulsoft.Controls.StiNumericUpDown();
            this.udHorizontalSpacing = new Stimulsoft.Controls.StiNumericUpDown();
            this.lbVerticalSpacing = new Stimulsoft.Controls.StiLabel();
            this.lbHorizontalSpacing = new Stimulsoft.Controls.StiLabel();
            this.gbMarker = new Stimulsoft.Controls.StiHeaderPanel();
            this.udHeight = new Stimulsoft.Controls.StiNumericUpDown();
            this.udWidth = new Stimulsoft.Controls.StiNumericUpDown();
            this.lbHeight = new Stimulsoft.Controls.StiLabel();
            this.lbWidth = new Stimulsoft.Controls.StiLabel();
            this.cbxMarkerVisible = new Stimulsoft.Controls.StiCheckBox();
            this.gbDirection = new Stimulsoft.Controls.StiHeaderPanel();
            this.cbDirection = new Stimulsoft.Controls.StiComboBox();
            this.gbAligment = new Stimulsoft.Controls.StiHeaderPanel();
            this.cbVerticalAligment = new Stimulsoft.Controls.StiComboBox();
            this.cbHorizontalAligment = new Stimulsoft.Controls.StiComboBox();
            this.lbVerticalAligment = new Stimulsoft.Controls.StiLabel();
            this.lbHorizontalAligment = new Stimulsoft.Controls.StiLabel();
            this.cbxLegendVisible = new Stimulsoft.Controls.StiCheckBox();
            this.groupBoxTitle = new Stimulsoft.Controls.StiHeaderPanel();
            this.tbLegendTitle = new Stimulsoft.Controls.StiTextBox();
            this.dcArgument = new System.Data.DataColumn();
            this.dcValue = new System.Data.DataColumn();
            this.dcEndValue = new System.Data.DataColumn();
            this.dcOpenValue = new System.Data.DataColumn();
            this.dcCloseValue = new System.Data.DataColumn();
            this.dcHighValue = new System.Data.DataColumn();
            this.dcLowValue = new System.Data.DataColumn();
            this.dsPoints = new System.Data.DataSet();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelSeries = new Stimulsoft.Controls.StiPanelBox();
            this.Wizard.SuspendLayout();
            this.wpChartType.SuspendLayout();
            this.wpStyle.SuspendLayout();
            this.wpSeriesData.SuspendLayout();
            this.stiTabControl1.SuspendLayout();
            this.tabPageDataColumns.SuspendLayout();
            this.tabPageListOfValues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtPoints)).BeginInit();
            this.tbTool.SuspendLayout();
            this.wpLabels.SuspendLayout();
            this.gbLabels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udLabelsAngle)).BeginInit();
            this.wpAxes.SuspendLayout();
            this.tcAxes.SuspendLayout();
            this.tpAxisX.SuspendLayout();
            this.gbLabelsX.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udAngleX)).BeginInit();
            this.gbGridLinesX.SuspendLayout();
            this.gbTicksX.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udMinorCountX)).BeginInit();
            this.gbTitleX.SuspendLayout();
            this.tpAxisY.SuspendLayout();
            this.gbLabelsY.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udAngleY)).BeginInit();
            this.gbGridLinesY.SuspendLayout();
            this.gbTicksY.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udMinorCountY)).BeginInit();
            this.gbTitleY.SuspendLayout();
            this.wpLegend.SuspendLayout();
            this.tabControlLegend.SuspendLayout();
            this.gbLegends.SuspendLayout();
            this.gbSpacing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udVerticalSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udHorizontalSpacing)).BeginInit();
            this.gbMarker.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).BeginInit();
            this.gbDirection.SuspendLayout();
            this.gbAligment.SuspendLayout();
            this.groupBoxTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsPoints)).BeginInit();
            this.panelSeries.SuspendLayout();
            this.SuspendLayout();
            // 
            // Wizard
            // 
            this.Wizard.Controls.Add(this.wpChartType);
            this.Wizard.Controls.Add(this.wpStyle);
            this.Wizard.Controls.Add(this.wpSeriesData);
            this.Wizard.Controls.Add(this.wpLabels);
            this.Wizard.Controls.Add(this.wpAxes);
            this.Wizard.Controls.Add(this.wpLegend);
            this.Wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Wizard.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Wizard.HelpButtonVisible = false;
            this.Wizard.Location = new System.Drawing.Point(12, 12);
            this.Wizard.MarkLastPage = false;
            this.Wizard.Name = "Wizard";
            this.Wizard.Padding = new System.Windows.Forms.Padding(200, 0, 12, 58);
            this.Wizard.ShowHeader = false;
            this.Wizard.Size = new System.Drawing.Size(768, 611);
            this.Wizard.TabIndex = 3;
            this.Wizard.Text = "Introduction";
            this.Wizard.CancelClick += new System.EventHandler(this.Wizard_CancelClick);
            this.Wizard.BackClick += new System.EventHandler(this.Wizard_ChangeSelected);
            this.Wizard.NextClick += new System.EventHandler(this.Wizard_ChangeSelected);
            this.Wizard.FinishClick += new System.EventHandler(this.Wizard_FinishClick);
            // 
            // wpChartType
            // 
            this.wpChartType.Controls.Add(this.scChartType);
            this.wpChartType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpChartType.Location = new System.Drawing.Point(200, 0);
            this.wpChartType.Name = "wpChartType";
            this.wpChartType.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.wpChartType.Size = new System.Drawing.Size(556, 553);
            this.wpChartType.TabIndex = 1006;
            this.wpChartType.Text = "Chart Type";
            this.wpChartType.Visible = false;
            this.wpChartType.VisibleChanged += new System.EventHandler(this.wpChartType_VisibleChanged);
            // 
            // scChartType
            // 
            this.scChartType.AutoScroll = true;
            this.scChartType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scChartType.Location = new System.Drawing.Point(2, 2);
            this.scChartType.Name = "scChartType";
            this.scChartType.ScrollHeight = 1000;
            this.scChartType.ScrollWidth = 100;
            this.scChartType.Size = new System.Drawing.Size(552, 549);
            this.scChartType.TabIndex = 0;
            this.scChartType.Paint += new System.Windows.Forms.PaintEventHandler(this.scChartType_Paint);
            this.scChartType.DoubleClick += new System.EventHandler(this.ControlChartType_DoubleClick);
            this.scChartType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scChartType_MouseDown);
            // 
            // wpStyle
            // 
            this.wpStyle.Controls.Add(this.scChartStyle);
            this.wpStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpStyle.Location = new System.Drawing.Point(200, 0);
            this.wpStyle.Name = "wpStyle";
            this.wpStyle.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.wpStyle.Size = new System.Drawing.Size(556, 553);
            this.wpStyle.TabIndex = 1007;
            this.wpStyle.Text = "Style";
            this.wpStyle.Visible = false;
            this.wpStyle.VisibleChanged += new System.EventHandler(this.WpStyle_VisibleChanged);
            // 
            // scChartStyle
            // 
            this.scChartStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scChartStyle.Location = new System.Drawing.Point(2, 2);
            this.scChartStyle.Name = "scChartStyle";
            this.scChartStyle.ScrollHeight = 1000;
            this.scChartStyle.ScrollWidth = 100;
            this.scChartStyle.Size = new System.Drawing.Size(552, 549);
            this.scChartStyle.TabIndex = 1;
            this.scChartStyle.Paint += new System.Windows.Forms.PaintEventHandler(this.ScChartStyle_Paint);
            this.scChartStyle.DoubleClick += new System.EventHandler(this.ControlChartType_DoubleClick);
            this.scChartStyle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScChartStyle_MouseDown);
            // 
            // wpSeriesData
            // 
            this.wpSeriesData.Controls.Add(this.panelSeries);
            this.wpSeriesData.Controls.Add(this.stiTabControl1);
            this.wpSeriesData.Controls.Add(this.tbSeriesName);
            this.wpSeriesData.Controls.Add(this.labelSeriesName);
            this.wpSeriesData.Controls.Add(this.tbTool);
            this.wpSeriesData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpSeriesData.Location = new System.Drawing.Point(200, 0);
            this.wpSeriesData.Name = "wpSeriesData";
            this.wpSeriesData.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.wpSeriesData.Size = new System.Drawing.Size(556, 553);
            this.wpSeriesData.TabIndex = 1008;
            this.wpSeriesData.Text = "Series Data";
            this.wpSeriesData.Visible = false;
            this.wpSeriesData.VisibleChanged += new System.EventHandler(this.WpDataSeries_VisibleChanged);
            // 
            // stiTabControl1
            // 
            this.stiTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stiTabControl1.Controls.Add(this.tabPageDataColumns);
            this.stiTabControl1.Controls.Add(this.tabPageListOfValues);
            this.stiTabControl1.Location = new System.Drawing.Point(224, 76);
            this.stiTabControl1.Name = "stiTabControl1";
            this.stiTabControl1.Size = new System.Drawing.Size(322, 466);
            this.stiTabControl1.TabIndex = 1;
            // 
            // tabPageDataColumns
            // 
            this.tabPageDataColumns.Controls.Add(this.twBoxValues);
            this.tabPageDataColumns.Controls.Add(this.twBoxEndValues);
            this.tabPageDataColumns.Controls.Add(this.twBoxOpenValues);
            this.tabPageDataColumns.Controls.Add(this.twBoxCloseValues);
            this.tabPageDataColumns.Controls.Add(this.twBoxHighValues);
            this.tabPageDataColumns.Controls.Add(this.twBoxLowValues);
            this.tabPageDataColumns.Controls.Add(this.twBoxArguments);
            this.tabPageDataColumns.Controls.Add(this.labelValueDataColumn);
            this.tabPageDataColumns.Controls.Add(this.labelEndValueDataColumn);
            this.tabPageDataColumns.Controls.Add(this.labelOpenValueDataColumn);
            this.tabPageDataColumns.Controls.Add(this.labelCloseValueDataColumn);
            this.tabPageDataColumns.Controls.Add(this.labelHighValueDataColumn);
            this.tabPageDataColumns.Controls.Add(this.labelLowValueDataColumn);
            this.tabPageDataColumns.Controls.Add(this.labelArgumentDataColumn);
            this.tabPageDataColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDataColumns.Location = new System.Drawing.Point(0, 34);
            this.tabPageDataColumns.Name = "tabPageDataColumns";
            this.tabPageDataColumns.Size = new System.Drawing.Size(322, 432);
            this.tabPageDataColumns.TabIndex = 0;
            this.tabPageDataColumns.Text = "Data Columns";
            // 
            // twBoxValues
            // 
            this.twBoxValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxValues.Location = new System.Drawing.Point(152, 44);
            this.twBoxValues.Name = "twBoxValues";
            this.twBoxValues.Size = new System.Drawing.Size(158, 24);
            this.twBoxValues.TabIndex = 1;
            this.twBoxValues.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.TwBoxValues_ValueChanged);
            this.twBoxValues.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TwBoxArguments_TreeNodesFill);
            // 
            // twBoxEndValues
            // 
            this.twBoxEndValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxEndValues.Location = new System.Drawing.Point(152, 76);
            this.twBoxEndValues.Name = "twBoxEndValues";
            this.twBoxEndValues.Size = new System.Drawing.Size(158, 24);
            this.twBoxEndValues.TabIndex = 2;
            this.twBoxEndValues.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.TwBoxEndValues_ValueChanged);
            this.twBoxEndValues.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TwBoxArguments_TreeNodesFill);
            // 
            // twBoxOpenValues
            // 
            this.twBoxOpenValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxOpenValues.Location = new System.Drawing.Point(152, 108);
            this.twBoxOpenValues.Name = "twBoxOpenValues";
            this.twBoxOpenValues.Size = new System.Drawing.Size(158, 24);
            this.twBoxOpenValues.TabIndex = 3;
            this.twBoxOpenValues.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.TwBoxOpenValues_ValueChanged);
            this.twBoxOpenValues.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TwBoxArguments_TreeNodesFill);
            // 
            // twBoxCloseValues
            // 
            this.twBoxCloseValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxCloseValues.Location = new System.Drawing.Point(152, 140);
            this.twBoxCloseValues.Name = "twBoxCloseValues";
            this.twBoxCloseValues.Size = new System.Drawing.Size(158, 24);
            this.twBoxCloseValues.TabIndex = 4;
            this.twBoxCloseValues.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.TwBoxCloseValues_ValueChanged);
            this.twBoxCloseValues.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TwBoxArguments_TreeNodesFill);
            // 
            // twBoxHighValues
            // 
            this.twBoxHighValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxHighValues.Location = new System.Drawing.Point(152, 172);
            this.twBoxHighValues.Name = "twBoxHighValues";
            this.twBoxHighValues.Size = new System.Drawing.Size(158, 24);
            this.twBoxHighValues.TabIndex = 5;
            this.twBoxHighValues.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.TwBoxHighValues_ValueChanged);
            this.twBoxHighValues.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TwBoxArguments_TreeNodesFill);
            // 
            // twBoxLowValues
            // 
            this.twBoxLowValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxLowValues.Location = new System.Drawing.Point(152, 204);
            this.twBoxLowValues.Name = "twBoxLowValues";
            this.twBoxLowValues.Size = new System.Drawing.Size(158, 24);
            this.twBoxLowValues.TabIndex = 6;
            this.twBoxLowValues.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.TwBoxLowValues_ValueChanged);
            this.twBoxLowValues.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TwBoxArguments_TreeNodesFill);
            // 
            // twBoxArguments
            // 
            this.twBoxArguments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxArguments.Cursor = System.Windows.Forms.Cursors.Default;
            this.twBoxArguments.Location = new System.Drawing.Point(152, 12);
            this.twBoxArguments.Name = "twBoxArguments";
            this.twBoxArguments.Size = new System.Drawing.Size(158, 24);
            this.twBoxArguments.TabIndex = 0;
            this.twBoxArguments.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.TwBoxArguments_ValueChanged);
            this.twBoxArguments.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.TwBoxArguments_TreeNodesFill);
            // 
            // labelValueDataColumn
            // 
            this.labelValueDataColumn.Location = new System.Drawing.Point(12, 46);
            this.labelValueDataColumn.Name = "labelValueDataColumn";
            this.labelValueDataColumn.Size = new System.Drawing.Size(138, 21);
            this.labelValueDataColumn.TabIndex = 4;
            this.labelValueDataColumn.Text = "Value Data Column";
            this.labelValueDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelEndValueDataColumn
            // 
            this.labelEndValueDataColumn.Location = new System.Drawing.Point(12, 78);
            this.labelEndValueDataColumn.Name = "labelEndValueDataColumn";
            this.labelEndValueDataColumn.Size = new System.Drawing.Size(138, 21);
            this.labelEndValueDataColumn.TabIndex = 4;
            this.labelEndValueDataColumn.Text = "End Value Data Column";
            this.labelEndValueDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelOpenValueDataColumn
            // 
            this.labelOpenValueDataColumn.Location = new System.Drawing.Point(12, 110);
            this.labelOpenValueDataColumn.Name = "labelOpenValueDataColumn";
            this.labelOpenValueDataColumn.Size = new System.Drawing.Size(138, 21);
            this.labelOpenValueDataColumn.TabIndex = 4;
            this.labelOpenValueDataColumn.Text = "Open Value Data Column";
            this.labelOpenValueDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelCloseValueDataColumn
            // 
            this.labelCloseValueDataColumn.Location = new System.Drawing.Point(12, 142);
            this.labelCloseValueDataColumn.Name = "labelCloseValueDataColumn";
            this.labelCloseValueDataColumn.Size = new System.Drawing.Size(138, 21);
            this.labelCloseValueDataColumn.TabIndex = 4;
            this.labelCloseValueDataColumn.Text = "Close Value Data Column";
            this.labelCloseValueDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelHighValueDataColumn
            // 
            this.labelHighValueDataColumn.Location = new System.Drawing.Point(12, 174);
            this.labelHighValueDataColumn.Name = "labelHighValueDataColumn";
            this.labelHighValueDataColumn.Size = new System.Drawing.Size(138, 21);
            this.labelHighValueDataColumn.TabIndex = 4;
            this.labelHighValueDataColumn.Text = "High Value Data Column";
            this.labelHighValueDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLowValueDataColumn
            // 
            this.labelLowValueDataColumn.Location = new System.Drawing.Point(12, 205);
            this.labelLowValueDataColumn.Name = "labelLowValueDataColumn";
            this.labelLowValueDataColumn.Size = new System.Drawing.Size(138, 21);
            this.labelLowValueDataColumn.TabIndex = 4;
            this.labelLowValueDataColumn.Text = "Low Value Data Column";
            this.labelLowValueDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelArgumentDataColumn
            // 
            this.labelArgumentDataColumn.Location = new System.Drawing.Point(12, 14);
            this.labelArgumentDataColumn.Name = "labelArgumentDataColumn";
            this.labelArgumentDataColumn.Size = new System.Drawing.Size(138, 21);
            this.labelArgumentDataColumn.TabIndex = 2;
            this.labelArgumentDataColumn.Text = "Argument Data Column";
            this.labelArgumentDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageListOfValues
            // 
            this.tabPageListOfValues.Controls.Add(this.dgPoints);
            this.tabPageListOfValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageListOfValues.Location = new System.Drawing.Point(0, 34);
            this.tabPageListOfValues.Name = "tabPageListOfValues";
            this.tabPageListOfValues.Size = new System.Drawing.Size(322, 439);
            this.tabPageListOfValues.TabIndex = 1;
            this.tabPageListOfValues.Text = "List of Values";
            // 
            // dgPoints
            // 
            this.dgPoints.AllowUserToAddRows = false;
            this.dgPoints.AllowUserToDeleteRows = false;
            this.dgPoints.AllowUserToResizeColumns = false;
            this.dgPoints.AllowUserToResizeRows = false;
            this.dgPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgPoints.AutoGenerateColumns = false;
            this.dgPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgPoints.ColumnHeadersHeight = 16;
            this.dgPoints.DataSource = this.dtPoints;
            this.dgPoints.Location = new System.Drawing.Point(12, 12);
            this.dgPoints.Name = "dgPoints";
            this.dgPoints.Size = new System.Drawing.Size(298, 413);
            this.dgPoints.TabIndex = 0;
            // 
            // dtPoints
            // 
            this.dtPoints.CaseSensitive = true;
            this.dtPoints.TableName = "Points Table";
            this.dtPoints.RowDeleted += new System.Data.DataRowChangeEventHandler(this.dtPoints_RowChanged);
            // 
            // tbSeriesName
            // 
            this.tbSeriesName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSeriesName.Location = new System.Drawing.Point(376, 42);
            this.tbSeriesName.Name = "tbSeriesName";
            this.tbSeriesName.Size = new System.Drawing.Size(158, 24);
            this.tbSeriesName.TabIndex = 0;
            this.tbSeriesName.TextChanged += new System.EventHandler(this.tbSeriesName_TextChanged);
            // 
            // labelSeriesName
            // 
            this.labelSeriesName.Location = new System.Drawing.Point(239, 44);
            this.labelSeriesName.Name = "labelSeriesName";
            this.labelSeriesName.Size = new System.Drawing.Size(133, 20);
            this.labelSeriesName.TabIndex = 3;
            this.labelSeriesName.Text = "Series name";
            this.labelSeriesName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSeries
            // 
            this.lbSeries.BackFill = Stimulsoft.Controls.StiFill.White;
            this.lbSeries.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbSeries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbSeries.Location = new System.Drawing.Point(6, 6);
            this.lbSeries.Name = "lbSeries";
            this.lbSeries.Size = new System.Drawing.Size(205, 493);
            this.lbSeries.TabIndex = 2;
            this.lbSeries.SelectedIndexChanged += new System.EventHandler(this.lbSeries_SelectedIndexChanged);
            // 
            // tbTool
            // 
            this.tbTool.Controls.Add(this.tbNewDataSource);
            this.tbTool.Controls.Add(this.tbMoveDown);
            this.tbTool.Controls.Add(this.tbMoveUp);
            this.tbTool.Controls.Add(this.tbRemove);
            this.tbTool.Controls.Add(this.stiToolButton3);
            this.tbTool.Controls.Add(this.tbAddSeries);
            this.tbTool.Controls.Add(this.stiToolButton1);
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.Location = new System.Drawing.Point(2, 2);
            this.tbTool.Name = "tbTool";
            this.tbTool.Size = new System.Drawing.Size(552, 32);
            this.tbTool.TabIndex = 3;
            this.tbTool.Text = "stiToolBar1";
            // 
            // tbNewDataSource
            // 
            this.tbNewDataSource.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.tbNewDataSource.AutoWidth = true;
            this.tbNewDataSource.FixedHeight = true;
            this.tbNewDataSource.Dock = System.Windows.Forms.DockStyle.Right;
            this.tbNewDataSource.Location = new System.Drawing.Point(416, 3);
            this.tbNewDataSource.LockClosePopup = false;
            this.tbNewDataSource.Name = "tbNewDataSource";
            this.tbNewDataSource.Size = new System.Drawing.Size(116, 26);
            this.tbNewDataSource.TabIndex = 8;
            this.tbNewDataSource.Text = "New Data Source";
            this.tbNewDataSource.Click += new System.EventHandler(this.ButtonNewDataSource_Click);
            // 
            // tbMoveDown
            // 
            this.tbMoveDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbMoveDown.ImageIndex = 1;
            this.tbMoveDown.Location = new System.Drawing.Point(171, 3);
            this.tbMoveDown.Name = "tbMoveDown";
            this.tbMoveDown.Size = new System.Drawing.Size(33, 26);
            this.tbMoveDown.TabIndex = 4;
            this.tbMoveDown.Click += new System.EventHandler(this.btMoveDown_Click);
            // 
            // tbMoveUp
            // 
            this.tbMoveUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbMoveUp.ImageIndex = 0;
            this.tbMoveUp.Location = new System.Drawing.Point(138, 3);
            this.tbMoveUp.Name = "tbMoveUp";
            this.tbMoveUp.Size = new System.Drawing.Size(33, 26);
            this.tbMoveUp.TabIndex = 2;
            this.tbMoveUp.Click += new System.EventHandler(this.BtMoveUp_Click);
            // 
            // tbRemove
            // 
            this.tbRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRemove.ImageIndex = 3;
            this.tbRemove.Location = new System.Drawing.Point(105, 3);
            this.tbRemove.Name = "tbRemove";
            this.tbRemove.Size = new System.Drawing.Size(33, 26);
            this.tbRemove.TabIndex = 6;
            this.tbRemove.Click += new System.EventHandler(this.BtRemove_Click);
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton3.Location = new System.Drawing.Point(97, 3);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 7;
            // 
            // tbAddSeries
            // 
            this.tbAddSeries.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.tbAddSeries.AutoExpandOnClick = true;
            this.tbAddSeries.AutoWidth = true;
            this.tbAddSeries.FixedHeight = true;
            this.tbAddSeries.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbAddSeries.Location = new System.Drawing.Point(3, 3);
            this.tbAddSeries.LockClosePopup = false;
            this.tbAddSeries.Name = "tbAddSeries";
            this.tbAddSeries.ShowArrow = true;
            this.tbAddSeries.Size = new System.Drawing.Size(94, 26);
            this.tbAddSeries.TabIndex = 5;
            this.tbAddSeries.Text = "Add Series";
            this.tbAddSeries.PopupOpen += new System.EventHandler(this.ButtonAddSeries_PopupOpen);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiToolButton1.Location = new System.Drawing.Point(532, 3);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(17, 26);
            this.stiToolButton1.TabIndex = 9;
            // 
            // wpLabels
            // 
            this.wpLabels.Controls.Add(this.scrollableLabels);
            this.wpLabels.Controls.Add(this.gbLabels);
            this.wpLabels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpLabels.Location = new System.Drawing.Point(200, 0);
            this.wpLabels.Name = "wpLabels";
            this.wpLabels.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.wpLabels.Size = new System.Drawing.Size(556, 553);
            this.wpLabels.TabIndex = 1010;
            this.wpLabels.Text = "Labels";
            this.wpLabels.Visible = false;
            this.wpLabels.VisibleChanged += new System.EventHandler(this.wpLabels_VisibleChanged);
            // 
            // scrollableLabels
            // 
            this.scrollableLabels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollableLabels.Location = new System.Drawing.Point(2, 2);
            this.scrollableLabels.Name = "scrollableLabels";
            this.scrollableLabels.ScrollHeight = 1000;
            this.scrollableLabels.ScrollWidth = 50;
            this.scrollableLabels.Size = new System.Drawing.Size(314, 549);
            this.scrollableLabels.TabIndex = 4;
            this.scrollableLabels.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollableLabels_Paint);
            this.scrollableLabels.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollableLabels_MouseDown);
            // 
            // gbLabels
            // 
            this.gbLabels.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.gbLabels.Controls.Add(this.stiGroupLine1);
            this.gbLabels.Controls.Add(this.labelValueType);
            this.gbLabels.Controls.Add(this.cbxAutoRotation);
            this.gbLabels.Controls.Add(this.lbAngle);
            this.gbLabels.Controls.Add(this.udLabelsAngle);
            this.gbLabels.Controls.Add(this.tbTextAfter);
            this.gbLabels.Controls.Add(this.lbTextBefore);
            this.gbLabels.Controls.Add(this.tbTextBefore);
            this.gbLabels.Controls.Add(this.lbTextAfter);
            this.gbLabels.Controls.Add(this.cbValueType);
            this.gbLabels.Location = new System.Drawing.Point(320, 0);
            this.gbLabels.Name = "gbLabels";
            this.gbLabels.Size = new System.Drawing.Size(230, 547);
            this.gbLabels.TabIndex = 1;
            this.gbLabels.TabStop = false;
            this.gbLabels.Text = "Labels";
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.stiGroupLine1.Location = new System.Drawing.Point(4, 168);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(222, 8);
            this.stiGroupLine1.TabIndex = 4;
            // 
            // labelValueType
            // 
            this.labelValueType.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelValueType.Location = new System.Drawing.Point(12, 38);
            this.labelValueType.Name = "labelValueType";
            this.labelValueType.Size = new System.Drawing.Size(96, 20);
            this.labelValueType.TabIndex = 19;
            this.labelValueType.Text = "Value Type";
            this.labelValueType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxAutoRotation
            // 
            this.cbxAutoRotation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxAutoRotation.Location = new System.Drawing.Point(12, 182);
            this.cbxAutoRotation.Name = "cbxAutoRotation";
            this.cbxAutoRotation.Size = new System.Drawing.Size(206, 24);
            this.cbxAutoRotation.TabIndex = 4;
            this.cbxAutoRotation.Text = "Auto rotation";
            this.cbxAutoRotation.Click += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // lbAngle
            // 
            this.lbAngle.Location = new System.Drawing.Point(12, 135);
            this.lbAngle.Name = "lbAngle";
            this.lbAngle.Size = new System.Drawing.Size(90, 20);
            this.lbAngle.TabIndex = 4;
            this.lbAngle.Text = "Angle";
            this.lbAngle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // udLabelsAngle
            // 
            this.udLabelsAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udLabelsAngle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udLabelsAngle.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udLabelsAngle.Location = new System.Drawing.Point(112, 132);
            this.udLabelsAngle.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udLabelsAngle.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udLabelsAngle.Name = "udLabelsAngle";
            this.udLabelsAngle.Size = new System.Drawing.Size(107, 24);
            this.udLabelsAngle.TabIndex = 3;
            this.udLabelsAngle.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udLabelsAngle.ValueChanged += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // tbTextAfter
            // 
            this.tbTextAfter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTextAfter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbTextAfter.Location = new System.Drawing.Point(112, 100);
            this.tbTextAfter.Name = "tbTextAfter";
            this.tbTextAfter.Size = new System.Drawing.Size(107, 24);
            this.tbTextAfter.TabIndex = 2;
            this.tbTextAfter.TextChanged += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // lbTextBefore
            // 
            this.lbTextBefore.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbTextBefore.Location = new System.Drawing.Point(12, 70);
            this.lbTextBefore.Name = "lbTextBefore";
            this.lbTextBefore.Size = new System.Drawing.Size(98, 20);
            this.lbTextBefore.TabIndex = 1;
            this.lbTextBefore.Text = "Text before";
            this.lbTextBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTextBefore
            // 
            this.tbTextBefore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTextBefore.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbTextBefore.Location = new System.Drawing.Point(112, 68);
            this.tbTextBefore.Name = "tbTextBefore";
            this.tbTextBefore.Size = new System.Drawing.Size(107, 24);
            this.tbTextBefore.TabIndex = 1;
            this.tbTextBefore.TextChanged += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // lbTextAfter
            // 
            this.lbTextAfter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbTextAfter.Location = new System.Drawing.Point(12, 102);
            this.lbTextAfter.Name = "lbTextAfter";
            this.lbTextAfter.Size = new System.Drawing.Size(98, 20);
            this.lbTextAfter.TabIndex = 3;
            this.lbTextAfter.Text = "Text after";
            this.lbTextAfter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbValueType
            // 
            this.cbValueType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbValueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValueType.Items.AddRange(new object[] {
            "Value",
            "Series Title",
            "Argument",
            "Value - Argument",
            "Argument - Value",
            "SeriesTitle - Value",
            "SeriesTitle - Argument"});
            this.cbValueType.Location = new System.Drawing.Point(112, 36);
            this.cbValueType.Name = "cbValueType";
            this.cbValueType.Size = new System.Drawing.Size(107, 24);
            this.cbValueType.TabIndex = 0;
            this.cbValueType.SelectedIndexChanged += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // wpAxes
            // 
            this.wpAxes.Controls.Add(this.scAxes);
            this.wpAxes.Controls.Add(this.tcAxes);
            this.wpAxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpAxes.Location = new System.Drawing.Point(200, 0);
            this.wpAxes.Name = "wpAxes";
            this.wpAxes.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.wpAxes.Size = new System.Drawing.Size(556, 553);
            this.wpAxes.TabIndex = 1012;
            this.wpAxes.Text = "Axes";
            this.wpAxes.Visible = false;
            this.wpAxes.VisibleChanged += new System.EventHandler(this.wpAxes_VisibleChanged);
            // 
            // scAxes
            // 
            this.scAxes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scAxes.Location = new System.Drawing.Point(2, 2);
            this.scAxes.Name = "scAxes";
            this.scAxes.ScrollHeight = 100;
            this.scAxes.ScrollWidth = 100;
            this.scAxes.Size = new System.Drawing.Size(314, 549);
            this.scAxes.TabIndex = 4;
            this.scAxes.Paint += new System.Windows.Forms.PaintEventHandler(this.scAxes_Paint);
            // 
            // tcAxes
            // 
            this.tcAxes.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tcAxes.Controls.Add(this.tpAxisX);
            this.tcAxes.Controls.Add(this.tpAxisY);
            this.tcAxes.DrawTitleSeparator = false;
            this.tcAxes.Location = new System.Drawing.Point(318, 2);
            this.tcAxes.Name = "tcAxes";
            this.tcAxes.Size = new System.Drawing.Size(236, 549);
            this.tcAxes.TabIndex = 3;
            // 
            // tpAxisX
            // 
            this.tpAxisX.Controls.Add(this.stiGroupLine2);
            this.tpAxisX.Controls.Add(this.gbLabelsX);
            this.tpAxisX.Controls.Add(this.gbGridLinesX);
            this.tpAxisX.Controls.Add(this.gbTicksX);
            this.tpAxisX.Controls.Add(this.gbTitleX);
            this.tpAxisX.Controls.Add(this.cbxReverseX);
            this.tpAxisX.Controls.Add(this.cbxVisibleX);
            this.tpAxisX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpAxisX.Location = new System.Drawing.Point(0, 34);
            this.tpAxisX.Name = "tpAxisX";
            this.tpAxisX.Size = new System.Drawing.Size(236, 515);
            this.tpAxisX.TabIndex = 0;
            this.tpAxisX.Text = "Axis X";
            // 
            // stiGroupLine2
            // 
            this.stiGroupLine2.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiGroupLine2.Location = new System.Drawing.Point(0, 410);
            this.stiGroupLine2.Name = "stiGroupLine2";
            this.stiGroupLine2.Size = new System.Drawing.Size(236, 8);
            this.stiGroupLine2.TabIndex = 6;
            // 
            // gbLabelsX
            // 
            this.gbLabelsX.Controls.Add(this.udAngleX);
            this.gbLabelsX.Controls.Add(this.lbAngleX);
            this.gbLabelsX.Controls.Add(this.cbLabelsX);
            this.gbLabelsX.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbLabelsX.Location = new System.Drawing.Point(0, 307);
            this.gbLabelsX.Name = "gbLabelsX";
            this.gbLabelsX.Size = new System.Drawing.Size(236, 103);
            this.gbLabelsX.TabIndex = 3;
            this.gbLabelsX.TabStop = false;
            this.gbLabelsX.Text = "Labels  ";
            // 
            // udAngleX
            // 
            this.udAngleX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udAngleX.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udAngleX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udAngleX.Location = new System.Drawing.Point(120, 68);
            this.udAngleX.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udAngleX.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udAngleX.Name = "udAngleX";
            this.udAngleX.Size = new System.Drawing.Size(104, 24);
            this.udAngleX.TabIndex = 2;
            this.udAngleX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udAngleX.ValueChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // lbAngleX
            // 
            this.lbAngleX.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbAngleX.Location = new System.Drawing.Point(12, 70);
            this.lbAngleX.Name = "lbAngleX";
            this.lbAngleX.Size = new System.Drawing.Size(108, 21);
            this.lbAngleX.TabIndex = 1;
            this.lbAngleX.Text = "Angle";
            this.lbAngleX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLabelsX
            // 
            this.cbLabelsX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLabelsX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLabelsX.Items.AddRange(new object[] {
            "None",
            "One Line",
            "Two Lines"});
            this.cbLabelsX.Location = new System.Drawing.Point(12, 36);
            this.cbLabelsX.Name = "cbLabelsX";
            this.cbLabelsX.Size = new System.Drawing.Size(212, 24);
            this.cbLabelsX.TabIndex = 0;
            this.cbLabelsX.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // gbGridLinesX
            // 
            this.gbGridLinesX.Controls.Add(this.cbxInterlacedX);
            this.gbGridLinesX.Controls.Add(this.cbGridLinesX);
            this.gbGridLinesX.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbGridLinesX.Location = new System.Drawing.Point(0, 208);
            this.gbGridLinesX.Name = "gbGridLinesX";
            this.gbGridLinesX.Size = new System.Drawing.Size(236, 99);
            this.gbGridLinesX.TabIndex = 2;
            this.gbGridLinesX.TabStop = false;
            this.gbGridLinesX.Text = "Grid lines  ";
            // 
            // cbxInterlacedX
            // 
            this.cbxInterlacedX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxInterlacedX.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbxInterlacedX.Location = new System.Drawing.Point(12, 68);
            this.cbxInterlacedX.Name = "cbxInterlacedX";
            this.cbxInterlacedX.Size = new System.Drawing.Size(212, 24);
            this.cbxInterlacedX.TabIndex = 1;
            this.cbxInterlacedX.Text = "Interlaced";
            this.cbxInterlacedX.Click += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // cbGridLinesX
            // 
            this.cbGridLinesX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbGridLinesX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGridLinesX.Items.AddRange(new object[] {
            "None",
            "Major",
            "All"});
            this.cbGridLinesX.Location = new System.Drawing.Point(12, 36);
            this.cbGridLinesX.Name = "cbGridLinesX";
            this.cbGridLinesX.Size = new System.Drawing.Size(212, 24);
            this.cbGridLinesX.TabIndex = 0;
            this.cbGridLinesX.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // gbTicksX
            // 
            this.gbTicksX.Controls.Add(this.udMinorCountX);
            this.gbTicksX.Controls.Add(this.lbMinorCountX);
            this.gbTicksX.Controls.Add(this.cbTicksX);
            this.gbTicksX.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTicksX.Location = new System.Drawing.Point(0, 104);
            this.gbTicksX.Name = "gbTicksX";
            this.gbTicksX.Size = new System.Drawing.Size(236, 104);
            this.gbTicksX.TabIndex = 1;
            this.gbTicksX.TabStop = false;
            this.gbTicksX.Text = "Ticks  ";
            // 
            // udMinorCountX
            // 
            this.udMinorCountX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udMinorCountX.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udMinorCountX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udMinorCountX.Location = new System.Drawing.Point(120, 68);
            this.udMinorCountX.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udMinorCountX.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udMinorCountX.Name = "udMinorCountX";
            this.udMinorCountX.Size = new System.Drawing.Size(104, 24);
            this.udMinorCountX.TabIndex = 2;
            this.udMinorCountX.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udMinorCountX.ValueChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // lbMinorCountX
            // 
            this.lbMinorCountX.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbMinorCountX.Location = new System.Drawing.Point(12, 69);
            this.lbMinorCountX.Name = "lbMinorCountX";
            this.lbMinorCountX.Size = new System.Drawing.Size(108, 21);
            this.lbMinorCountX.TabIndex = 1;
            this.lbMinorCountX.Text = "Minor count";
            this.lbMinorCountX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTicksX
            // 
            this.cbTicksX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTicksX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTicksX.Items.AddRange(new object[] {
            "None",
            "Major",
            "All"});
            this.cbTicksX.Location = new System.Drawing.Point(12, 36);
            this.cbTicksX.Name = "cbTicksX";
            this.cbTicksX.Size = new System.Drawing.Size(212, 24);
            this.cbTicksX.TabIndex = 0;
            this.cbTicksX.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // gbTitleX
            // 
            this.gbTitleX.Controls.Add(this.cbAligmentX);
            this.gbTitleX.Controls.Add(this.lbAligmentX);
            this.gbTitleX.Controls.Add(this.tbTitleX);
            this.gbTitleX.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTitleX.Location = new System.Drawing.Point(0, 0);
            this.gbTitleX.Name = "gbTitleX";
            this.gbTitleX.Size = new System.Drawing.Size(236, 104);
            this.gbTitleX.TabIndex = 0;
            this.gbTitleX.TabStop = false;
            this.gbTitleX.Text = "Title  ";
            // 
            // cbAligmentX
            // 
            this.cbAligmentX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAligmentX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAligmentX.Items.AddRange(new object[] {
            "Near",
            "Center",
            "Far"});
            this.cbAligmentX.Location = new System.Drawing.Point(120, 68);
            this.cbAligmentX.Name = "cbAligmentX";
            this.cbAligmentX.Size = new System.Drawing.Size(104, 24);
            this.cbAligmentX.TabIndex = 2;
            this.cbAligmentX.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // lbAligmentX
            // 
            this.lbAligmentX.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbAligmentX.Location = new System.Drawing.Point(12, 69);
            this.lbAligmentX.Name = "lbAligmentX";
            this.lbAligmentX.Size = new System.Drawing.Size(102, 20);
            this.lbAligmentX.TabIndex = 1;
            this.lbAligmentX.Text = "Aligment";
            this.lbAligmentX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTitleX
            // 
            this.tbTitleX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitleX.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbTitleX.Location = new System.Drawing.Point(12, 36);
            this.tbTitleX.Name = "tbTitleX";
            this.tbTitleX.Size = new System.Drawing.Size(212, 24);
            this.tbTitleX.TabIndex = 0;
            this.tbTitleX.TextChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // cbxReverseX
            // 
            this.cbxReverseX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxReverseX.Location = new System.Drawing.Point(16, 454);
            this.cbxReverseX.Name = "cbxReverseX";
            this.cbxReverseX.Size = new System.Drawing.Size(208, 24);
            this.cbxReverseX.TabIndex = 5;
            this.cbxReverseX.Text = "Reverse";
            this.cbxReverseX.Click += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // cbxVisibleX
            // 
            this.cbxVisibleX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxVisibleX.Location = new System.Drawing.Point(16, 427);
            this.cbxVisibleX.Name = "cbxVisibleX";
            this.cbxVisibleX.Size = new System.Drawing.Size(208, 24);
            this.cbxVisibleX.TabIndex = 4;
            this.cbxVisibleX.Text = "Visible";
            this.cbxVisibleX.Click += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // tpAxisY
            // 
            this.tpAxisY.Controls.Add(this.stiGroupLine3);
            this.tpAxisY.Controls.Add(this.gbLabelsY);
            this.tpAxisY.Controls.Add(this.gbGridLinesY);
            this.tpAxisY.Controls.Add(this.gbTicksY);
            this.tpAxisY.Controls.Add(this.gbTitleY);
            this.tpAxisY.Controls.Add(this.cbxReverseY);
            this.tpAxisY.Controls.Add(this.cbxVisibleY);
            this.tpAxisY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpAxisY.Location = new System.Drawing.Point(0, 34);
            this.tpAxisY.Name = "tpAxisY";
            this.tpAxisY.Size = new System.Drawing.Size(236, 515);
            this.tpAxisY.TabIndex = 1;
            this.tpAxisY.Text = "Axis Y";
            // 
            // stiGroupLine3
            // 
            this.stiGroupLine3.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiGroupLine3.Location = new System.Drawing.Point(0, 410);
            this.stiGroupLine3.Name = "stiGroupLine3";
            this.stiGroupLine3.Size = new System.Drawing.Size(236, 8);
            this.stiGroupLine3.TabIndex = 7;
            // 
            // gbLabelsY
            // 
            this.gbLabelsY.Controls.Add(this.udAngleY);
            this.gbLabelsY.Controls.Add(this.lbAngleY);
            this.gbLabelsY.Controls.Add(this.cbLabelsY);
            this.gbLabelsY.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbLabelsY.Location = new System.Drawing.Point(0, 307);
            this.gbLabelsY.Name = "gbLabelsY";
            this.gbLabelsY.Size = new System.Drawing.Size(236, 103);
            this.gbLabelsY.TabIndex = 3;
            this.gbLabelsY.TabStop = false;
            this.gbLabelsY.Text = "Labels  ";
            // 
            // udAngleY
            // 
            this.udAngleY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udAngleY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udAngleY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udAngleY.Location = new System.Drawing.Point(120, 68);
            this.udAngleY.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udAngleY.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udAngleY.Name = "udAngleY";
            this.udAngleY.Size = new System.Drawing.Size(104, 24);
            this.udAngleY.TabIndex = 2;
            this.udAngleY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udAngleY.ValueChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // lbAngleY
            // 
            this.lbAngleY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbAngleY.Location = new System.Drawing.Point(12, 70);
            this.lbAngleY.Name = "lbAngleY";
            this.lbAngleY.Size = new System.Drawing.Size(102, 20);
            this.lbAngleY.TabIndex = 1;
            this.lbAngleY.Text = "Angle";
            this.lbAngleY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLabelsY
            // 
            this.cbLabelsY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLabelsY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLabelsY.Items.AddRange(new object[] {
            "None",
            "One Line",
            "Two Lines"});
            this.cbLabelsY.Location = new System.Drawing.Point(12, 36);
            this.cbLabelsY.Name = "cbLabelsY";
            this.cbLabelsY.Size = new System.Drawing.Size(212, 24);
            this.cbLabelsY.TabIndex = 0;
            this.cbLabelsY.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // gbGridLinesY
            // 
            this.gbGridLinesY.Controls.Add(this.cbxInterlacedY);
            this.gbGridLinesY.Controls.Add(this.cbGridLinesY);
            this.gbGridLinesY.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbGridLinesY.Location = new System.Drawing.Point(0, 208);
            this.gbGridLinesY.Name = "gbGridLinesY";
            this.gbGridLinesY.Size = new System.Drawing.Size(236, 99);
            this.gbGridLinesY.TabIndex = 2;
            this.gbGridLinesY.TabStop = false;
            this.gbGridLinesY.Text = "Grid lines  ";
            // 
            // cbxInterlacedY
            // 
            this.cbxInterlacedY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxInterlacedY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbxInterlacedY.Location = new System.Drawing.Point(12, 68);
            this.cbxInterlacedY.Name = "cbxInterlacedY";
            this.cbxInterlacedY.Size = new System.Drawing.Size(188, 24);
            this.cbxInterlacedY.TabIndex = 1;
            this.cbxInterlacedY.Text = "Interlaced";
            this.cbxInterlacedY.Click += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // cbGridLinesY
            // 
            this.cbGridLinesY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbGridLinesY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGridLinesY.Items.AddRange(new object[] {
            "None",
            "Major",
            "All"});
            this.cbGridLinesY.Location = new System.Drawing.Point(12, 36);
            this.cbGridLinesY.Name = "cbGridLinesY";
            this.cbGridLinesY.Size = new System.Drawing.Size(212, 24);
            this.cbGridLinesY.TabIndex = 0;
            this.cbGridLinesY.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // gbTicksY
            // 
            this.gbTicksY.Controls.Add(this.udMinorCountY);
            this.gbTicksY.Controls.Add(this.lbMinorCountY);
            this.gbTicksY.Controls.Add(this.cbTicksY);
            this.gbTicksY.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTicksY.Location = new System.Drawing.Point(0, 104);
            this.gbTicksY.Name = "gbTicksY";
            this.gbTicksY.Size = new System.Drawing.Size(236, 104);
            this.gbTicksY.TabIndex = 1;
            this.gbTicksY.TabStop = false;
            this.gbTicksY.Text = "Ticks  ";
            // 
            // udMinorCountY
            // 
            this.udMinorCountY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udMinorCountY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udMinorCountY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udMinorCountY.Location = new System.Drawing.Point(120, 68);
            this.udMinorCountY.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udMinorCountY.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udMinorCountY.Name = "udMinorCountY";
            this.udMinorCountY.Size = new System.Drawing.Size(104, 24);
            this.udMinorCountY.TabIndex = 2;
            this.udMinorCountY.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udMinorCountY.ValueChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // lbMinorCountY
            // 
            this.lbMinorCountY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbMinorCountY.Location = new System.Drawing.Point(12, 69);
            this.lbMinorCountY.Name = "lbMinorCountY";
            this.lbMinorCountY.Size = new System.Drawing.Size(112, 20);
            this.lbMinorCountY.TabIndex = 1;
            this.lbMinorCountY.Text = "Minor count";
            this.lbMinorCountY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTicksY
            // 
            this.cbTicksY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTicksY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTicksY.Items.AddRange(new object[] {
            "None",
            "Major",
            "All"});
            this.cbTicksY.Location = new System.Drawing.Point(12, 36);
            this.cbTicksY.Name = "cbTicksY";
            this.cbTicksY.Size = new System.Drawing.Size(212, 24);
            this.cbTicksY.TabIndex = 0;
            this.cbTicksY.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // gbTitleY
            // 
            this.gbTitleY.Controls.Add(this.cbAligmentY);
            this.gbTitleY.Controls.Add(this.lbAligmentY);
            this.gbTitleY.Controls.Add(this.tbTitleY);
            this.gbTitleY.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTitleY.Location = new System.Drawing.Point(0, 0);
            this.gbTitleY.Name = "gbTitleY";
            this.gbTitleY.Size = new System.Drawing.Size(236, 104);
            this.gbTitleY.TabIndex = 0;
            this.gbTitleY.TabStop = false;
            this.gbTitleY.Text = "Title  ";
            // 
            // cbAligmentY
            // 
            this.cbAligmentY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAligmentY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAligmentY.Items.AddRange(new object[] {
            "Near",
            "Center",
            "Far"});
            this.cbAligmentY.Location = new System.Drawing.Point(120, 68);
            this.cbAligmentY.Name = "cbAligmentY";
            this.cbAligmentY.Size = new System.Drawing.Size(104, 24);
            this.cbAligmentY.TabIndex = 2;
            this.cbAligmentY.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // lbAligmentY
            // 
            this.lbAligmentY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbAligmentY.Location = new System.Drawing.Point(12, 69);
            this.lbAligmentY.Name = "lbAligmentY";
            this.lbAligmentY.Size = new System.Drawing.Size(102, 20);
            this.lbAligmentY.TabIndex = 1;
            this.lbAligmentY.Text = "Aligment";
            this.lbAligmentY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTitleY
            // 
            this.tbTitleY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitleY.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbTitleY.Location = new System.Drawing.Point(12, 36);
            this.tbTitleY.Name = "tbTitleY";
            this.tbTitleY.Size = new System.Drawing.Size(212, 24);
            this.tbTitleY.TabIndex = 0;
            this.tbTitleY.TextChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // cbxReverseY
            // 
            this.cbxReverseY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxReverseY.Location = new System.Drawing.Point(16, 454);
            this.cbxReverseY.Name = "cbxReverseY";
            this.cbxReverseY.Size = new System.Drawing.Size(208, 24);
            this.cbxReverseY.TabIndex = 5;
            this.cbxReverseY.Text = "Reverse";
            this.cbxReverseY.Click += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // cbxVisibleY
            // 
            this.cbxVisibleY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxVisibleY.Location = new System.Drawing.Point(16, 427);
            this.cbxVisibleY.Name = "cbxVisibleY";
            this.cbxVisibleY.Size = new System.Drawing.Size(208, 24);
            this.cbxVisibleY.TabIndex = 4;
            this.cbxVisibleY.Text = "Visible";
            this.cbxVisibleY.Click += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // wpLegend
            // 
            this.wpLegend.Controls.Add(this.scLegends);
            this.wpLegend.Controls.Add(this.tabControlLegend);
            this.wpLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpLegend.Location = new System.Drawing.Point(200, 0);
            this.wpLegend.Name = "wpLegend";
            this.wpLegend.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.wpLegend.Size = new System.Drawing.Size(556, 553);
            this.wpLegend.TabIndex = 1009;
            this.wpLegend.Text = "Legend";
            this.wpLegend.Visible = false;
            this.wpLegend.VisibleChanged += new System.EventHandler(this.wpLegend_VisibleChanged);
            // 
            // scLegends
            // 
            this.scLegends.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scLegends.Location = new System.Drawing.Point(2, 2);
            this.scLegends.Name = "scLegends";
            this.scLegends.ScrollHeight = 100;
            this.scLegends.ScrollWidth = 100;
            this.scLegends.Size = new System.Drawing.Size(315, 546);
            this.scLegends.TabIndex = 4;
            this.scLegends.Text = "stiScrollableControl1";
            this.scLegends.Paint += new System.Windows.Forms.PaintEventHandler(this.scLegend_Paint);
            // 
            // tabControlLegend
            // 
            this.tabControlLegend.Controls.Add(this.gbLegends);
            this.tabControlLegend.Dock = System.Windows.Forms.DockStyle.Right;
            this.tabControlLegend.DrawTitleSeparator = false;
            this.tabControlLegend.Location = new System.Drawing.Point(318, 2);
            this.tabControlLegend.Name = "tabControlLegend";
            this.tabControlLegend.Size = new System.Drawing.Size(236, 549);
            this.tabControlLegend.TabIndex = 3;
            // 
            // gbLegends
            // 
            this.gbLegends.Controls.Add(this.gbSpacing);
            this.gbLegends.Controls.Add(this.gbMarker);
            this.gbLegends.Controls.Add(this.gbDirection);
            this.gbLegends.Controls.Add(this.gbAligment);
            this.gbLegends.Controls.Add(this.cbxLegendVisible);
            this.gbLegends.Controls.Add(this.groupBoxTitle);
            this.gbLegends.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLegends.Location = new System.Drawing.Point(0, 34);
            this.gbLegends.Name = "gbLegends";
            this.gbLegends.Size = new System.Drawing.Size(236, 515);
            this.gbLegends.TabIndex = 3;
            this.gbLegends.Text = "Legend";
            // 
            // gbSpacing
            // 
            this.gbSpacing.Controls.Add(this.udVerticalSpacing);
            this.gbSpacing.Controls.Add(this.udHorizontalSpacing);
            this.gbSpacing.Controls.Add(this.lbVerticalSpacing);
            this.gbSpacing.Controls.Add(this.lbHorizontalSpacing);
            this.gbSpacing.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSpacing.Location = new System.Drawing.Point(0, 376);
            this.gbSpacing.Name = "gbSpacing";
            this.gbSpacing.Size = new System.Drawing.Size(236, 99);
            this.gbSpacing.TabIndex = 4;
            this.gbSpacing.TabStop = false;
            this.gbSpacing.Text = "Spacing  ";
            // 
            // udVerticalSpacing
            // 
            this.udVerticalSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udVerticalSpacing.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udVerticalSpacing.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udVerticalSpacing.Location = new System.Drawing.Point(144, 69);
            this.udVerticalSpacing.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udVerticalSpacing.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udVerticalSpacing.Name = "udVerticalSpacing";
            this.udVerticalSpacing.Size = new System.Drawing.Size(80, 24);
            this.udVerticalSpacing.TabIndex = 3;
            this.udVerticalSpacing.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udVerticalSpacing.ValueChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // udHorizontalSpacing
            // 
            this.udHorizontalSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udHorizontalSpacing.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udHorizontalSpacing.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udHorizontalSpacing.Location = new System.Drawing.Point(144, 36);
            this.udHorizontalSpacing.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udHorizontalSpacing.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udHorizontalSpacing.Name = "udHorizontalSpacing";
            this.udHorizontalSpacing.Size = new System.Drawing.Size(80, 24);
            this.udHorizontalSpacing.TabIndex = 1;
            this.udHorizontalSpacing.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udHorizontalSpacing.ValueChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // lbVerticalSpacing
            // 
            this.lbVerticalSpacing.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbVerticalSpacing.Location = new System.Drawing.Point(12, 69);
            this.lbVerticalSpacing.Name = "lbVerticalSpacing";
            this.lbVerticalSpacing.Size = new System.Drawing.Size(130, 20);
            this.lbVerticalSpacing.TabIndex = 2;
            this.lbVerticalSpacing.Text = "Vertical";
            this.lbVerticalSpacing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbHorizontalSpacing
            // 
            this.lbHorizontalSpacing.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHorizontalSpacing.Location = new System.Drawing.Point(12, 37);
            this.lbHorizontalSpacing.Name = "lbHorizontalSpacing";
            this.lbHorizontalSpacing.Size = new System.Drawing.Size(128, 20);
            this.lbHorizontalSpacing.TabIndex = 0;
            this.lbHorizontalSpacing.Text = "Horizontal";
            this.lbHorizontalSpacing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbMarker
            // 
            this.gbMarker.Controls.Add(this.udHeight);
            this.gbMarker.Controls.Add(this.udWidth);
            this.gbMarker.Controls.Add(this.lbHeight);
            this.gbMarker.Controls.Add(this.lbWidth);
            this.gbMarker.Controls.Add(this.cbxMarkerVisible);
            this.gbMarker.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbMarker.Location = new System.Drawing.Point(0, 247);
            this.gbMarker.Name = "gbMarker";
            this.gbMarker.Size = new System.Drawing.Size(236, 129);
            this.gbMarker.TabIndex = 3;
            this.gbMarker.TabStop = false;
            this.gbMarker.Text = "Marker  ";
            // 
            // udHeight
            // 
            this.udHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udHeight.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udHeight.Location = new System.Drawing.Point(144, 95);
            this.udHeight.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udHeight.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udHeight.Name = "udHeight";
            this.udHeight.Size = new System.Drawing.Size(80, 24);
            this.udHeight.TabIndex = 4;
            this.udHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udHeight.ValueChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // udWidth
            // 
            this.udWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.udWidth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.udWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udWidth.Location = new System.Drawing.Point(144, 62);
            this.udWidth.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.udWidth.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.udWidth.Name = "udWidth";
            this.udWidth.Size = new System.Drawing.Size(80, 24);
            this.udWidth.TabIndex = 2;
            this.udWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udWidth.ValueChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // lbHeight
            // 
            this.lbHeight.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHeight.Location = new System.Drawing.Point(12, 95);
            this.lbHeight.Name = "lbHeight";
            this.lbHeight.Size = new System.Drawing.Size(130, 20);
            this.lbHeight.TabIndex = 3;
            this.lbHeight.Text = "Height";
            this.lbHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbWidth
            // 
            this.lbWidth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbWidth.Location = new System.Drawing.Point(12, 62);
            this.lbWidth.Name = "lbWidth";
            this.lbWidth.Size = new System.Drawing.Size(130, 20);
            this.lbWidth.TabIndex = 1;
            this.lbWidth.Text = "Width";
            this.lbWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxMarkerVisible
            // 
            this.cbxMarkerVisible.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMarkerVisible.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbxMarkerVisible.Location = new System.Drawing.Point(12, 36);
            this.cbxMarkerVisible.Name = "cbxMarkerVisible";
            this.cbxMarkerVisible.Size = new System.Drawing.Size(212, 24);
            this.cbxMarkerVisible.TabIndex = 0;
            this.cbxMarkerVisible.Text = "Visible";
            this.cbxMarkerVisible.Click += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // gbDirection
            // 
            this.gbDirection.Controls.Add(this.cbDirection);
            this.gbDirection.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbDirection.Location = new System.Drawing.Point(0, 176);
            this.gbDirection.Name = "gbDirection";
            this.gbDirection.Size = new System.Drawing.Size(236, 71);
            this.gbDirection.TabIndex = 2;
            this.gbDirection.TabStop = false;
            this.gbDirection.Text = "Direction  ";
            // 
            // cbDirection
            // 
            this.cbDirection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDirection.Items.AddRange(new object[] {
            "LeftToRight",
            "RightToLeft",
            "TopToBottom",
            "BottomToTop"});
            this.cbDirection.Location = new System.Drawing.Point(12, 36);
            this.cbDirection.Name = "cbDirection";
            this.cbDirection.Size = new System.Drawing.Size(212, 24);
            this.cbDirection.TabIndex = 0;
            this.cbDirection.SelectedIndexChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // gbAligment
            // 
            this.gbAligment.Controls.Add(this.cbVerticalAligment);
            this.gbAligment.Controls.Add(this.cbHorizontalAligment);
            this.gbAligment.Controls.Add(this.lbVerticalAligment);
            this.gbAligment.Controls.Add(this.lbHorizontalAligment);
            this.gbAligment.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAligment.Location = new System.Drawing.Point(0, 72);
            this.gbAligment.Name = "gbAligment";
            this.gbAligment.Size = new System.Drawing.Size(236, 104);
            this.gbAligment.TabIndex = 1;
            this.gbAligment.TabStop = false;
            this.gbAligment.Text = "Aligment  ";
            // 
            // cbVerticalAligment
            // 
            this.cbVerticalAligment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbVerticalAligment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVerticalAligment.Items.AddRange(new object[] {
            "TopOutside",
            "Top",
            "Center",
            "Bottom",
            "BottomOutside"});
            this.cbVerticalAligment.Location = new System.Drawing.Point(104, 69);
            this.cbVerticalAligment.Name = "cbVerticalAligment";
            this.cbVerticalAligment.Size = new System.Drawing.Size(120, 24);
            this.cbVerticalAligment.TabIndex = 1;
            this.cbVerticalAligment.SelectedIndexChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // cbHorizontalAligment
            // 
            this.cbHorizontalAligment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbHorizontalAligment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHorizontalAligment.Items.AddRange(new object[] {
            "LeftOutside",
            "Left",
            "Center",
            "Right",
            "RightOutside"});
            this.cbHorizontalAligment.Location = new System.Drawing.Point(104, 36);
            this.cbHorizontalAligment.Name = "cbHorizontalAligment";
            this.cbHorizontalAligment.Size = new System.Drawing.Size(120, 24);
            this.cbHorizontalAligment.TabIndex = 0;
            this.cbHorizontalAligment.SelectedIndexChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // lbVerticalAligment
            // 
            this.lbVerticalAligment.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbVerticalAligment.Location = new System.Drawing.Point(12, 69);
            this.lbVerticalAligment.Name = "lbVerticalAligment";
            this.lbVerticalAligment.Size = new System.Drawing.Size(88, 21);
            this.lbVerticalAligment.TabIndex = 2;
            this.lbVerticalAligment.Text = "Vertical";
            this.lbVerticalAligment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbHorizontalAligment
            // 
            this.lbHorizontalAligment.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbHorizontalAligment.Location = new System.Drawing.Point(12, 36);
            this.lbHorizontalAligment.Name = "lbHorizontalAligment";
            this.lbHorizontalAligment.Size = new System.Drawing.Size(89, 21);
            this.lbHorizontalAligment.TabIndex = 1;
            this.lbHorizontalAligment.Text = "Horizontal";
            this.lbHorizontalAligment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxLegendVisible
            // 
            this.cbxLegendVisible.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxLegendVisible.Location = new System.Drawing.Point(20, 348);
            this.cbxLegendVisible.Name = "cbxLegendVisible";
            this.cbxLegendVisible.Size = new System.Drawing.Size(196, 24);
            this.cbxLegendVisible.TabIndex = 5;
            this.cbxLegendVisible.Text = "Visible";
            this.cbxLegendVisible.Click += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // groupBoxTitle
            // 
            this.groupBoxTitle.Controls.Add(this.tbLegendTitle);
            this.groupBoxTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxTitle.Location = new System.Drawing.Point(0, 0);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.Size = new System.Drawing.Size(236, 72);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            this.groupBoxTitle.Text = "Direction  ";
            // 
            // tbLegendTitle
            // 
            this.tbLegendTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLegendTitle.Location = new System.Drawing.Point(12, 36);
            this.tbLegendTitle.Name = "tbLegendTitle";
            this.tbLegendTitle.Size = new System.Drawing.Size(212, 24);
            this.tbLegendTitle.TabIndex = 0;
            this.tbLegendTitle.TextChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // dcArgument
            // 
            this.dcArgument.AllowDBNull = false;
            this.dcArgument.ColumnName = "Argument";
            this.dcArgument.DefaultValue = "";
            // 
            // dcValue
            // 
            this.dcValue.ColumnName = "Value";
            this.dcValue.DataType = typeof(double);
            this.dcValue.DefaultValue = 0D;
            // 
            // dcEndValue
            // 
            this.dcEndValue.ColumnName = "End Value";
            this.dcEndValue.DataType = typeof(double);
            this.dcEndValue.DefaultValue = 1D;
            // 
            // dcOpenValue
            // 
            this.dcOpenValue.ColumnName = "Open Value";
            this.dcOpenValue.DataType = typeof(double);
            this.dcOpenValue.DefaultValue = 2D;
            // 
            // dcCloseValue
            // 
            this.dcCloseValue.ColumnName = "Close Value";
            this.dcCloseValue.DataType = typeof(double);
            this.dcCloseValue.DefaultValue = 3D;
            // 
            // dcHighValue
            // 
            this.dcHighValue.ColumnName = "High Value";
            this.dcHighValue.DataType = typeof(double);
            this.dcHighValue.DefaultValue = 4D;
            // 
            // dcLowValue
            // 
            this.dcLowValue.ColumnName = "Low Value";
            this.dcLowValue.DataType = typeof(double);
            this.dcLowValue.DefaultValue = 5D;
            // 
            // dsPoints
            // 
            this.dsPoints.DataSetName = "NewDataSet";
            this.dsPoints.Locale = new System.Globalization.CultureInfo("ru-RU");
            this.dsPoints.Tables.AddRange(new System.Data.DataTable[] {
            this.dtPoints});
            // 
            // panelSeries
            // 
            this.panelSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panelSeries.Controls.Add(this.lbSeries);
            this.panelSeries.Location = new System.Drawing.Point(5, 44);
            this.panelSeries.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.panelSeries.Name = "panelSeries";
            this.panelSeries.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.panelSeries.Size = new System.Drawing.Size(217, 505);
            this.panelSeries.TabIndex = 81;
            // 
            // StiChartEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 623);
            this.Controls.Add(this.Wizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiChartEditorForm";
            this.Padding = new System.Windows.Forms.Padding(12, 12, 12, 0);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select container for clone";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.This_FormClosing);
            this.Shown += new System.EventHandler(this.Wizard_ChangeSelected);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.Wizard.ResumeLayout(false);
            this.wpChartType.ResumeLayout(false);
            this.wpStyle.ResumeLayout(false);
            this.wpSeriesData.ResumeLayout(false);
            this.stiTabControl1.ResumeLayout(false);
            this.tabPageDataColumns.ResumeLayout(false);
            this.tabPageListOfValues.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtPoints)).EndInit();
            this.tbTool.ResumeLayout(false);
            this.wpLabels.ResumeLayout(false);
            this.gbLabels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udLabelsAngle)).EndInit();
            this.wpAxes.ResumeLayout(false);
            this.tcAxes.ResumeLayout(false);
            this.tpAxisX.ResumeLayout(false);
            this.gbLabelsX.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udAngleX)).EndInit();
            this.gbGridLinesX.ResumeLayout(false);
            this.gbTicksX.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udMinorCountX)).EndInit();
            this.gbTitleX.ResumeLayout(false);
            this.tpAxisY.ResumeLayout(false);
            this.gbLabelsY.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udAngleY)).EndInit();
            this.gbGridLinesY.ResumeLayout(false);
            this.gbTicksY.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udMinorCountY)).EndInit();
            this.gbTitleY.ResumeLayout(false);
            this.wpLegend.ResumeLayout(false);
            this.tabControlLegend.ResumeLayout(false);
            this.gbLegends.ResumeLayout(false);
            this.gbSpacing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udVerticalSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udHorizontalSpacing)).EndInit();
            this.gbMarker.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).EndInit();
            this.gbDirection.ResumeLayout(false);
            this.gbAligment.ResumeLayout(false);
            this.groupBoxTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsPoints)).EndInit();
            this.panelSeries.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
