/*
 * A modal Windows Forms dialog that edits the series list of one chart. The constructor builds the
 * controls, loads saved layout, fills a tree with one node per series and tags each add-menu
 * button with the series class it creates. Each tree node carries its series in Tag, which links
 * the tree, the property grid and the chart. Add, remove, move and wizard handlers change
 * chart.Series directly and then rebuild or adjust the tree to match. UpdateState sets which
 * toolbar buttons can act, and closing saves the form settings and the tree width.
 */
namespace Stimulsoft.Report.Chart.Design
{
    #region Using
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Controls;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Report.Help;

    using Stimulsoft.Controls.Win.DotNetBar;
    using Stimulsoft.Report.Design.PropertyGrid;
    using Stimulsoft.Report.Win;
    #endregion

    /// <summary>
    /// Edits act on the chart object passed in as they happen: handlers change chart.Series, and
    /// the property grid edits the selected series in place.
    /// </summary>
    public class StiSeriesEditorForm : Form
    {
        #region Fields
        /// <summary>
        /// The chart whose Series collection the form reads and changes. It is set in the
        /// constructor before Build, which reads its Series.
        /// </summary>
        private StiChart chart;
        private System.ComponentModel.IContainer components;
        private ButtonItem tbClose;
        /// <summary>
        /// Shows whatever object the selected tree node holds in Tag, which is one series.
        /// </summary>
        public StiReportPropertyGrid PropertyGrid;
        private Stimulsoft.Controls.Win.DotNetBar.Bar stiToolBar1;
        private ButtonItem tbDown;
        private ButtonItem tbUp;
        private ButtonItem tbRemove;
        /// <summary>
        /// Holds only top-level nodes, one per series, in the same order as chart.Series. The move
        /// and remove handlers depend on that order match.
        /// </summary>
        private StiTreeView tvChart;
        /// <summary>
        /// Drop-down of category buttons, each holding type buttons whose Tag is the series Type
        /// set in the constructor.
        /// </summary>
        private ButtonItem tbAddSeries;
        private ButtonItem toolButtonRunChartWizard;
        private ButtonItem categoryClusteredColumn;
        private ButtonItem categoryLine;
        private ButtonItem typeClusteredColumn;
        private ButtonItem typeStackedColumn;
        private ButtonItem typeFullStackedColumn;
        private ButtonItem typeLine;
        private ButtonItem typeStackedLine;
        private ButtonItem typeFullStackedLine;
        private ButtonItem typeSteppedLine;
        private ButtonItem typeSpline;
        private ButtonItem typeStackedSpline;
        private ButtonItem typeFullStackedSpline;
        private ButtonItem categoryArea;
        private ButtonItem typeArea;
        private ButtonItem typeStackedArea;
        private ButtonItem typeFullStackedArea;
        private ButtonItem typeGantt;
        private ButtonItem typeSteppedArea;
        private ButtonItem categoryPie;
        private ButtonItem typeDoughnut;
        private ButtonItem categoryClusteredBar;
        private ButtonItem typeClusteredBar;
        private ButtonItem typeStackedBar;
        private ButtonItem typeFullStackedBar;
        private ButtonItem categoryScatter;
        private ButtonItem typeSplineArea;
        private ButtonItem typeStackedSplineArea;
        private ButtonItem typeFullStackedSplineArea;
        private ButtonItem typeScatter;
        private ButtonItem typeScatterLine;
        private ButtonItem typeScatterSpline;
        private ButtonItem typePie;
        private ButtonItem categoryFunnel;
        private ButtonItem categoryOther;
        private ButtonItem typeBubble;
        private ButtonItem typeFunnel;
        private ButtonItem typeFunnelWeightedSlices;
        private ButtonItem categoryRadar;
        private ButtonItem typeRadarPoint;
        private ButtonItem typeRadarLine;
        private ButtonItem typeRadarArea;
        private ButtonItem categoryRange;
        private ButtonItem typeRange;
        private ButtonItem typeSplineRange;
        private ButtonItem typeSteppedRange;
        private ButtonItem typeRangeBar;
        private ButtonItem categoryFinancial; 
        private ButtonItem typeCandlestick;
        private ButtonItem typeStock; 
        private ExpandableSplitter splitter1;
        #endregion
        
        /// <summary>
        /// The order matters: controls exist first, then images and texts, then saved settings,
        /// then the tree contents and button states, and the type tags last.
        /// </summary>
        public StiSeriesEditorForm(StiChart chart)
        {
            this.InitializeComponent();

            // When a designer hosts the form, setup stops after the controls are created, so
            // settings and the chart are not touched.
            if (DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.InitImageOffice2013();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            // Build and the add-menu popup both read this field, so it must be set before they
            // run.
            this.chart = chart;
            this.Localize();
            // Settings are loaded before any saved value is read. The width lookup then falls back
            // to the designer width (264) if the key "Spl1" was never saved.
            StiSettings.Load();
            StiFormSettings.Load(this);

            // Restores the tree panel width written under "Spl1" when the form closed last time.
            this.tvChart.Width = StiSettings.GetInt("StiSeriesEditorForm", "Spl1", this.tvChart.Width);

            this.PropertyGrid.SetStandardPropertyTabs();
            this.PropertyGrid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;

            // Build leaves nothing selected, so UpdateState disables Up and Down. It enables
            // Remove only when the chart already has series.
            this.Build();

            this.UpdateState();
            
            this.Icon = StiAppIcons.GetDesignerIcon();

            //series type tags
            typeArea.Tag = typeof(StiAreaSeries);
            // The Tag is the only link between a menu item and a series class. OnSeriesAddClick
            // creates the series from it, and tbAddSeries_PopupOpen compares it with the chart
            // area's allowed types.
            typeBubble.Tag = typeof(StiBubbleSeries);
            typeClusteredBar.Tag = typeof(StiClusteredBarSeries);
            typeClusteredColumn.Tag = typeof(StiClusteredColumnSeries);
            typeDoughnut.Tag = typeof(StiDoughnutSeries);
            typeFullStackedArea.Tag = typeof(StiFullStackedAreaSeries);
            typeFullStackedBar.Tag = typeof(StiFullStackedBarSeries);
            typeFullStackedColumn.Tag = typeof(StiFullStackedColumnSeries);
            typeFullStackedLine.Tag = typeof(StiFullStackedLineSeries);
            typeFullStackedSpline.Tag = typeof(StiFullStackedSplineSeries);
            typeFullStackedSplineArea.Tag = typeof(StiFullStackedSplineAreaSeries);
            typeFunnel.Tag = typeof(StiFunnelSeries);
            typeFunnelWeightedSlices.Tag = typeof(StiFunnelWeightedSlicesSeries);
            typeCandlestick.Tag = typeof(StiCandlestickSeries);
            typeGantt.Tag = typeof(StiGanttSeries);
            typeLine.Tag = typeof(StiLineSeries);
            typePie.Tag = typeof(StiPieSeries);
            typeRadarPoint.Tag = typeof(StiRadarPointSeries);
            typeRadarLine.Tag = typeof(StiRadarLineSeries);
            typeRadarArea.Tag = typeof(StiRadarAreaSeries);
            typeRange.Tag = typeof(StiRangeSeries);
            typeRangeBar.Tag = typeof(StiRangeBarSeries);
            typeScatter.Tag = typeof(StiScatterSeries);
            typeScatterLine.Tag = typeof(StiScatterLineSeries);
            typeScatterSpline.Tag = typeof(StiScatterSplineSeries);
            typeSpline.Tag = typeof(StiSplineSeries);
            typeSplineArea.Tag = typeof(StiSplineAreaSeries);
            typeSplineRange.Tag = typeof(StiSplineRangeSeries);
            typeStackedArea.Tag = typeof(StiStackedAreaSeries);
            typeStackedBar.Tag = typeof(StiStackedBarSeries);
            typeStackedColumn.Tag = typeof(StiStackedColumnSeries);
            typeStackedLine.Tag = typeof(StiStackedLineSeries);
            typeStackedSpline.Tag = typeof(StiStackedSplineSeries);
            typeStackedSplineArea.Tag = typeof(StiStackedSplineAreaSeries);
            typeSteppedArea.Tag = typeof(StiSteppedAreaSeries);
            typeSteppedLine.Tag = typeof(StiSteppedLineSeries);
            typeSteppedRange.Tag = typeof(StiSteppedRangeSeries);
            typeStock.Tag = typeof(StiStockSeries);

            // Runs last so the style covers every control after its images and texts are set.
            StiGuiHelper.ApplyStyle(this);
        }
        /// <summary>
        /// Frees the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates and lays out the controls and wires every type button's Click to
        /// OnSeriesAddClick. The Fill property grid is added first, so docking gives it the space
        /// left after the toolbar, tree and splitter. KeyPreview lets the form see Escape before
        /// the focused child does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiSeriesEditorForm));
            this.tvChart = new StiTreeView();
            this.categoryClusteredColumn = new ButtonItem();
            this.typeClusteredColumn = new ButtonItem();
            this.typeStackedColumn = new ButtonItem();
            this.typeFullStackedColumn = new ButtonItem();
            this.categoryLine = new ButtonItem();
            this.typeLine = new ButtonItem();
            this.typeStackedLine = new ButtonItem();
            this.typeFullStackedLine = new ButtonItem();
            this.typeSpline = new ButtonItem();
            this.typeStackedSpline = new ButtonItem();
            this.typeFullStackedSpline = new ButtonItem();
            this.typeSteppedLine = new ButtonItem();
            this.categoryArea = new ButtonItem();
            this.typeArea = new ButtonItem();
            this.typeStackedArea = new ButtonItem();
            this.typeFullStackedArea = new ButtonItem();
            this.typeSplineArea = new ButtonItem();
            this.typeStackedSplineArea = new ButtonItem();
            this.typeFullStackedSplineArea = new ButtonItem();
            this.typeSteppedArea = new ButtonItem();
            this.categoryRange = new ButtonItem();
            this.typeRange = new ButtonItem();
            this.typeSplineRange = new ButtonItem();
            this.typeSteppedRange = new ButtonItem();
            this.typeRangeBar = new ButtonItem();
            this.categoryClusteredBar = new ButtonItem();
            this.typeClusteredBar = new ButtonItem();
            this.typeStackedBar = new ButtonItem();
            this.typeFullStackedBar = new ButtonItem();
            this.categoryScatter = new ButtonItem();
            this.typeScatter = new ButtonItem();
            this.typeScatterLine = new ButtonItem();
            this.typeScatterSpline = new ButtonItem();
            this.categoryPie = new ButtonItem();
            this.typePie = new ButtonItem();
            this.categoryRadar = new ButtonItem();
            this.typeRadarPoint = new ButtonItem();
            this.typeRadarLine = new ButtonItem();
            this.typeRadarArea = new ButtonItem();
            this.categoryFinancial = new ButtonItem();
            this.typeCandlestick = new ButtonItem();
            this.typeStock = new ButtonItem();
            this.categoryFunnel = new ButtonItem();
            this.categoryOther = new ButtonItem();
            this.typeFunnel = new ButtonItem();
            this.typeFunnelWeightedSlices = new ButtonItem();
            this.typeGantt = new ButtonItem();
            this.typeDoughnut = new ButtonItem();
            this.typeBubble = new ButtonItem();
            this.tbRemove = new ButtonItem();
            this.tbUp = new ButtonItem();
            this.tbDown = new ButtonItem();
            this.toolButtonRunChartWizard = new ButtonItem();
            this.tbClose = new ButtonItem();
            this.splitter1 = new Stimulsoft.Controls.Win.DotNetBar.ExpandableSplitter();
            this.PropertyGrid = new Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid();
            this.stiToolBar1 = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.tbAddSeries = new ButtonItem();

            ((System.ComponentModel.ISupportInitialize)(this.stiToolBar1)).BeginInit();
            this.SuspendLayout();


            this.tvChart.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvChart_AfterSelect);
            this.tvChart.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvChart.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvChart.HideSelection = false;
            this.tvChart.Location = new System.Drawing.Point(0, 25);
            this.tvChart.Name = "tvChart";
            this.tvChart.Size = new System.Drawing.Size(264, 404);
            this.tvChart.TabIndex = 6;
            // 
            // categoryClusteredColumn
            // 
            this.categoryClusteredColumn.Image = ((System.Drawing.Image)(resources.GetObject("categoryClusteredColumn.Image")));
            this.categoryClusteredColumn.Name = "categoryClusteredColumn";
            this.categoryClusteredColumn.PopupPositionAdjusted = false;
            this.categoryClusteredColumn.SubItems.AddRange(new ButtonItem[] {
                this.typeClusteredColumn,
                this.typeStackedColumn,
                this.typeFullStackedColumn});
            this.categoryClusteredColumn.Text = "Clustered Column";
            // 
            // typeClusteredColumn
            // 
            this.typeClusteredColumn.ButtonStyle = eButtonStyle.ImageAndText;
            this.typeClusteredColumn.Image = ((System.Drawing.Image)(resources.GetObject("typeClusteredColumn.Image")));
            this.typeClusteredColumn.Name = "typeClusteredColumn";
            this.typeClusteredColumn.PopupPositionAdjusted = false;
            this.typeClusteredColumn.Text = "Clustered Column";
            this.typeClusteredColumn.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeStackedColumn
            // 
            this.typeStackedColumn.ButtonStyle = eButtonStyle.ImageAndText;
            this.typeStackedColumn.Image = ((System.Drawing.Image)(resources.GetObject("typeStackedColumn.Image")));
            this.typeStackedColumn.Name = "typeStackedColumn";
            this.typeStackedColumn.PopupPositionAdjusted = false;
            this.typeStackedColumn.Text = "Stacked Column";
            this.typeStackedColumn.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeFullStackedColumn
            // 
            this.typeFullStackedColumn.ButtonStyle = eButtonStyle.ImageAndText;
            this.typeFullStackedColumn.Image = ((System.Drawing.Image)(resources.GetObject("typeFullStackedColumn.Image")));
            this.typeFullStackedColumn.Name = "typeFullStackedColumn";
            this.typeFullStackedColumn.PopupPositionAdjusted = false;
            this.typeFullStackedColumn.Text = "Full Stacked Column";
            this.typeFullStackedColumn.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryLine
            // 
            this.categoryLine.Image = ((System.Drawing.Image)(resources.GetObject("categoryLine.Image")));
            this.categoryLine.Name = "categoryLine";
            this.categoryLine.PopupPositionAdjusted = false;
            this.categoryLine.SubItems.AddRange(new ButtonItem[] {
                this.typeLine,
                this.typeStackedLine,
                this.typeFullStackedLine,
                this.typeSpline,
                this.typeStackedSpline,
                this.typeFullStackedSpline,
                this.typeSteppedLine});
            this.categoryLine.Text = "Line";
            // 
            // typeLine
            // 
            this.typeLine.ButtonStyle = eButtonStyle.ImageAndText;
            this.typeLine.Image = ((System.Drawing.Image)(resources.GetObject("typeLine.Image")));
            this.typeLine.Name = "typeLine";
            this.typeLine.PopupPositionAdjusted = false;
            this.typeLine.Text = "Line";
            this.typeLine.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeStackedLine
            // 
            this.typeStackedLine.ButtonStyle = eButtonStyle.ImageAndText;
            this.typeStackedLine.Image = ((System.Drawing.Image)(resources.GetObject("typeStackedLine.Image")));
            this.typeStackedLine.Name = "typeStackedLine";
            this.typeStackedLine.PopupPositionAdjusted = false;
            this.typeStackedLine.Text = "Stacked Line";
            this.typeStackedLine.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeFullStackedLine
            // 
            this.typeFullStackedLine.ButtonStyle = eButtonStyle.ImageAndText;
            this.typeFullStackedLine.Image = ((System.Drawing.Image)(resources.GetObject("typeFullStackedLine.Image")));
            this.typeFullStackedLine.Name = "typeFullStackedLine";
            this.typeFullStackedLine.PopupPositionAdjusted = false;
            this.typeFullStackedLine.Text = "Full Stacked Line";
            this.typeFullStackedLine.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeSpline
            // 
            this.typeSpline.BeginGroup = true;
            this.typeSpline.Image = ((System.Drawing.Image)(resources.GetObject("typeSpline.Image")));
            this.typeSpline.Name = "typeSpline";
            this.typeSpline.PopupPositionAdjusted = false;
            this.typeSpline.Text = "Spline";
            this.typeSpline.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeStackedSpline
            // 
            this.typeStackedSpline.Image = ((System.Drawing.Image)(resources.GetObject("typeStackedSpline.Image")));
            this.typeStackedSpline.Name = "typeStackedSpline";
            this.typeStackedSpline.PopupPositionAdjusted = false;
            this.typeStackedSpline.Text = "Stacked Spline";
            this.typeStackedSpline.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeFullStackedSpline
            // 
            this.typeFullStackedSpline.Image = ((System.Drawing.Image)(resources.GetObject("typeFullStackedSpline.Image")));
            this.typeFullStackedSpline.Name = "typeFullStackedSpline";
            this.typeFullStackedSpline.PopupPositionAdjusted = false;
            this.typeFullStackedSpline.Text = "Full-Stacked Spline";
            this.typeFullStackedSpline.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeSteppedLine
            // 
            this.typeSteppedLine.BeginGroup = true;
            this.typeSteppedLine.Image = ((System.Drawing.Image)(resources.GetObject("typeSteppedLine.Image")));
            this.typeSteppedLine.Name = "typeSteppedLine";
            this.typeSteppedLine.PopupPositionAdjusted = false;
            this.typeSteppedLine.Text = "Stepped Line";
            this.typeSteppedLine.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryArea
            // 
            this.categoryArea.Image = ((System.Drawing.Image)(resources.GetObject("categoryArea.Image")));
            this.categoryArea.Name = "categoryArea";
            this.categoryArea.PopupPositionAdjusted = true;
            this.categoryArea.SubItems.AddRange(new ButtonItem[] {
                this.typeArea,
                this.typeStackedArea,
                this.typeFullStackedArea,
                this.typeSplineArea,
                this.typeStackedSplineArea,
                this.typeFullStackedSplineArea,
                this.typeSteppedArea});
            this.categoryArea.Text = "Area";
            // 
            // typeArea
            // 
            this.typeArea.Image = ((System.Drawing.Image)(resources.GetObject("typeArea.Image")));
            this.typeArea.Name = "typeArea";
            this.typeArea.PopupPositionAdjusted = false;
            this.typeArea.Text = "Area";
            this.typeArea.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeStackedArea
            // 
            this.typeStackedArea.Image = ((System.Drawing.Image)(resources.GetObject("typeStackedArea.Image")));
            this.typeStackedArea.Name = "typeStackedArea";
            this.typeStackedArea.PopupPositionAdjusted = false;
            this.typeStackedArea.Text = "Stacked Area";
            this.typeStackedArea.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeFullStackedArea
            // 
            this.typeFullStackedArea.Image = ((System.Drawing.Image)(resources.GetObject("typeFullStackedArea.Image")));
            this.typeFullStackedArea.Name = "typeFullStackedArea";
            this.typeFullStackedArea.PopupPositionAdjusted = false;
            this.typeFullStackedArea.Text = "Full-Stacked Area";
            this.typeFullStackedArea.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeSplineArea
            // 
            this.typeSplineArea.BeginGroup = true;
            this.typeSplineArea.Image = ((System.Drawing.Image)(resources.GetObject("typeSplineArea.Image")));
            this.typeSplineArea.Name = "typeSplineArea";
            this.typeSplineArea.PopupPositionAdjusted = false;
            this.typeSplineArea.Text = "Spline Area";
            this.typeSplineArea.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeStackedSplineArea
            // 
            this.typeStackedSplineArea.Image = ((System.Drawing.Image)(resources.GetObject("typeStackedSplineArea.Image")));
            this.typeStackedSplineArea.Name = "typeStackedSplineArea";
            this.typeStackedSplineArea.PopupPositionAdjusted = false;
            this.typeStackedSplineArea.Text = "Stacked Spline Area";
            this.typeStackedSplineArea.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeFullStackedSplineArea
            // 
            this.typeFullStackedSplineArea.Image = ((System.Drawing.Image)(resources.GetObject("typeFullStackedSplineArea.Image")));
            this.typeFullStackedSplineArea.Name = "typeFullStackedSplineArea";
            this.typeFullStackedSplineArea.PopupPositionAdjusted = false;
            this.typeFullStackedSplineArea.Text = "Full-Stacked Spline Area";
            this.typeFullStackedSplineArea.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeSteppedArea
            // 
            this.typeSteppedArea.BeginGroup = true;
            this.typeSteppedArea.Image = ((System.Drawing.Image)(resources.GetObject("typeSteppedArea.Image")));
            this.typeSteppedArea.Name = "typeSteppedArea";
            this.typeSteppedArea.PopupPositionAdjusted = false;
            this.typeSteppedArea.Text = "Stepped Area";
            this.typeSteppedArea.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryRange
            // 
            this.categoryRange.Image = ((System.Drawing.Image)(resources.GetObject("categoryRange.Image")));
            this.categoryRange.Name = "categoryRange";
            this.categoryRange.PopupPositionAdjusted = true;
            this.categoryRange.SubItems.AddRange(new ButtonItem[] {
                this.typeRange,
                this.typeSplineRange,
                this.typeSteppedRange,
                this.typeRangeBar});
            this.categoryRange.Text = "Range";
            // 
            // typeRange
            // 
            this.typeRange.Image = ((System.Drawing.Image)(resources.GetObject("typeRange.Image")));
            this.typeRange.Name = "typeRange";
            this.typeRange.PopupPositionAdjusted = false;
            this.typeRange.Text = "Line Range";
            this.typeRange.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeSplineRange
            // 
            this.typeSplineRange.Image = ((System.Drawing.Image)(resources.GetObject("typeSplineRange.Image")));
            this.typeSplineRange.Name = "typeSplineRange";
            this.typeSplineRange.PopupPositionAdjusted = false;
            this.typeSplineRange.Text = "Spline Range";
            this.typeSplineRange.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeSteppedRange
            // 
            this.typeSteppedRange.Image = ((System.Drawing.Image)(resources.GetObject("typeSteppedRange.Image")));
            this.typeSteppedRange.Name = "typeSteppedRange";
            this.typeSteppedRange.PopupPositionAdjusted = false;
            this.typeSteppedRange.Text = "Stepped Range";
            this.typeSteppedRange.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeRangeBar
            // 
            this.typeRangeBar.Image = ((System.Drawing.Image)(resources.GetObject("typeRangeBar.Image")));
            this.typeRangeBar.Name = "typeRangeBar";
            this.typeRangeBar.PopupPositionAdjusted = false;
            this.typeRangeBar.Text = "Range Bar";
            this.typeRangeBar.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryClusteredBar
            // 
            this.categoryClusteredBar.Image = ((System.Drawing.Image)(resources.GetObject("categoryClusteredBar.Image")));
            this.categoryClusteredBar.Name = "categoryClusteredBar";
            this.categoryClusteredBar.PopupPositionAdjusted = false;
            this.categoryClusteredBar.SubItems.AddRange(new ButtonItem[] {
                this.typeClusteredBar,
                this.typeStackedBar,
                this.typeFullStackedBar});
            this.categoryClusteredBar.Text = "Clustered Bar";
            // 
            // typeClusteredBar
            // 
            this.typeClusteredBar.Image = ((System.Drawing.Image)(resources.GetObject("typeClusteredBar.Image")));
            this.typeClusteredBar.Name = "typeClusteredBar";
            this.typeClusteredBar.PopupPositionAdjusted = false;
            this.typeClusteredBar.Text = "Clustered Bar";
            this.typeClusteredBar.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeStackedBar
            // 
            this.typeStackedBar.Image = ((System.Drawing.Image)(resources.GetObject("typeStackedBar.Image")));
            this.typeStackedBar.Name = "typeStackedBar";
            this.typeStackedBar.PopupPositionAdjusted = false;
            this.typeStackedBar.Text = "Stacked Bar";
            this.typeStackedBar.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeFullStackedBar
            // 
            this.typeFullStackedBar.Image = ((System.Drawing.Image)(resources.GetObject("typeFullStackedBar.Image")));
            this.typeFullStackedBar.Name = "typeFullStackedBar";
            this.typeFullStackedBar.PopupPositionAdjusted = false;
            this.typeFullStackedBar.Text = "Full-Stacked Bar";
            this.typeFullStackedBar.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryScatter
            // 
            this.categoryScatter.Image = ((System.Drawing.Image)(resources.GetObject("categoryScatter.Image")));
            this.categoryScatter.Name = "categoryScatter";
            this.categoryScatter.PopupPositionAdjusted = false;
            this.categoryScatter.SubItems.AddRange(new ButtonItem[] {
                this.typeScatter,
                this.typeScatterLine,
                this.typeScatterSpline});
            this.categoryScatter.Text = "Scatter";
            // 
            // typeScatter
            // 
            this.typeScatter.Image = ((System.Drawing.Image)(resources.GetObject("typeScatter.Image")));
            this.typeScatter.Name = "typeScatter";
            this.typeScatter.PopupPositionAdjusted = false;
            this.typeScatter.Text = "Scatter";
            this.typeScatter.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeScatterLine
            // 
            this.typeScatterLine.Image = ((System.Drawing.Image)(resources.GetObject("typeScatterLine.Image")));
            this.typeScatterLine.Name = "typeScatterLine";
            this.typeScatterLine.PopupPositionAdjusted = false;
            this.typeScatterLine.Text = "Scatter Line";
            this.typeScatterLine.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeScatterSpline
            // 
            this.typeScatterSpline.Image = ((System.Drawing.Image)(resources.GetObject("typeScatterSpline.Image")));
            this.typeScatterSpline.Name = "typeScatterSpline";
            this.typeScatterSpline.PopupPositionAdjusted = false;
            this.typeScatterSpline.Text = "Scatter Spline";
            this.typeScatterSpline.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryPie
            // 
            this.categoryPie.Image = ((System.Drawing.Image)(resources.GetObject("categoryPie.Image")));
            this.categoryPie.Name = "categoryPie";
            this.categoryPie.PopupPositionAdjusted = false;
            this.categoryPie.SubItems.AddRange(new ButtonItem[] {
                this.typePie});
            this.categoryPie.Text = "Pie";
            // 
            // typePie
            // 
            this.typePie.Image = ((System.Drawing.Image)(resources.GetObject("typePie.Image")));
            this.typePie.Name = "typePie";
            this.typePie.PopupPositionAdjusted = false;
            this.typePie.Text = "Pie";
            this.typePie.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryRadar
            // 
            this.categoryRadar.Image = ((System.Drawing.Image)(resources.GetObject("categoryRadar.Image")));
            this.categoryRadar.Name = "categoryRadar";
            this.categoryRadar.PopupPositionAdjusted = false;
            this.categoryRadar.SubItems.AddRange(new ButtonItem[] {
                this.typeRadarPoint,
                this.typeRadarLine,
                this.typeRadarArea});
            this.categoryRadar.Text = "Radar";
            // 
            // typeRadarPoint
            // 
            this.typeRadarPoint.Image = ((System.Drawing.Image)(resources.GetObject("typeRadarPoint.Image")));
            this.typeRadarPoint.Name = "typeRadarPoint";
            this.typeRadarPoint.PopupPositionAdjusted = false;
            this.typeRadarPoint.Text = "Radar Point";
            this.typeRadarPoint.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeRadarLine
            // 
            this.typeRadarLine.Image = ((System.Drawing.Image)(resources.GetObject("typeRadarLine.Image")));
            this.typeRadarLine.Name = "typeRadarLine";
            this.typeRadarLine.PopupPositionAdjusted = false;
            this.typeRadarLine.Text = "Radar Line";
            this.typeRadarLine.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeRadarArea
            // 
            this.typeRadarArea.Image = ((System.Drawing.Image)(resources.GetObject("typeRadarArea.Image")));
            this.typeRadarArea.Name = "typeRadarArea";
            this.typeRadarArea.PopupPositionAdjusted = false;
            this.typeRadarArea.Text = "Radar Area";
            this.typeRadarArea.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryFunnel
            // 
            this.categoryFunnel.Image = ((System.Drawing.Image)(resources.GetObject("typeFunnel.Image")));
            this.categoryFunnel.Name = "categoryFunnel";
            this.categoryFunnel.PopupPositionAdjusted = false;
            this.categoryFunnel.SubItems.AddRange(new ButtonItem[] {
                this.typeFunnel,
                this.typeFunnelWeightedSlices});
            this.categoryFunnel.Text = "Funnel";
            // 
            // typeFunnel
            // 
            this.typeFunnel.Image = ((System.Drawing.Image)(resources.GetObject("typeFunnel.Image")));
            this.typeFunnel.Name = "typeFunnel";
            this.typeFunnel.PopupPositionAdjusted = false;
            this.typeFunnel.Text = "Funnel";
            this.typeFunnel.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeFunnelWeightedSlices
            // 
            this.typeFunnelWeightedSlices.Image = ((System.Drawing.Image)(resources.GetObject("typeFunnelWeightedSlices.Image")));
            this.typeFunnelWeightedSlices.Name = "typeFunnelWeightedSlices";
            this.typeFunnelWeightedSlices.PopupPositionAdjusted = false;
            this.typeFunnelWeightedSlices.Text = "Funnel Weighted Slices";
            this.typeFunnelWeightedSlices.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryFinancial
            // 
            this.categoryFinancial.Image = ((System.Drawing.Image)(resources.GetObject("categoryFinancial.Image")));
            this.categoryFinancial.Name = "categoryFinancial";
            this.categoryFinancial.PopupPositionAdjusted = false;
            this.categoryFinancial.SubItems.AddRange(new ButtonItem[] {
                this.typeCandlestick,
                this.typeStock});
            this.categoryFinancial.Text = "Financial";
            // 
            // typeCandlestick
            // 
            this.typeCandlestick.Image = ((System.Drawing.Image)(resources.GetObject("typeCandlestick.Image")));
            this.typeCandlestick.Name = "typeCandlestick";
            this.typeCandlestick.PopupPositionAdjusted = false;
            this.typeCandlestick.Text = "Candlestick";
            this.typeCandlestick.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeStock
            // 
            this.typeStock.Image = ((System.Drawing.Image)(resources.GetObject("typeStock.Image")));
            this.typeStock.Name = "typeStock";
            this.typeStock.PopupPositionAdjusted = false;
            this.typeStock.Text = "Stock";
            this.typeStock.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // categoryOther
            // 
            this.categoryOther.Image = ((System.Drawing.Image)(resources.GetObject("categoryOther.Image")));
            this.categoryOther.Name = "categoryOther";
            this.categoryOther.PopupPositionAdjusted = false;
            this.categoryOther.SubItems.AddRange(new ButtonItem[] {
                this.typeGantt,
                this.typeDoughnut,
                this.typeBubble});
            this.categoryOther.Text = "Range";
            // 
            // typeGantt
            // 
            this.typeGantt.Image = ((System.Drawing.Image)(resources.GetObject("typeGantt.Image")));
            this.typeGantt.Name = "typeGantt";
            this.typeGantt.PopupPositionAdjusted = false;
            this.typeGantt.Text = "Gantt";
            this.typeGantt.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeDoughnut
            // 
            this.typeDoughnut.Image = ((System.Drawing.Image)(resources.GetObject("typeDoughnut.Image")));
            this.typeDoughnut.Name = "typeDoughnut";
            this.typeDoughnut.PopupPositionAdjusted = false;
            this.typeDoughnut.Text = "Doughnut";
            this.typeDoughnut.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // typeBubble
            // 
            this.typeBubble.Image = ((System.Drawing.Image)(resources.GetObject("typeBubble.Image")));
            this.typeBubble.Name = "typeBubble";
            this.typeBubble.PopupPositionAdjusted = false;
            this.typeBubble.Text = "Bubble";
            this.typeBubble.Click += new System.EventHandler(this.OnSeriesAddClick);
            // 
            // tbRemove
            // 
            this.tbRemove.Image = ((System.Drawing.Image)(resources.GetObject("tbRemove.Image")));
            this.tbRemove.Name = "tbRemove";
            this.tbRemove.PopupPositionAdjusted = false;
            this.tbRemove.Click += new System.EventHandler(tbRemove_Click);
            // 
            // tbUp
            // 
            this.tbUp.BeginGroup = true;
            this.tbUp.Image = ((System.Drawing.Image)(resources.GetObject("tbUp.Image")));
            this.tbUp.Name = "tbUp";
            this.tbUp.PopupPositionAdjusted = false;
            this.tbUp.Click += new System.EventHandler(this.tbUp_Click);
            // 
            // tbDown
            // 
            this.tbDown.Image = ((System.Drawing.Image)(resources.GetObject("tbDown.Image")));
            this.tbDown.Name = "tbDown";
            this.tbDown.PopupPositionAdjusted = false;
            this.tbDown.Click += new System.EventHandler(this.tbDown_Click);
            // 
            // toolButtonRunChartWizard
            // 
            this.toolButtonRunChartWizard.BeginGroup = true;
            this.toolButtonRunChartWizard.Name = "toolButtonRunChartWizard";
            this.toolButtonRunChartWizard.PopupPositionAdjusted = false;
            this.toolButtonRunChartWizard.Text = "Run Chart &Wizard";
            this.toolButtonRunChartWizard.Click += new System.EventHandler(this.toolButtonRunChartWizard_Click);
            // 
            // tbClose
            // 
            this.tbClose.BeginGroup = true;
            this.tbClose.FixedSize = new Size(60, 1);
            this.tbClose.Name = "tbClose";
            this.tbClose.PopupPositionAdjusted = false;
            this.tbClose.Text = "Close";
            this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(227)), ((System.Byte)(239)), ((System.Byte)(255)));
            this.splitter1.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(101)), ((System.Byte)(147)), ((System.Byte)(207)));
            this.splitter1.BackColor2SchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.splitter1.BackColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBackground;
            this.splitter1.Expandable = false;
            this.splitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((System.Byte)(101)), ((System.Byte)(147)), ((System.Byte)(207)));
            this.splitter1.ExpandFillColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.splitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.splitter1.ExpandLineColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemText;
            this.splitter1.ForeColor = System.Drawing.Color.Black;
            this.splitter1.GripDarkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.splitter1.GripDarkColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemText;
            this.splitter1.GripLightColor = System.Drawing.Color.FromArgb(((System.Byte)(227)), ((System.Byte)(239)), ((System.Byte)(255)));
            this.splitter1.GripLightColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.None;
            this.splitter1.HotBackColor = System.Drawing.Color.FromArgb(((System.Byte)(252)), ((System.Byte)(151)), ((System.Byte)(61)));
            this.splitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(184)), ((System.Byte)(94)));
            this.splitter1.HotBackColor2SchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.splitter1.HotBackColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.splitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((System.Byte)(101)), ((System.Byte)(147)), ((System.Byte)(207)));
            this.splitter1.HotExpandFillColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.splitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.splitter1.HotExpandLineColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemText;
            this.splitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((System.Byte)(101)), ((System.Byte)(147)), ((System.Byte)(207)));
            this.splitter1.HotGripDarkColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.splitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((System.Byte)(227)), ((System.Byte)(239)), ((System.Byte)(255)));
            this.splitter1.HotGripLightColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.None;
            this.splitter1.Location = new System.Drawing.Point(264, 25);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(4, 404);
            this.splitter1.Style = Stimulsoft.Controls.Win.DotNetBar.eSplitterStyle.Office2007;
            this.splitter1.TabIndex = 30;
            this.splitter1.TabStop = false;

            // 
            // PropertyGrid
            // 
            this.PropertyGrid.Cursor = System.Windows.Forms.Cursors.HSplit;
            this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyGrid.LineColor = System.Drawing.SystemColors.Control;
            this.PropertyGrid.Location = new System.Drawing.Point(268, 25);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.ScrollOffset = 0;
            this.PropertyGrid.Size = new System.Drawing.Size(228, 404);
            this.PropertyGrid.TabIndex = 27;
            // 
            // stiToolBar1
            // 
            this.stiToolBar1.AccessibleDescription = "DotNetBar Bar (stiToolBar1)";
            this.stiToolBar1.AccessibleName = "DotNetBar Bar";
            this.stiToolBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.stiToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.stiToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.stiToolBar1.GrabHandleStyle = Stimulsoft.Controls.Win.DotNetBar.eGrabHandleStyle.Office2003;
            this.stiToolBar1.Items.AddRange(new BaseItem[] {
            this.tbAddSeries,
            this.tbRemove,
            this.tbUp,
            this.tbDown,
            this.toolButtonRunChartWizard,
            this.tbClose});
            this.stiToolBar1.Location = new System.Drawing.Point(0, 0);
            this.stiToolBar1.Name = "stiToolBar1";
            this.stiToolBar1.Padding = new System.Windows.Forms.Padding(12, 3, 3, 3);
            this.stiToolBar1.RoundCorners = false;
            this.stiToolBar1.Size = new System.Drawing.Size(496, 25);
            this.stiToolBar1.Stretch = true;
            this.stiToolBar1.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.stiToolBar1.TabIndex = 29;
            this.stiToolBar1.TabStop = false;
            this.stiToolBar1.Text = "stiToolBar1";
            // 
            // tbAddSeries
            // 
            this.tbAddSeries.AutoExpandOnClick = true;
            this.tbAddSeries.ButtonStyle = eButtonStyle.ImageAndText;
            this.tbAddSeries.Image = ((System.Drawing.Image)(resources.GetObject("tbAddSeries.Image")));
            this.tbAddSeries.Name = "tbAddSeries";
            this.tbAddSeries.PopupPositionAdjusted = true;
            this.tbAddSeries.SubItems.AddRange(new BaseItem[] {
            this.categoryClusteredColumn,
            this.categoryLine,
            this.categoryArea,
            this.categoryRange,
            this.categoryClusteredBar,
            this.categoryScatter,
            this.categoryPie,
            this.categoryRadar,
            this.categoryFunnel,
            this.categoryFinancial,
            this.categoryOther});
            this.tbAddSeries.PopupOpen += new DotNetBarManager.PopupOpenEventHandler(this.tbAddSeries_PopupOpen);

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(496, 429);
            this.Controls.Add(this.PropertyGrid);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tvChart);
            this.Controls.Add(this.stiToolBar1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSeriesEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Series Editor";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ThisHelpButtonClicked);
            this.Closed += new System.EventHandler(this.StiBandForm_Closed);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.StiSeriesEditorForm_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiSeriesEditorForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.stiToolBar1)).EndInit();
            this.ResumeLayout(false);
        }

        #region Methods
        /// <summary>
        /// Replaces the designer texts with localized strings. Some items are assigned twice with
        /// the same key, and the second assignment wins.
        /// </summary>
        private void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "SeriesEditorForm");
            tbClose.Text = StiLocalization.Get("Buttons", "Close");
            toolButtonRunChartWizard.Text = StiLocalization.Get("Chart", "RunChartWizard");
            toolButtonRunChartWizard.Tooltip = StiHint.CreateHint(StiLocalization.Get("Chart", "RunChartWizard"));
            // The button caption goes through the same hint helper used for the tooltips.
            tbAddSeries.Text = StiHint.CreateHint(StiLocalization.Get("Chart", "AddSeries"));
            tbAddSeries.Tooltip = StiHint.CreateHint(StiLocalization.Get("Chart", "AddSeries"));
            tbRemove.Tooltip = StiHint.CreateHint(StiLocalization.Get("Chart", "RemoveSeries"));
            tbUp.Tooltip = StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesUp"));
            tbDown.Tooltip = StiHint.CreateHint(StiLocalization.Get("Chart", "MoveSeriesDown"));
            tbClose.Tooltip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Close"));

            categoryClusteredColumn.Text = StiLocalization.Get("Chart", "ClusteredColumn");
            categoryFinancial.Text = StiLocalization.Get("Chart", "Financial");
            categoryLine.Text = StiLocalization.Get("Chart", "Line");
            categoryArea.Text = StiLocalization.Get("Chart", "Area");
            categoryClusteredBar.Text = StiLocalization.Get("Chart", "ClusteredBar");
            categoryScatter.Text = StiLocalization.Get("Chart", "Scatter");
            categoryRadar.Text = StiLocalization.Get("Chart", "Radar");
            categoryRange.Text = StiLocalization.Get("Chart", "Range");
            categoryPie.Text = StiLocalization.Get("Chart", "Pie");
            categoryFunnel.Text = StiLocalization.Get("Chart", "Funnel");
            // Takes a label from another form's section and drops any "..." so the menu entry
            // reads as a plain word.
            categoryOther.Text = StiLocalization.Get("FormColorBoxPopup", "Others").Replace("...", "");

            typeScatterLine.Text = StiLocalization.Get("Chart", "ScatterLine");
            typeScatterSpline.Text = StiLocalization.Get("Chart", "ScatterSpline");
            typeSpline.Text = StiLocalization.Get("Chart", "Spline");
            typeSplineArea.Text = StiLocalization.Get("Chart", "SplineArea");
            typeStackedArea.Text = StiLocalization.Get("Chart", "StackedArea");
            typeStackedBar.Text = StiLocalization.Get("Chart", "StackedBar");
            typeStackedColumn.Text = StiLocalization.Get("Chart", "StackedColumn");
            typeStackedLine.Text = StiLocalization.Get("Chart", "StackedLine");
            typeStackedSpline.Text = StiLocalization.Get("Chart", "StackedSpline");
            typeStackedSplineArea.Text = StiLocalization.Get("Chart", "StackedSplineArea");
            typeSteppedArea.Text = StiLocalization.Get("Chart", "SteppedArea");
            typeSteppedLine.Text = StiLocalization.Get("Chart", "SteppedLine");

            typeArea.Text = StiLocalization.Get("Chart", "Area");
            typeClusteredBar.Text = StiLocalization.Get("Chart", "ClusteredBar");
            typeClusteredColumn.Text = StiLocalization.Get("Chart", "ClusteredColumn");
            typeDoughnut.Text = StiLocalization.Get("Chart", "Doughnut");
            typeFullStackedArea.Text = StiLocalization.Get("Chart", "FullStackedArea");
            typeFullStackedBar.Text = StiLocalization.Get("Chart", "FullStackedBar");
            typeFullStackedColumn.Text = StiLocalization.Get("Chart", "FullStackedColumn");
            typeFullStackedLine.Text = StiLocalization.Get("Chart", "FullStackedLine");
            typeFullStackedSpline.Text = StiLocalization.Get("Chart", "FullStackedSpline");
            typeFullStackedSplineArea.Text = StiLocalization.Get("Chart", "FullStackedSplineArea");
            typeGantt.Text = StiLocalization.Get("Chart", "Gantt");
            typeLine.Text = StiLocalization.Get("Chart", "Line");
            typePie.Text = StiLocalization.Get("Chart", "Pie");
            typeRadarPoint.Text = StiLocalization.Get("Chart", "RadarPoint");
            typeRadarLine.Text = StiLocalization.Get("Chart", "RadarLine");
            typeRadarArea.Text = StiLocalization.Get("Chart", "RadarArea");
            typeScatter.Text = StiLocalization.Get("Chart", "Scatter");
            typeScatterLine.Text = StiLocalization.Get("Chart", "ScatterLine");
            typeScatterSpline.Text = StiLocalization.Get("Chart", "ScatterSpline");
            typeSpline.Text = StiLocalization.Get("Chart", "Spline");
            typeSplineArea.Text = StiLocalization.Get("Chart", "SplineArea");
            typeStackedArea.Text = StiLocalization.Get("Chart", "StackedArea");
            typeStackedBar.Text = StiLocalization.Get("Chart", "StackedBar");
            typeStackedColumn.Text = StiLocalization.Get("Chart", "StackedColumn");
            typeStackedLine.Text = StiLocalization.Get("Chart", "StackedLine");
            typeStackedSpline.Text = StiLocalization.Get("Chart", "StackedSpline");
            typeStackedSplineArea.Text = StiLocalization.Get("Chart", "StackedSplineArea");
            typeSteppedArea.Text = StiLocalization.Get("Chart", "SteppedArea");
            typeSteppedLine.Text = StiLocalization.Get("Chart", "SteppedLine");

            typeBubble.Text = StiLocalization.Get("Chart", "Bubble");
            typeFunnel.Text = StiLocalization.Get("Chart", "Funnel");
            typeFunnelWeightedSlices.Text = StiLocalization.Get("Chart", "FunnelWeightedSlices");
            typeCandlestick.Text = StiLocalization.Get("Chart", "Candlestick");
            typeRange.Text = StiLocalization.Get("Chart", "Range");
            typeSplineRange.Text = StiLocalization.Get("Chart", "SplineRange");
            typeSteppedRange.Text = StiLocalization.Get("Chart", "SteppedRange");
            typeRangeBar.Text = StiLocalization.Get("Chart", "RangeBar");
        }

        /// <summary>
        /// Only when the Office 2013 look is enabled, swaps the designer images for embedded
        /// resource images named by full resource path. Otherwise the images from the form's
        /// resources stay.
        /// </summary>
        private void InitImageOffice2013()
        {
            if (StiOptions.Windows.IsOffice2013Enabled())
            {
                StiResourcesHelper.SetImage(this.tbAddSeries, "Stimulsoft.Report.Design.Resources.Office2013.Chart.SeriesNew.png");
                StiResourcesHelper.SetImage(this.tbRemove, "Stimulsoft.Report.Design.Resources.Office2013.Dictionary.Delete.png");
                StiResourcesHelper.SetImage(this.tbUp, "Stimulsoft.Report.Design.Resources.Office2013.StyleDesigner.StyleUp.png");
                StiResourcesHelper.SetImage(this.tbDown, "Stimulsoft.Report.Design.Resources.Office2013.StyleDesigner.StyleDown.png");

                StiResourcesHelper.SetImage(this.categoryClusteredColumn, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryClusteredColumn.png");
                StiResourcesHelper.SetImage(this.typeClusteredColumn, "Stimulsoft.Report.Design.Resources.Office2013.Chart.ClusteredColumn.png");
                StiResourcesHelper.SetImage(this.typeStackedColumn, "Stimulsoft.Report.Design.Resources.Office2013.Chart.StackedColumn.png");
                StiResourcesHelper.SetImage(this.typeFullStackedColumn, "Stimulsoft.Report.Design.Resources.Office2013.Chart.FullStackedColumn.png");

                StiResourcesHelper.SetImage(this.categoryLine, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryLine.png");
                StiResourcesHelper.SetImage(this.typeLine, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Line.png");
                StiResourcesHelper.SetImage(this.typeStackedLine, "Stimulsoft.Report.Design.Resources.Office2013.Chart.StackedLine.png");
                StiResourcesHelper.SetImage(this.typeFullStackedLine, "Stimulsoft.Report.Design.Resources.Office2013.Chart.FullStackedLine.png");
                StiResourcesHelper.SetImage(this.typeSpline, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Spline.png");
                StiResourcesHelper.SetImage(this.typeStackedSpline, "Stimulsoft.Report.Design.Resources.Office2013.Chart.StackedSpline.png");
                StiResourcesHelper.SetImage(this.typeFullStackedSpline, "Stimulsoft.Report.Design.Resources.Office2013.Chart.FullStackedSpline.png");
                StiResourcesHelper.SetImage(this.typeSteppedLine, "Stimulsoft.Report.Design.Resources.Office2013.Chart.SteppedLine.png");

                StiResourcesHelper.SetImage(this.categoryArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryArea.png");
                StiResourcesHelper.SetImage(this.typeArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Area.png");
                StiResourcesHelper.SetImage(this.typeStackedArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.StackedArea.png");
                StiResourcesHelper.SetImage(this.typeFullStackedArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.FullStackedArea.png");
                StiResourcesHelper.SetImage(this.typeSplineArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.SplineArea.png");
                StiResourcesHelper.SetImage(this.typeStackedSplineArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.StackedSplineArea.png");
                StiResourcesHelper.SetImage(this.typeFullStackedSplineArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.FullStackedSplineArea.png");
                StiResourcesHelper.SetImage(this.typeSteppedArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.SteppedArea.png");

                StiResourcesHelper.SetImage(this.categoryRange, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryRange.png");
                StiResourcesHelper.SetImage(this.typeRange, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Range.png");
                StiResourcesHelper.SetImage(this.typeSplineRange, "Stimulsoft.Report.Design.Resources.Office2013.Chart.SplineRange.png");
                StiResourcesHelper.SetImage(this.typeSteppedRange, "Stimulsoft.Report.Design.Resources.Office2013.Chart.SteppedRange.png");
                StiResourcesHelper.SetImage(this.typeRangeBar, "Stimulsoft.Report.Design.Resources.Office2013.Chart.RangeBar.png");

                StiResourcesHelper.SetImage(this.categoryClusteredBar, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryClusteredBar.png");
                StiResourcesHelper.SetImage(this.typeClusteredBar, "Stimulsoft.Report.Design.Resources.Office2013.Chart.ClusteredBar.png");
                StiResourcesHelper.SetImage(this.typeStackedBar, "Stimulsoft.Report.Design.Resources.Office2013.Chart.StackedBar.png");
                StiResourcesHelper.SetImage(this.typeFullStackedBar, "Stimulsoft.Report.Design.Resources.Office2013.Chart.FullStackedBar.png");

                StiResourcesHelper.SetImage(this.categoryScatter, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryScatter.png");
                StiResourcesHelper.SetImage(this.typeScatter, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Scatter.png");
                StiResourcesHelper.SetImage(this.typeScatterLine, "Stimulsoft.Report.Design.Resources.Office2013.Chart.ScatterLine.png");
                StiResourcesHelper.SetImage(this.typeScatterSpline, "Stimulsoft.Report.Design.Resources.Office2013.Chart.ScatterSpline.png");

                StiResourcesHelper.SetImage(this.categoryPie, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryPie.png");
                StiResourcesHelper.SetImage(this.typePie, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryPie.png");

                StiResourcesHelper.SetImage(this.categoryRadar, "Stimulsoft.Report.Design.Resources.Office2013.Chart.RadarArea.png");
                StiResourcesHelper.SetImage(this.typeRadarPoint, "Stimulsoft.Report.Design.Resources.Office2013.Chart.RadarPoint.png");
                StiResourcesHelper.SetImage(this.typeRadarLine, "Stimulsoft.Report.Design.Resources.Office2013.Chart.RadarLine.png");
                StiResourcesHelper.SetImage(this.typeRadarArea, "Stimulsoft.Report.Design.Resources.Office2013.Chart.RadarArea.png");

                StiResourcesHelper.SetImage(this.categoryFunnel, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Funnel.png");
                StiResourcesHelper.SetImage(this.typeFunnel, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Funnel.png");
                StiResourcesHelper.SetImage(this.typeFunnelWeightedSlices, "Stimulsoft.Report.Design.Resources.Office2013.Chart.FunnelWeightedSlices.png");

                StiResourcesHelper.SetImage(this.categoryFinancial, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryFinancial.png");
                StiResourcesHelper.SetImage(this.typeStock, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Stock.png");
                StiResourcesHelper.SetImage(this.typeCandlestick, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Candlestick.png");

                StiResourcesHelper.SetImage(this.categoryOther, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryOther.png");
                StiResourcesHelper.SetImage(this.typeGantt, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Gantt.png");
                StiResourcesHelper.SetImage(this.typeDoughnut, "Stimulsoft.Report.Design.Resources.Office2013.Chart.categoryOther.png");
                StiResourcesHelper.SetImage(this.typeBubble, "Stimulsoft.Report.Design.Resources.Office2013.Chart.Bubble.png");
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch with one root node per series in chart.Series order. Each
        /// label is the title plus the series ToString() in brackets, and each node's Tag is the
        /// series. Because clearing drops the selection, callers that want one restore it
        /// afterwards, for example through SelectNodeByTag.
        /// </summary>
        private void Build()
        {
            this.tvChart.Nodes.Clear();

            foreach (StiSeries s in this.chart.Series)
            {
                TreeNode node = new TreeNode(s.Title + " [" + s.ToString() + "]");
                node.Tag = s;
                this.tvChart.Nodes.Add(node);
            }
            this.tvChart.ExpandAll();
        }

        /// <summary>
        /// Depth-first search that returns the first node whose Tag is the same object reference as
        /// tag. It checks a node before its children and the children before later siblings, and
        /// returns null when nothing matches. Example: with series A, B, C as root nodes, passing B
        /// returns the second node; passing a series no longer in the tree returns null.
        /// </summary>
        private static TreeNode GetNodeByTag(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tag) 
                    return node;

                TreeNode untag = GetNodeByTag(node.Nodes, tag);
                
                if (untag != null) 
                    return untag;
            }
            return null;
        }

        /// <summary>
        /// Searches the whole tree, starting from its root nodes.
        /// </summary>
        public TreeNode GetNodeByTag(object tag)
        {
            return GetNodeByTag(this.tvChart.Nodes, tag);
        }

        /// <summary>
        /// Setting SelectedNode raises the tree's AfterSelect, which loads the series into the grid
        /// and refreshes the buttons. If no node matches, the selection is set to null and nothing
        /// is scrolled.
        /// </summary>
        public void SelectNodeByTag(object tag)
        {
            this.tvChart.SelectedNode = this.GetNodeByTag(tag);
            if(this.tvChart.SelectedNode != null)
            {
                this.tvChart.SelectedNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Up and Down depend on the selected node's position among the root nodes. Example with
        /// three nodes: at index 0, Up is off and Down is on; at index 2, Up is on and Down is off;
        /// with a single node, both are off. With no selection, both are off. Remove depends only
        /// on the tree having nodes, because its handler checks the selection itself.
        /// </summary>
        private void UpdateState()
        {
            if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
            {
                TreeNode node = this.tvChart.SelectedNode;
                int index = this.tvChart.Nodes.IndexOf(node);

                if (index == 0)
                    this.tbUp.Enabled = false;
                else
                    this.tbUp.Enabled = true;

                if (index == this.tvChart.Nodes.Count - 1)
                    this.tbDown.Enabled = false;
                else
                    this.tbDown.Enabled = true;
            }
            else
            {
                this.tbUp.Enabled = false;
                this.tbDown.Enabled = false;
            }
            this.tbRemove.Enabled = this.tvChart.Nodes.Count > 0;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Settings are loaded before they are saved, so the saved file keeps the values already
        /// stored alongside this form's entries. The tree width saved here is read back by the
        /// constructor.
        /// </summary>
        private void StiBandForm_Closed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Set("StiSeriesEditorForm", "Spl1", this.tvChart.Width);
            StiSettings.Save();
        }

        /// <summary>
        /// Closing through the button raises the same close events as Escape or the window's close
        /// box.
        /// </summary>
        private void tbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// The sender is one of the type buttons, and its Tag holds the series class assigned in
        /// the constructor. The new series is appended to the chart, then given the chart style
        /// with a color the style picks for it. The tree is rebuilt and the new series is selected,
        /// so it appears in the property grid at once.
        /// </summary>
        private void OnSeriesAddClick(object sender, EventArgs e)
        {
            var item = sender as ButtonItem;
            StiSeries series = (StiSeries)StiActivator.CreateObject(item.Tag as Type);
            this.chart.Series.Add(series);
            series.Core.ApplyStyle(this.chart.Style, this.chart.Style.Core.GetColorBySeries(series));
            this.Build();
            this.SelectNodeByTag(series);
        }

        /// <summary>
        /// The series leaves the chart first, but its node stays in the tree until a neighbour is
        /// chosen. The first node hands the selection to the next node, and any other node hands it
        /// to the previous one. Example: with A, B, C and B selected, A becomes selected; with A
        /// selected, B becomes selected. Removing the only node leaves nothing selected.
        /// </summary>
        private void tbRemove_Click(object sender, EventArgs e)
        {
            if (this.tvChart.SelectedNode == null) return;
            StiSeries series = (StiSeries)this.tvChart.SelectedNode.Tag;
            this.chart.Series.Remove(series);

            if (this.tvChart.Nodes.Count > 0 && this.tvChart.SelectedNode != null)
            {
                TreeNode node = this.tvChart.SelectedNode;
                int index = this.tvChart.Nodes.IndexOf(node);
                TreeNode newNode = null;

                if (index == 0)
                    newNode = node.NextNode;
                else
                    newNode = node.PrevNode;

                this.tvChart.Nodes.Remove(node);
                this.tvChart.SelectedNode = newNode;
            }
            else this.Build();

            // Recomputes the buttons for the new selection and node count.
            this.UpdateState();
        }

        /// <summary>
        /// Relies on UpdateState disabling Up at index 0, so index - 1 is never negative here. The
        /// tree position and the chart position are looked up separately and each moves one step.
        /// Example: a series at index 2 moves to index 1 in both. The node is reselected because
        /// removing it cleared the selection.
        /// </summary>
        private void tbUp_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvChart.SelectedNode;
            StiSeries series = (StiSeries)this.tvChart.SelectedNode.Tag;
            int index = this.tvChart.Nodes.IndexOf(node);
            this.tvChart.Nodes.Remove(node);
            this.tvChart.Nodes.Insert(index - 1, node);

            index = this.chart.Series.IndexOf(series);
            this.chart.Series.Remove(series);
            this.chart.Series.Insert(index - 1, series);

            this.tvChart.SelectedNode = node;
        }

        /// <summary>
        /// Mirror of tbUp_Click. Down is disabled on the last node, so index + 1 stays within the
        /// list after the removal.
        /// </summary>
        private void tbDown_Click(object sender, EventArgs e)
        {
            TreeNode node = this.tvChart.SelectedNode;
            StiSeries series = this.tvChart.SelectedNode.Tag as StiSeries;
            int index = this.tvChart.Nodes.IndexOf(node);
            this.tvChart.Nodes.Remove(node);
            this.tvChart.Nodes.Insert(index + 1, node);

            index = this.chart.Series.IndexOf(series);
            this.chart.Series.Remove(series);
            this.chart.Series.Insert(index + 1, series);

            this.tvChart.SelectedNode = node;
        }

        /// <summary>
        /// Points the property grid at the selected series and refreshes which buttons apply to its
        /// position.
        /// </summary>
        private void tvChart_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.PropertyGrid.SelectedObject = this.tvChart.SelectedNode.Tag;
            this.UpdateState();
        }

        /// <summary>
        /// Escape closes the form, and marking the key handled keeps the focused control from also
        /// acting on it.
        /// </summary>
        private void StiSeriesEditorForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Opens the chart wizard modally on the same chart. Only an OK result rebuilds the tree.
        /// The rebuild leaves nothing selected, so UpdateState then disables Up and Down.
        /// </summary>
        private void toolButtonRunChartWizard_Click(object sender, EventArgs e)
        {
            using (StiChartEditorForm ced = new StiChartEditorForm(this.chart))
            {
                if (ced.ShowDialog() == DialogResult.OK)
                {
                    this.Build();
                    this.UpdateState();
                }
            }
        }

        /// <summary>
        /// Runs each time the add menu opens. It collects the series types the chart area accepts,
        /// or none when the chart has no area. It then enables each type button and, after that,
        /// each category button.
        /// </summary>
        private void tbAddSeries_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            // Example: a chart with no area and one series gets an empty list, so every type
            // button is disabled below.
            var allowedTypes = chart.Area != null ? chart.Area.GetSeriesTypes() : new Type[0];

            foreach (ButtonItem category in this.tbAddSeries.SubItems)
            {
                // Each category's sub-items are type buttons, and each is matched by reference
                // equality of its Tag against the allowed types.
                foreach (ButtonItem item in category.SubItems)
                {
                    var itemType = item.Tag as Type;
                    bool isAllowedType = false;
                    foreach (Type type in allowedTypes)
                    {
                        if (type == itemType)
                        {
                            isAllowedType = true;
                            break;
                        }
                    }
                    // An empty chart enables every type, whatever the area allows. Otherwise only
                    // the types the area lists stay enabled.
                    if (this.chart.Series.Count == 0) 
                        item.Enabled = true;
                    else 
                        item.Enabled = isAllowedType;
                }
            }
            // A category stays enabled when at least one of its type buttons is enabled. This is
            // why the type buttons are set first.
            this.categoryClusteredColumn.Enabled = this.typeClusteredColumn.Enabled || this.typeStackedColumn.Enabled || this.typeFullStackedColumn.Enabled;
            this.categoryLine.Enabled = this.typeLine.Enabled || this.typeStackedLine.Enabled || this.typeFullStackedLine.Enabled || 
                this.typeSpline.Enabled || this.typeStackedSpline.Enabled || this.typeFullStackedSpline.Enabled ||this.typeSteppedLine.Enabled;

            this.categoryRange.Enabled = this.typeRange.Enabled || this.typeSplineRange.Enabled || this.typeSteppedRange.Enabled || this.typeRangeBar.Enabled;
            this.categoryArea.Enabled = this.typeArea.Enabled || this.typeStackedArea.Enabled || this.typeFullStackedArea.Enabled || this.typeSplineArea.Enabled ||
                this.typeStackedSplineArea.Enabled || this.typeFullStackedSplineArea.Enabled || this.typeSteppedArea.Enabled;

            this.categoryClusteredBar.Enabled = this.typeClusteredBar.Enabled || this.typeStackedBar.Enabled || this.typeFullStackedBar.Enabled;

            this.categoryScatter.Enabled = this.typeScatter.Enabled || this.typeScatterLine.Enabled || this.typeScatterSpline.Enabled;
            this.categoryPie.Enabled = this.typePie.Enabled;
            this.categoryRadar.Enabled = this.typeRadarPoint.Enabled || this.typeRadarLine.Enabled || this.typeRadarArea.Enabled;
            // Unlike the other categories, Funnel depends only on the chart having no series, not
            // on its two type buttons.
            this.categoryFunnel.Enabled = this.chart.Series.Count == 0;
            this.categoryFinancial.Enabled = this.typeCandlestick.Enabled || this.typeStock.Enabled;
            
            this.categoryOther.Enabled = this.typeGantt.Enabled || this.typeDoughnut.Enabled || this.typeBubble.Enabled;
        }

        /// <summary>
        /// Runs when the form closes and saves the form settings again, loading first as the Closed
        /// handler does, but without the tree width.
        /// </summary>
        private void StiSeriesEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
        }

        /// <summary>
        /// Opens the help viewer on the charts page of the user manual.
        /// </summary>
        private void ThisHelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpViewer("user-manual/report_internals_charts.htm");
        }
        #endregion
    }
}
