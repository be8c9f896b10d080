/*
 * Builds the chart editor form's controls: chart-type popup menu, data-column list boxes, and
 * footer buttons.
 */
using System.ComponentModel;
using System.Drawing;

namespace Stimulsoft.Report.Chart.Design
{
    public partial class StiChartEditorFormV2 : Stimulsoft.Report.Design.Inplace.StiInplaceToolForm
    {
        #region Methods
        /// <summary>
        /// Layout is suspended during setup and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(components);
            this.typeClusteredColumn = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeStackedColumn = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFullStackedColumn = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeClusteredColumn3d = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeStackedColumn3d = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFullStackedColumn3d = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeRibbon = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typePareto = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeHistogram = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeLine = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeLine3d = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeStackedLine = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFullStackedLine = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeSpline = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeStackedSpline = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFullStackedSpline = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeSteppedLine = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeArea3d = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeStackedArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFullStackedArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeSplineArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeStackedSplineArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFullStackedSplineArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeSteppedArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeRange = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeSplineRange = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeSteppedRange = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeRangeBar = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeClusteredBar = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeStackedBar = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFullStackedBar = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeScatter = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeScatterLine = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeScatterSpline = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typePie = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typePie3d = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeRadarPoint = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeRadarLine = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeRadarArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typePolar = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typePolarStacked = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFunnel = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeFunnelWeightedSlices = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categorySankey = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeSankey = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeCandlestick = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeStock = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeHeatmap = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeTreemap = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeGantt = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeDoughnut = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeBubble = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typePictorial = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typePictorialStacked = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeSunburst = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeWireframeSurface = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeWaterfall = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.typeBoxAndWhisker = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.listBoxEndValues = new StiChartDataColumnListBox();
            this.labelEndValues = new StiChartGroupLabel();
            this.contextMenuBar = new Stimulsoft.Controls.Win.DotNetBar.ContextMenuBar();
            this.menuExpression = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.panelSeriesType = new Stimulsoft.Controls.StiPanel();
            this.buttonSeriesType = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.categoryClusteredColumn = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryLine = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryPie = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryClusteredBar = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryArea = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryRange = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryScatter = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryRadar = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryFunnel = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryFinancial = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryTreemap = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categorySunburst = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categorySurface = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryHistogram = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryBoxAndWhisker = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryWaterfall = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.categoryPictorial = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.labelChartType = new Stimulsoft.Controls.StiLabel();
            this.listBoxValues = new StiChartDataColumnListBox();
            this.labelValues = new StiChartGroupLabel();
            this.listBoxCloseValues = new StiChartDataColumnListBox();
            this.labelCloseValues = new StiChartGroupLabel();
            this.listBoxLowValues = new StiChartDataColumnListBox();
            this.labelLowValues = new StiChartGroupLabel();
            this.listBoxHighValues = new StiChartDataColumnListBox();
            this.labelHighVaules = new StiChartGroupLabel();
            this.listBoxWeights = new StiChartDataColumnListBox();
            this.labelWeights = new StiChartGroupLabel();
            this.listBoxTargets = new StiChartDataColumnListBox();
            this.labelTargets = new StiChartGroupLabel();
            this.listBoxArguments = new StiChartDataColumnListBox();
            this.labelArguments = new StiChartGroupLabel();
            this.labelIcon = new Stimulsoft.Controls.StiLabel();
            this.panelBoxIcon = new Stimulsoft.Controls.StiIconBox();
            this.panelIcon = new Stimulsoft.Controls.StiPanel();
            this.panelFooter = new Stimulsoft.Controls.StiButtonPanel();
            this.buttonOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonMoreOptions = new Stimulsoft.Controls.StiButton();
            this.buttonCancel = new Stimulsoft.Controls.StiButton();
            this.panelOptions = new Stimulsoft.Controls.StiPanel();
            this.textBoxExpression = new Stimulsoft.Controls.StiEditBox();
            this.labelField = new Stimulsoft.Controls.StiLabel();
            this.panelListBoxes = new Stimulsoft.Controls.StiPanel();
            this.buttonSeries = new Stimulsoft.Controls.StiButton();
            this.listBoxX = new StiChartDataColumnListBox();
            this.labelX = new StiChartGroupLabel();
            this.listBoxY = new StiChartDataColumnListBox();
            this.labelY = new StiChartGroupLabel();
            this.buttonSwapXYHeatmap = new Stimulsoft.Controls.StiOperationButton();
            this.buttonSwapValuesArguments = new Stimulsoft.Controls.StiOperationButton();
            this.panelY = new Stimulsoft.Controls.StiPanel();
            this.panelArguments = new Stimulsoft.Controls.StiPanel();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).BeginInit();
            this.panelSeriesType.SuspendLayout();
            this.panelIcon.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.panelListBoxes.SuspendLayout();
            this.panelY.SuspendLayout();
            this.panelArguments.SuspendLayout();
            this.SuspendLayout();
            // 
            // typeClusteredColumn
            // 
            this.typeClusteredColumn.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeClusteredColumn.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeClusteredColumn.ImagePaddingHorizontal = 16;
            this.typeClusteredColumn.ImagePaddingVertical = 12;
            this.typeClusteredColumn.Name = "typeClusteredColumn";
            this.typeClusteredColumn.Text = "Clustered Column";
            // 
            // typeStackedColumn
            // 
            this.typeStackedColumn.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeStackedColumn.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeStackedColumn.ImagePaddingHorizontal = 16;
            this.typeStackedColumn.ImagePaddingVertical = 12;
            this.typeStackedColumn.Name = "typeStackedColumn";
            this.typeStackedColumn.Text = "Stacked Column";
            // 
            // typeFullStackedColumn
            // 
            this.typeFullStackedColumn.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeFullStackedColumn.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFullStackedColumn.ImagePaddingHorizontal = 16;
            this.typeFullStackedColumn.ImagePaddingVertical = 12;
            this.typeFullStackedColumn.Name = "typeFullStackedColumn";
            this.typeFullStackedColumn.Text = "Full Stacked Column";
            // 
            // typeClusteredColumn3d
            // 
            this.typeClusteredColumn3d.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeClusteredColumn3d.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeClusteredColumn3d.ImagePaddingHorizontal = 16;
            this.typeClusteredColumn3d.ImagePaddingVertical = 12;
            this.typeClusteredColumn3d.Name = "typeClusteredColumn3d";
            this.typeClusteredColumn3d.Text = "3D Clustered Column";
            // 
            // typeStackedColumn3d
            // 
            this.typeStackedColumn3d.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeStackedColumn3d.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeStackedColumn3d.ImagePaddingHorizontal = 16;
            this.typeStackedColumn3d.ImagePaddingVertical = 12;
            this.typeStackedColumn3d.Name = "typeStackedColumn3d";
            this.typeStackedColumn3d.Text = "3D Stacked Column";
            // 
            // typeFullStackedColumn3d
            // 
            this.typeFullStackedColumn3d.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeFullStackedColumn3d.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFullStackedColumn3d.ImagePaddingHorizontal = 16;
            this.typeFullStackedColumn3d.ImagePaddingVertical = 12;
            this.typeFullStackedColumn3d.Name = "typeFullStackedColumn3d";
            this.typeFullStackedColumn3d.Text = "3D Full Stacked Column";
            // 
            // typeRibbon
            // 
            this.typeRibbon.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeRibbon.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeRibbon.ImagePaddingHorizontal = 16;
            this.typeRibbon.ImagePaddingVertical = 12;
            this.typeRibbon.Name = "typeRibbon";
            this.typeRibbon.Text = "Ribbon";
            // 
            // typePareto
            // 
            this.typePareto.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typePareto.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typePareto.ImagePaddingHorizontal = 16;
            this.typePareto.ImagePaddingVertical = 12;
            this.typePareto.Name = "typePareto";
            this.typePareto.Text = "Pareto";
            // 
            // typeHistogram
            // 
            this.typeHistogram.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeHistogram.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeHistogram.ImagePaddingHorizontal = 16;
            this.typeHistogram.ImagePaddingVertical = 12;
            this.typeHistogram.Name = "typeHistogram";
            this.typeHistogram.Text = "Histogram";
            // 
            // typeLine
            // 
            this.typeLine.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeLine.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeLine.ImagePaddingHorizontal = 16;
            this.typeLine.ImagePaddingVertical = 12;
            this.typeLine.Name = "typeLine";
            this.typeLine.Text = "Line";
            this.typeLine3d.BeginGroup = true;
            // 
            // typeLine3d
            // 
            this.typeLine3d.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeLine3d.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeLine3d.ImagePaddingHorizontal = 16;
            this.typeLine3d.ImagePaddingVertical = 12;
            this.typeLine3d.Name = "typeLine3d";
            this.typeLine3d.Text = "Line";

            // 
            // typeStackedLine
            // 
            this.typeStackedLine.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeStackedLine.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeStackedLine.ImagePaddingHorizontal = 16;
            this.typeStackedLine.ImagePaddingVertical = 12;
            this.typeStackedLine.Name = "typeStackedLine";
            this.typeStackedLine.Text = "Stacked Line";
            // 
            // typeFullStackedLine
            // 
            this.typeFullStackedLine.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.typeFullStackedLine.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFullStackedLine.ImagePaddingHorizontal = 16;
            this.typeFullStackedLine.ImagePaddingVertical = 12;
            this.typeFullStackedLine.Name = "typeFullStackedLine";
            this.typeFullStackedLine.Text = "Full Stacked Line";
            this.typeSpline.BeginGroup = true;
            // 
            // typeSpline
            // 
            this.typeSpline.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeSpline.ImagePaddingHorizontal = 16;
            this.typeSpline.ImagePaddingVertical = 12;
            this.typeSpline.Name = "typeSpline";
            this.typeSpline.Text = "Spline";
            // 
            // typeStackedSpline
            // 
            this.typeStackedSpline.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeStackedSpline.ImagePaddingHorizontal = 16;
            this.typeStackedSpline.ImagePaddingVertical = 12;
            this.typeStackedSpline.Name = "typeStackedSpline";
            this.typeStackedSpline.Text = "Stacked Spline";
            // 
            // typeFullStackedSpline
            // 
            this.typeFullStackedSpline.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFullStackedSpline.ImagePaddingHorizontal = 16;
            this.typeFullStackedSpline.ImagePaddingVertical = 12;
            this.typeFullStackedSpline.Name = "typeFullStackedSpline";
            this.typeFullStackedSpline.Text = "Full-Stacked Spline";
            this.typeSteppedLine.BeginGroup = true;
            // 
            // typeSteppedLine
            // 
            this.typeSteppedLine.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeSteppedLine.ImagePaddingHorizontal = 16;
            this.typeSteppedLine.ImagePaddingVertical = 12;
            this.typeSteppedLine.Name = "typeSteppedLine";
            this.typeSteppedLine.Text = "Stepped Line";
            // 
            // typeArea
            // 
            this.typeArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeArea.ImagePaddingHorizontal = 16;
            this.typeArea.ImagePaddingVertical = 12;
            this.typeArea.Name = "typeArea";
            this.typeArea.Text = "Area";
            // 
            // typeArea3d
            // 
            this.typeArea3d.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeArea3d.ImagePaddingHorizontal = 16;
            this.typeArea3d.ImagePaddingVertical = 12;
            this.typeArea3d.Name = "typeArea3d";
            this.typeArea3d.Text = "3D Area";
            // 
            // typeStackedArea
            // 
            this.typeStackedArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeStackedArea.ImagePaddingHorizontal = 16;
            this.typeStackedArea.ImagePaddingVertical = 12;
            this.typeStackedArea.Name = "typeStackedArea";
            this.typeStackedArea.Text = "Stacked Area";
            // 
            // typeFullStackedArea
            // 
            this.typeFullStackedArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFullStackedArea.ImagePaddingHorizontal = 16;
            this.typeFullStackedArea.ImagePaddingVertical = 12;
            this.typeFullStackedArea.Name = "typeFullStackedArea";
            this.typeFullStackedArea.Text = "Full-Stacked Area";
            this.typeSplineArea.BeginGroup = true;
            // 
            // typeSplineArea
            // 
            this.typeSplineArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeSplineArea.ImagePaddingHorizontal = 16;
            this.typeSplineArea.ImagePaddingVertical = 12;
            this.typeSplineArea.Name = "typeSplineArea";
            this.typeSplineArea.Text = "Spline Area";
            // 
            // typeStackedSplineArea
            // 
            this.typeStackedSplineArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeStackedSplineArea.ImagePaddingHorizontal = 16;
            this.typeStackedSplineArea.ImagePaddingVertical = 12;
            this.typeStackedSplineArea.Name = "typeStackedSplineArea";
            this.typeStackedSplineArea.Text = "Stacked Spline Area";
            // 
            // typeFullStackedSplineArea
            // 
            this.typeFullStackedSplineArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFullStackedSplineArea.ImagePaddingHorizontal = 16;
            this.typeFullStackedSplineArea.ImagePaddingVertical = 12;
            this.typeFullStackedSplineArea.Name = "typeFullStackedSplineArea";
            this.typeFullStackedSplineArea.Text = "Full-Stacked Spline Area";
            this.typeSteppedArea.BeginGroup = true;
            // 
            // typeSteppedArea
            // 
            this.typeSteppedArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeSteppedArea.ImagePaddingHorizontal = 16;
            this.typeSteppedArea.ImagePaddingVertical = 12;
            this.typeSteppedArea.Name = "typeSteppedArea";
            this.typeSteppedArea.Text = "Stepped Area";
            // 
            // typeRange
            // 
            this.typeRange.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeRange.ImagePaddingHorizontal = 16;
            this.typeRange.ImagePaddingVertical = 12;
            this.typeRange.Name = "typeRange";
            this.typeRange.Text = "Line Range";
            // 
            // typeSplineRange
            // 
            this.typeSplineRange.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeSplineRange.ImagePaddingHorizontal = 16;
            this.typeSplineRange.ImagePaddingVertical = 12;
            this.typeSplineRange.Name = "typeSplineRange";
            this.typeSplineRange.Text = "Spline Range";
            // 
            // typeSteppedRange
            // 
            this.typeSteppedRange.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeSteppedRange.ImagePaddingHorizontal = 16;
            this.typeSteppedRange.ImagePaddingVertical = 12;
            this.typeSteppedRange.Name = "typeSteppedRange";
            this.typeSteppedRange.Text = "Stepped Range";
            // 
            // typeRangeBar
            // 
            this.typeRangeBar.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeRangeBar.ImagePaddingHorizontal = 16;
            this.typeRangeBar.ImagePaddingVertical = 12;
            this.typeRangeBar.Name = "typeRangeBar";
            this.typeRangeBar.Text = "Range Bar";
            // 
            // typeClusteredBar
            // 
            this.typeClusteredBar.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeClusteredBar.ImagePaddingHorizontal = 16;
            this.typeClusteredBar.ImagePaddingVertical = 12;
            this.typeClusteredBar.Name = "typeClusteredBar";
            this.typeClusteredBar.Text = "Clustered Bar";
            // 
            // typeStackedBar
            // 
            this.typeStackedBar.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeStackedBar.ImagePaddingHorizontal = 16;
            this.typeStackedBar.ImagePaddingVertical = 12;
            this.typeStackedBar.Name = "typeStackedBar";
            this.typeStackedBar.Text = "Stacked Bar";
            // 
            // typeFullStackedBar
            // 
            this.typeFullStackedBar.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFullStackedBar.ImagePaddingHorizontal = 16;
            this.typeFullStackedBar.ImagePaddingVertical = 12;
            this.typeFullStackedBar.Name = "typeFullStackedBar";
            this.typeFullStackedBar.Text = "Full-Stacked Bar";
            // 
            // typeScatter
            // 
            this.typeScatter.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeScatter.ImagePaddingHorizontal = 16;
            this.typeScatter.ImagePaddingVertical = 12;
            this.typeScatter.Name = "typeScatter";
            this.typeScatter.Text = "Scatter";
            // 
            // typeScatterLine
            // 
            this.typeScatterLine.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeScatterLine.ImagePaddingHorizontal = 16;
            this.typeScatterLine.ImagePaddingVertical = 12;
            this.typeScatterLine.Name = "typeScatterLine";
            this.typeScatterLine.Text = "Scatter Line";
            // 
            // typeScatterSpline
            // 
            this.typeScatterSpline.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeScatterSpline.ImagePaddingHorizontal = 16;
            this.typeScatterSpline.ImagePaddingVertical = 12;
            this.typeScatterSpline.Name = "typeScatterSpline";
            this.typeScatterSpline.Text = "Scatter Spline";
            // 
            // typePie
            // 
            this.typePie.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typePie.ImagePaddingHorizontal = 16;
            this.typePie.ImagePaddingVertical = 12;
            this.typePie.Name = "typePie";
            this.typePie.Text = "Pie";
            // 
            // typePie3d
            // 
            this.typePie3d.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typePie3d.ImagePaddingHorizontal = 16;
            this.typePie3d.ImagePaddingVertical = 12;
            this.typePie3d.Name = "typePie3d";
            this.typePie3d.Text = "3D Pie";
            // 
            // typeRadarPoint
            // 
            this.typeRadarPoint.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeRadarPoint.ImagePaddingHorizontal = 16;
            this.typeRadarPoint.ImagePaddingVertical = 12;
            this.typeRadarPoint.Name = "typeRadarPoint";
            this.typeRadarPoint.Text = "Radar Point";
            // 
            // typeRadarLine
            // 
            this.typeRadarLine.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeRadarLine.ImagePaddingHorizontal = 16;
            this.typeRadarLine.ImagePaddingVertical = 12;
            this.typeRadarLine.Name = "typeRadarLine";
            this.typeRadarLine.Text = "Radar Line";
            // 
            // typeRadarArea
            // 
            this.typeRadarArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeRadarArea.ImagePaddingHorizontal = 16;
            this.typeRadarArea.ImagePaddingVertical = 12;
            this.typeRadarArea.Name = "typeRadarArea";
            this.typeRadarArea.Text = "Radar Area";
            // 
            // typePolar
            // 
            this.typePolar.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typePolar.ImagePaddingHorizontal = 16;
            this.typePolar.ImagePaddingVertical = 12;
            this.typePolar.Name = "typePolar";
            this.typePolar.Text = "Polar";
            // 
            // typePolarStacked
            // 
            this.typePolarStacked.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typePolarStacked.ImagePaddingHorizontal = 16;
            this.typePolarStacked.ImagePaddingVertical = 12;
            this.typePolarStacked.Name = "typePolarStacked";
            this.typePolarStacked.Text = "Polar Stacked";
            // 
            // typeFunnel
            // 
            this.typeFunnel.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFunnel.ImagePaddingHorizontal = 16;
            this.typeFunnel.ImagePaddingVertical = 12;
            this.typeFunnel.Name = "typeFunnel";
            this.typeFunnel.Text = "Funnel";
            // 
            // typeFunnelWeightedSlices
            // 
            this.typeFunnelWeightedSlices.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeFunnelWeightedSlices.ImagePaddingHorizontal = 16;
            this.typeFunnelWeightedSlices.ImagePaddingVertical = 12;
            this.typeFunnelWeightedSlices.Name = "typeFunnelWeightedSlices";
            this.typeFunnelWeightedSlices.Text = "Funnel Weighted Slices";
            // 
            // typeSankey
            // 
            this.typeSankey.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeSankey.ImagePaddingHorizontal = 16;
            this.typeSankey.ImagePaddingVertical = 12;
            this.typeSankey.Name = "typeSankey";
            this.typeSankey.Text = "Sankey";
            // 
            // typeCandlestick
            // 
            this.typeCandlestick.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeCandlestick.ImagePaddingHorizontal = 16;
            this.typeCandlestick.ImagePaddingVertical = 12;
            this.typeCandlestick.Name = "typeCandlestick";
            this.typeCandlestick.Text = "Candlestick";
            // 
            // typeStock
            // 
            this.typeStock.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeStock.ImagePaddingHorizontal = 16;
            this.typeStock.ImagePaddingVertical = 12;
            this.typeStock.Name = "typeStock";
            this.typeStock.Text = "Stock";
            // 
            // typeHeatmap
            // 
            this.typeHeatmap.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeHeatmap.ImagePaddingHorizontal = 16;
            this.typeHeatmap.ImagePaddingVertical = 12;
            this.typeHeatmap.Name = "typeHeatmap";
            this.typeHeatmap.Text = "Heatmap";
            // 
            // typeTreemap
            // 
            this.typeTreemap.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeTreemap.ImagePaddingHorizontal = 16;
            this.typeTreemap.ImagePaddingVertical = 12;
            this.typeTreemap.Name = "typeTreemap";
            this.typeTreemap.Text = "Treemap";
            // 
            // typeGantt
            // 
            this.typeGantt.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeGantt.ImagePaddingHorizontal = 16;
            this.typeGantt.ImagePaddingVertical = 12;
            this.typeGantt.Name = "typeGantt";
            this.typeGantt.Text = "Gantt";
            // 
            // typeDoughnut
            // 
            this.typeDoughnut.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeDoughnut.ImagePaddingHorizontal = 16;
            this.typeDoughnut.ImagePaddingVertical = 12;
            this.typeDoughnut.Name = "typeDoughnut";
            this.typeDoughnut.Text = "Doughnut";
            // 
            // typeBubble
            // 
            this.typeBubble.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeBubble.ImagePaddingHorizontal = 16;
            this.typeBubble.ImagePaddingVertical = 12;
            this.typeBubble.Name = "typeBubble";
            this.typeBubble.Text = "Bubble";
            // 
            // typePictorial
            // 
            this.typePictorial.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typePictorial.ImagePaddingHorizontal = 16;
            this.typePictorial.ImagePaddingVertical = 12;
            this.typePictorial.Name = "typePictorial";
            this.typePictorial.Text = "Pictorial";
            // 
            // typePictorialStacked
            // 
            this.typePictorialStacked.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typePictorialStacked.ImagePaddingHorizontal = 16;
            this.typePictorialStacked.ImagePaddingVertical = 12;
            this.typePictorialStacked.Name = "typePictorialStacked";
            this.typePictorialStacked.Text = "Pictorial Stacked";
            // 
            // typeSunburst
            // 
            this.typeSunburst.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeSunburst.ImagePaddingHorizontal = 16;
            this.typeSunburst.ImagePaddingVertical = 12;
            this.typeSunburst.Name = "typeSunburst";
            this.typeSunburst.Text = "Sunburst";
            // 
            // typeWireframeSurface
            // 
            this.typeWireframeSurface.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeWireframeSurface.ImagePaddingHorizontal = 16;
            this.typeWireframeSurface.ImagePaddingVertical = 12;
            this.typeWireframeSurface.Name = "typeWireframeSurface";
            this.typeWireframeSurface.Text = "Wireframe Surface";
            // 
            // typeWaterfall
            // 
            this.typeWaterfall.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeWaterfall.ImagePaddingHorizontal = 16;
            this.typeWaterfall.ImagePaddingVertical = 12;
            this.typeWaterfall.Name = "typeWaterfall";
            this.typeWaterfall.Text = "Wwaterfall";
            // 
            // typeBoxAndWhisker
            // 
            this.typeBoxAndWhisker.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.typeBoxAndWhisker.ImagePaddingHorizontal = 16;
            this.typeBoxAndWhisker.ImagePaddingVertical = 12;
            this.typeBoxAndWhisker.Name = "typeBoxAndWhisker";
            this.typeBoxAndWhisker.Text = "BoxAndWhisker";
            // 
            // listBoxEndValues
            // 
            this.listBoxEndValues.AllowDrop = true;
            this.listBoxEndValues.BackColor = System.Drawing.Color.White;
            this.listBoxEndValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxEndValues.Location = new System.Drawing.Point(12, 109);
            this.listBoxEndValues.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxEndValues.Name = "listBoxEndValues";
            this.listBoxEndValues.Size = new System.Drawing.Size(350, 33);
            this.listBoxEndValues.TabIndex = 3;
            // 
            // labelEndValues
            // 
            this.labelEndValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelEndValues.Location = new System.Drawing.Point(12, 77);
            this.labelEndValues.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelEndValues.Name = "labelEndValues";
            this.labelEndValues.Size = new System.Drawing.Size(350, 32);
            this.labelEndValues.TabIndex = 2;
            this.labelEndValues.Text = "End Values";
            // 
            // contextMenuBar
            // 
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.DockTabStripHeight = 50;
            this.contextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.contextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.menuExpression});
            this.contextMenuBar.Location = new System.Drawing.Point(190, 467);
            this.contextMenuBar.Margin = new System.Windows.Forms.Padding(2);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new System.Drawing.Size(80, 31);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.contextMenuBar.TabIndex = 11;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar";
            this.contextMenuBar.WrapItemsDock = true;
            // 
            // menuExpression
            // 
            this.menuExpression.AutoExpandOnClick = true;
            this.menuExpression.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.menuExpression.ImagePaddingHorizontal = 16;
            this.menuExpression.ImagePaddingVertical = 12;
            this.menuExpression.Name = "menuExpression";
            this.menuExpression.Text = "menuExpression";
            // 
            // panelSeriesType
            // 
            this.panelSeriesType.Controls.Add(this.buttonSeriesType);
            this.panelSeriesType.Controls.Add(this.labelChartType);
            this.panelSeriesType.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSeriesType.Location = new System.Drawing.Point(12, 467);
            this.panelSeriesType.Margin = new System.Windows.Forms.Padding(2);
            this.panelSeriesType.Name = "panelSeriesType";
            this.panelSeriesType.Size = new System.Drawing.Size(350, 50);
            this.panelSeriesType.TabIndex = 14;
            // 
            // buttonSeriesType
            // 
            this.buttonSeriesType.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSeriesType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSeriesType.ArrowOrientation = Stimulsoft.Report.Design.Controls.StiArrowOrientation.Right;
            this.buttonSeriesType.AutoExpandOnClick = true;
            this.buttonSeriesType.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.Office2007WithBackground;
            this.buttonSeriesType.Location = new System.Drawing.Point(126, 12);
            this.buttonSeriesType.LockClosePopup = false;
            this.buttonSeriesType.Margin = new System.Windows.Forms.Padding(2);
            this.buttonSeriesType.Name = "buttonSeriesType";
            this.buttonSeriesType.PopupSide = Stimulsoft.Controls.Win.DotNetBar.ePopupSide.Right;
            this.buttonSeriesType.ShowArrow = true;
            this.buttonSeriesType.FixedHeight = true;
            this.buttonSeriesType.Size = new System.Drawing.Size(224, 37);
            this.buttonSeriesType.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.buttonSeriesType.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.categoryClusteredColumn,
            this.categoryLine,
            this.categoryPie,
            this.categoryClusteredBar,
            this.categoryArea,
            this.categoryRange,
            this.categoryScatter,
            this.categoryRadar,
            this.categoryFunnel,
            this.categoryFinancial,
            this.categoryTreemap,
            this.categorySunburst,
            this.categorySurface,
            this.categoryHistogram,
            this.categoryBoxAndWhisker,
            this.categoryWaterfall,
            this.categoryPictorial,
            this.categorySankey});
            this.buttonSeriesType.TabIndex = 0;
            this.buttonSeriesType.Text = "Series Type";
            this.buttonSeriesType.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonSeriesType.PopupOpen += new System.EventHandler(this.ButtonSeriesType_PopupOpen);
            // 
            // categoryClusteredColumn
            // 
            this.categoryClusteredColumn.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryClusteredColumn.ImagePaddingHorizontal = 16;
            this.categoryClusteredColumn.ImagePaddingVertical = 12;
            this.categoryClusteredColumn.Name = "categoryClusteredColumn";
            this.categoryClusteredColumn.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeClusteredColumn,
            this.typeStackedColumn,
            this.typeFullStackedColumn,
            this.typeClusteredColumn3d,
            this.typeStackedColumn3d,
            this.typeFullStackedColumn3d});
            this.categoryClusteredColumn.Text = "Clustered Column";
            // 
            // categoryLine
            // 
            this.categoryLine.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryLine.ImagePaddingHorizontal = 16;
            this.categoryLine.ImagePaddingVertical = 12;
            this.categoryLine.Name = "categoryLine";
            this.categoryLine.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeLine,
            this.typeStackedLine,
            this.typeFullStackedLine,
            this.typeSpline,
            this.typeStackedSpline,
            this.typeFullStackedSpline,
            this.typeSteppedLine,
            this.typeLine3d});
            this.categoryLine.Text = "Line";
            // 
            // categoryPie
            // 
            this.categoryPie.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryPie.ImagePaddingHorizontal = 16;
            this.categoryPie.ImagePaddingVertical = 12;
            this.categoryPie.Name = "categoryPie";
            this.categoryPie.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typePie,
            this.typePie3d,
            this.typeDoughnut});
            this.categoryPie.Text = "Pie";
            // 
            // categoryClusteredBar
            // 
            this.categoryClusteredBar.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryClusteredBar.ImagePaddingHorizontal = 16;
            this.categoryClusteredBar.ImagePaddingVertical = 12;
            this.categoryClusteredBar.Name = "categoryClusteredBar";
            this.categoryClusteredBar.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeClusteredBar,
            this.typeStackedBar,
            this.typeFullStackedBar,
            this.typeGantt});
            this.categoryClusteredBar.Text = "Clustered Bar";
            // 
            // categoryArea
            // 
            this.categoryArea.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryArea.ImagePaddingHorizontal = 16;
            this.categoryArea.ImagePaddingVertical = 12;
            this.categoryArea.Name = "categoryArea";
            this.categoryArea.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeArea,
            this.typeStackedArea,
            this.typeFullStackedArea,
            this.typeSplineArea,
            this.typeStackedSplineArea,
            this.typeFullStackedSplineArea,
            this.typeSteppedArea,
            this.typeArea3d});
            this.categoryArea.Text = "Area";
            // 
            // categoryRange
            // 
            this.categoryRange.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryRange.ImagePaddingHorizontal = 16;
            this.categoryRange.ImagePaddingVertical = 12;
            this.categoryRange.Name = "categoryRange";
            this.categoryRange.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeRange,
            this.typeSplineRange,
            this.typeSteppedRange,
            this.typeRangeBar});
            this.categoryRange.Text = "Range";
            // 
            // categoryScatter
            // 
            this.categoryScatter.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryScatter.ImagePaddingHorizontal = 16;
            this.categoryScatter.ImagePaddingVertical = 12;
            this.categoryScatter.Name = "categoryScatter";
            this.categoryScatter.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeScatter,
            this.typeScatterLine,
            this.typeScatterSpline,
            this.typeBubble});
            this.categoryScatter.Text = "Scatter";
            // 
            // categoryRadar
            // 
            this.categoryRadar.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryRadar.ImagePaddingHorizontal = 16;
            this.categoryRadar.ImagePaddingVertical = 12;
            this.categoryRadar.Name = "categoryRadar";
            this.categoryRadar.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeRadarPoint,
            this.typeRadarLine,
            this.typeRadarArea,
            this.typePolar,
            this.typePolarStacked});
            this.categoryRadar.Text = "Radar";
            // 
            // categoryFunnel
            // 
            this.categoryFunnel.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryFunnel.ImagePaddingHorizontal = 16;
            this.categoryFunnel.ImagePaddingVertical = 12;
            this.categoryFunnel.Name = "categoryFunnel";
            this.categoryFunnel.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeFunnel,
            this.typeFunnelWeightedSlices});
            this.categoryFunnel.Text = "Funnel";
            // 
            // categorySankey
            // 
            this.categorySankey.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categorySankey.ImagePaddingHorizontal = 16;
            this.categorySankey.ImagePaddingVertical = 12;
            this.categorySankey.Name = "categorySankey";
            this.categorySankey.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeSankey});
            this.categorySankey.Text = "Sankey";
            // 
            // categoryFinancial
            // 
            this.categoryFinancial.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryFinancial.ImagePaddingHorizontal = 16;
            this.categoryFinancial.ImagePaddingVertical = 12;
            this.categoryFinancial.Name = "categoryFinancial";
            this.categoryFinancial.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeCandlestick,
            this.typeStock});
            this.categoryFinancial.Text = "Financial";
            // 
            // categoryTreemap
            // 
            this.categoryTreemap.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryTreemap.ImagePaddingHorizontal = 16;
            this.categoryTreemap.ImagePaddingVertical = 12;
            this.categoryTreemap.Name = "categoryTreemap";
            this.categoryTreemap.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeTreemap,
            this.typeHeatmap});
            this.categoryTreemap.Text = "Treemap";
            // 
            // categorySunburst
            // 
            this.categorySunburst.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categorySunburst.ImagePaddingHorizontal = 16;
            this.categorySunburst.ImagePaddingVertical = 12;
            this.categorySunburst.Name = "categorySunburst";
            this.categorySunburst.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeSunburst});
            this.categorySunburst.Text = "Sunburst";
            // 
            // categorySurface
            // 
            this.categorySurface.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categorySurface.ImagePaddingHorizontal = 16;
            this.categorySurface.ImagePaddingVertical = 12;
            this.categorySurface.Name = "categorySurface";
            this.categorySurface.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeWireframeSurface});
            this.categorySurface.Text = "Surface";
            // 
            // categoryHistogram
            // 
            this.categoryHistogram.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryHistogram.ImagePaddingHorizontal = 16;
            this.categoryHistogram.ImagePaddingVertical = 12;
            this.categoryHistogram.Name = "categoryHistogram";
            this.categoryHistogram.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeHistogram,
            this.typePareto,
            this.typeRibbon});
            this.categoryHistogram.Text = "Histogram";
            // 
            // categoryBoxAndWhisker
            // 
            this.categoryBoxAndWhisker.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryBoxAndWhisker.ImagePaddingHorizontal = 16;
            this.categoryBoxAndWhisker.ImagePaddingVertical = 12;
            this.categoryBoxAndWhisker.Name = "categoryBoxAndWhisker";
            this.categoryBoxAndWhisker.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeBoxAndWhisker});
            this.categoryBoxAndWhisker.Text = "Waterfall";
            // 
            // categoryWaterfall
            // 
            this.categoryWaterfall.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryWaterfall.ImagePaddingHorizontal = 16;
            this.categoryWaterfall.ImagePaddingVertical = 12;
            this.categoryWaterfall.Name = "categoryWaterfall";
            this.categoryWaterfall.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typeWaterfall});
            this.categoryWaterfall.Text = "Waterfall";
            // 
            // categoryPictorial
            // 
            this.categoryPictorial.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.categoryPictorial.ImagePaddingHorizontal = 16;
            this.categoryPictorial.ImagePaddingVertical = 12;
            this.categoryPictorial.Name = "categoryPictorial";
            this.categoryPictorial.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.typePictorial,
            this.typePictorialStacked});
            this.categoryPictorial.Text = "Other";
            // 
            // labelChartType
            // 
            this.labelChartType.Location = new System.Drawing.Point(0, 12);
            this.labelChartType.Name = "labelChartType";
            this.labelChartType.Size = new System.Drawing.Size(118, 38);
            this.labelChartType.TabIndex = 9;
            this.labelChartType.Text = "Chart Type";
            this.labelChartType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listBoxValues
            // 
            this.listBoxValues.AllowDrop = true;
            this.listBoxValues.BackColor = System.Drawing.Color.White;
            this.listBoxValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxValues.Location = new System.Drawing.Point(12, 44);
            this.listBoxValues.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxValues.Name = "listBoxValues";
            this.listBoxValues.Size = new System.Drawing.Size(350, 33);
            this.listBoxValues.TabIndex = 1;
            this.listBoxValues.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxValues.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxValues.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelValues
            // 
            this.labelValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelValues.Location = new System.Drawing.Point(12, 12);
            this.labelValues.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelValues.Name = "labelValues";
            this.labelValues.Size = new System.Drawing.Size(350, 32);
            this.labelValues.TabIndex = 100;
            this.labelValues.Text = "Values";
            // 
            // listBoxCloseValues
            // 
            this.listBoxCloseValues.AllowDrop = true;
            this.listBoxCloseValues.BackColor = System.Drawing.Color.White;
            this.listBoxCloseValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxCloseValues.Location = new System.Drawing.Point(12, 174);
            this.listBoxCloseValues.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxCloseValues.Name = "listBoxCloseValues";
            this.listBoxCloseValues.Size = new System.Drawing.Size(350, 33);
            this.listBoxCloseValues.TabIndex = 5;
            this.listBoxCloseValues.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxCloseValues.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxCloseValues.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelCloseValues
            // 
            this.labelCloseValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCloseValues.Location = new System.Drawing.Point(12, 142);
            this.labelCloseValues.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCloseValues.Name = "labelCloseValues";
            this.labelCloseValues.Size = new System.Drawing.Size(350, 32);
            this.labelCloseValues.TabIndex = 4;
            this.labelCloseValues.Text = "Close Values";
            // 
            // listBoxLowValues
            // 
            this.listBoxLowValues.AllowDrop = true;
            this.listBoxLowValues.BackColor = System.Drawing.Color.White;
            this.listBoxLowValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxLowValues.Location = new System.Drawing.Point(12, 239);
            this.listBoxLowValues.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxLowValues.Name = "listBoxLowValues";
            this.listBoxLowValues.Size = new System.Drawing.Size(350, 33);
            this.listBoxLowValues.TabIndex = 7;
            this.listBoxLowValues.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxLowValues.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxLowValues.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelLowValues
            // 
            this.labelLowValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLowValues.Location = new System.Drawing.Point(12, 207);
            this.labelLowValues.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLowValues.Name = "labelLowValues";
            this.labelLowValues.Size = new System.Drawing.Size(350, 32);
            this.labelLowValues.TabIndex = 6;
            this.labelLowValues.Text = "Low Values";
            // 
            // listBoxHighValues
            // 
            this.listBoxHighValues.AllowDrop = true;
            this.listBoxHighValues.BackColor = System.Drawing.Color.White;
            this.listBoxHighValues.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxHighValues.Location = new System.Drawing.Point(12, 304);
            this.listBoxHighValues.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxHighValues.Name = "listBoxHighValues";
            this.listBoxHighValues.Size = new System.Drawing.Size(350, 33);
            this.listBoxHighValues.TabIndex = 9;
            this.listBoxHighValues.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxHighValues.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxHighValues.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelHighVaules
            // 
            this.labelHighVaules.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelHighVaules.Location = new System.Drawing.Point(12, 272);
            this.labelHighVaules.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelHighVaules.Name = "labelHighVaules";
            this.labelHighVaules.Size = new System.Drawing.Size(350, 32);
            this.labelHighVaules.TabIndex = 8;
            this.labelHighVaules.Text = "High Vaules";
            // 
            // listBoxWeights
            // 
            this.listBoxWeights.AllowDrop = true;
            this.listBoxWeights.BackColor = System.Drawing.Color.White;
            this.listBoxWeights.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxWeights.Location = new System.Drawing.Point(12, 434);
            this.listBoxWeights.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxWeights.Name = "listBoxWeights";
            this.listBoxWeights.Size = new System.Drawing.Size(350, 33);
            this.listBoxWeights.TabIndex = 13;
            this.listBoxWeights.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxWeights.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxWeights.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelWeights
            // 
            this.labelWeights.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelWeights.Location = new System.Drawing.Point(12, 402);
            this.labelWeights.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWeights.Name = "labelWeights";
            this.labelWeights.Size = new System.Drawing.Size(350, 32);
            this.labelWeights.TabIndex = 12;
            this.labelWeights.Text = "Weights";
            // 
            // listBoxTargets
            // 
            this.listBoxTargets.AllowDrop = true;
            this.listBoxTargets.BackColor = System.Drawing.Color.White;
            this.listBoxTargets.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxTargets.Location = new System.Drawing.Point(12, 499);
            this.listBoxTargets.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxTargets.Name = "listBoxTargets";
            this.listBoxTargets.Size = new System.Drawing.Size(350, 33);
            this.listBoxTargets.TabIndex = 19;
            this.listBoxTargets.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxTargets.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxTargets.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelTargets
            // 
            this.labelTargets.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTargets.Location = new System.Drawing.Point(12, 467);
            this.labelTargets.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTargets.Name = "labelTargets";
            this.labelTargets.Size = new System.Drawing.Size(350, 32);
            this.labelTargets.TabIndex = 18;
            this.labelTargets.Text = "Targets";
            // 
            // listBoxArguments
            // 
            this.listBoxArguments.AllowDrop = true;
            this.listBoxArguments.BackColor = System.Drawing.Color.White;
            this.listBoxArguments.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxArguments.Location = new System.Drawing.Point(12, 369);
            this.listBoxArguments.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxArguments.Name = "listBoxArguments";
            this.listBoxArguments.Size = new System.Drawing.Size(350, 33);
            this.listBoxArguments.TabIndex = 11;
            this.listBoxArguments.SelectedIndexChanged += new System.EventHandler(this.ListBox_AfterSelect);
            this.listBoxArguments.Enter += new System.EventHandler(this.ListBox_Enter);
            this.listBoxArguments.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseDown);
            // 
            // labelArguments
            // 
            this.labelArguments.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelArguments.Location = new System.Drawing.Point(0, 0);
            this.labelArguments.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelArguments.Name = "labelArguments";
            this.labelArguments.Size = new System.Drawing.Size(350, 32);
            this.labelArguments.TabIndex = 10;
            this.labelArguments.Text = "Arguments";
            // 
            // labelIcon
            // 
            this.labelIcon.Location = new System.Drawing.Point(0, 10);
            this.labelIcon.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelIcon.Name = "labelIcon";
            this.labelIcon.Size = new System.Drawing.Size(97, 22);
            this.labelIcon.TabIndex = 9;
            this.labelIcon.Text = "Icon";
            this.labelIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelBoxIcon
            // 
            this.panelBoxIcon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBoxIcon.FullAreaMouseOver = true;
            this.panelBoxIcon.Location = new System.Drawing.Point(126, 8);
            this.panelBoxIcon.Margin = new System.Windows.Forms.Padding(2);
            this.panelBoxIcon.Name = "panelBoxIcon";
            this.panelBoxIcon.ShowButton2 = false;
            this.panelBoxIcon.Size = new System.Drawing.Size(224, 24);
            this.panelBoxIcon.TabIndex = 2;
            this.panelBoxIcon.TextBoxVisible = false;
            this.panelBoxIcon.ButtonClick += new System.EventHandler(this.ButtonIcon_Click);
            this.panelBoxIcon.Click += new System.EventHandler(this.ButtonIcon_Click);
            // 
            // panelIcon
            // 
            this.panelIcon.Controls.Add(this.panelBoxIcon);
            this.panelIcon.Controls.Add(this.labelIcon);
            this.panelIcon.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelIcon.Location = new System.Drawing.Point(12, 551);
            this.panelIcon.Name = "panelIcon";
            this.panelIcon.Size = new System.Drawing.Size(350, 34);
            this.panelIcon.TabIndex = 16;
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.buttonOk);
            this.panelFooter.Controls.Add(this.separatorButtons);
            this.panelFooter.Controls.Add(this.buttonMoreOptions);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 728);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(374, 50);
            this.panelFooter.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(204, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(279, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonMoreOptions
            // 
            this.buttonMoreOptions.AutoWidth = true;
            this.buttonMoreOptions.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonMoreOptions.Location = new System.Drawing.Point(12, 12);
            this.buttonMoreOptions.Name = "buttonMoreOptions";
            this.buttonMoreOptions.Size = new System.Drawing.Size(94, 26);
            this.buttonMoreOptions.TabIndex = 0;
            this.buttonMoreOptions.Text = "More Options";
            this.buttonMoreOptions.UseVisualStyleBackColor = true;
            this.buttonMoreOptions.Click += new System.EventHandler(this.This_MoreOptionsClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(287, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.textBoxExpression);
            this.panelOptions.Controls.Add(this.labelField);
            this.panelOptions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOptions.Location = new System.Drawing.Point(12, 517);
            this.panelOptions.Margin = new System.Windows.Forms.Padding(2);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.Size = new System.Drawing.Size(350, 34);
            this.panelOptions.TabIndex = 15;
            // 
            // textBoxExpression
            // 
            this.textBoxExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExpression.Location = new System.Drawing.Point(126, 8);
            this.textBoxExpression.Margin = new System.Windows.Forms.Padding(2);
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.ReadOnly = true;
            this.textBoxExpression.Size = new System.Drawing.Size(224, 24);
            this.textBoxExpression.TabIndex = 0;
            this.textBoxExpression.ButtonClick += new System.EventHandler(this.ButtonExpressionMenu_Click);
            // 
            // labelField
            // 
            this.labelField.Location = new System.Drawing.Point(0, 9);
            this.labelField.Name = "labelField";
            this.labelField.Size = new System.Drawing.Size(118, 23);
            this.labelField.TabIndex = 9;
            this.labelField.Text = "Field";
            this.labelField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelListBoxes
            // 
            this.panelListBoxes.AutoSize = true;
            this.panelListBoxes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelListBoxes.Controls.Add(this.buttonSeries);
            this.panelListBoxes.Controls.Add(this.panelSeriesType);
            this.panelListBoxes.Controls.Add(this.panelOptions);
            this.panelListBoxes.Controls.Add(this.listBoxY);
            this.panelListBoxes.Controls.Add(this.panelY);
            this.panelListBoxes.Controls.Add(this.listBoxX);
            this.panelListBoxes.Controls.Add(this.labelX);
            this.panelListBoxes.Controls.Add(this.listBoxWeights);
            this.panelListBoxes.Controls.Add(this.labelWeights);
            this.panelListBoxes.Controls.Add(this.listBoxTargets);
            this.panelListBoxes.Controls.Add(this.labelTargets);
            this.panelListBoxes.Controls.Add(this.listBoxArguments);
            this.panelListBoxes.Controls.Add(this.panelArguments);
            this.panelListBoxes.Controls.Add(this.listBoxHighValues);
            this.panelListBoxes.Controls.Add(this.labelHighVaules);
            this.panelListBoxes.Controls.Add(this.listBoxLowValues);
            this.panelListBoxes.Controls.Add(this.labelLowValues);
            this.panelListBoxes.Controls.Add(this.listBoxCloseValues);
            this.panelListBoxes.Controls.Add(this.labelCloseValues);
            this.panelListBoxes.Controls.Add(this.listBoxEndValues);
            this.panelListBoxes.Controls.Add(this.labelEndValues);
            this.panelListBoxes.Controls.Add(this.listBoxValues);
            this.panelListBoxes.Controls.Add(this.labelValues);
            this.panelListBoxes.Controls.Add(this.panelIcon);
            this.panelListBoxes.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelListBoxes.Location = new System.Drawing.Point(0, 0);
            this.panelListBoxes.Margin = new System.Windows.Forms.Padding(2);
            this.panelListBoxes.Name = "panelListBoxes";
            this.panelListBoxes.Padding = new System.Windows.Forms.Padding(12);
            this.panelListBoxes.Size = new System.Drawing.Size(374, 597);
            this.panelListBoxes.TabIndex = 0;
            // 
            // buttonSeries
            // 
            this.buttonSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSeries.Location = new System.Drawing.Point(337, 15);
            this.buttonSeries.Name = "buttonSeries";
            this.buttonSeries.Size = new System.Drawing.Size(26, 27);
            this.buttonSeries.TabIndex = 0;
            this.buttonSeries.UseVisualStyleBackColor = true;
            this.buttonSeries.Click += new System.EventHandler(this.ButtonSeries_Click);
            // 
            // listBoxX
            // 
            this.listBoxX.AllowDrop = true;
            this.listBoxX.BackColor = System.Drawing.Color.White;
            this.listBoxX.AllowMultipleElements = false;
            this.listBoxX.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxX.Location = new System.Drawing.Point(0, 629);
            this.listBoxX.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxX.Name = "listBoxX";
            this.listBoxX.Size = new System.Drawing.Size(374, 33);
            this.listBoxX.TabIndex = 15;
            // 
            // labelX
            // 
            this.labelX.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelX.Location = new System.Drawing.Point(0, 597);
            this.labelX.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(374, 32);
            this.labelX.TabIndex = 14;
            this.labelX.Text = "X";
            // 
            // listBoxY
            // 
            this.listBoxY.AllowDrop = true;
            this.listBoxY.BackColor = System.Drawing.Color.White;
            this.listBoxY.AllowMultipleElements = false;
            this.listBoxY.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxY.Location = new System.Drawing.Point(0, 694);
            this.listBoxY.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxY.Name = "listBoxY";
            this.listBoxY.Size = new System.Drawing.Size(374, 33);
            this.listBoxY.TabIndex = 17;
            // 
            // labelY
            // 
            this.labelY.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelY.Location = new System.Drawing.Point(0, 0);
            this.labelY.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(374, 32);
            this.labelY.TabIndex = 16;
            this.labelY.Text = "Y";
            // 
            // buttonSwapXYHeatmap
            // 
            this.buttonSwapXYHeatmap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSwapXYHeatmap.Location = new System.Drawing.Point(324, 3);
            this.buttonSwapXYHeatmap.Name = "buttonSwapXYHeatmap";
            this.buttonSwapXYHeatmap.Size = new System.Drawing.Size(26, 27);
            this.buttonSwapXYHeatmap.TabIndex = 1;
            this.buttonSwapXYHeatmap.UseVisualStyleBackColor = true;
            this.buttonSwapXYHeatmap.Click += new System.EventHandler(this.ButtonSwapXYHeatmap_Click);
            // 
            // buttonSwapValuesArguments
            // 
            this.buttonSwapValuesArguments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSwapValuesArguments.Location = new System.Drawing.Point(324, 3);
            this.buttonSwapValuesArguments.Name = "buttonSwapValuesArguments";
            this.buttonSwapValuesArguments.Size = new System.Drawing.Size(26, 27);
            this.buttonSwapValuesArguments.TabIndex = 1;
            this.buttonSwapValuesArguments.UseVisualStyleBackColor = true;
            this.buttonSwapValuesArguments.Click += new System.EventHandler(this.ButtonSwapValuesArguments_Click);
            // 
            // panelY
            // 
            this.panelY.Controls.Add(this.buttonSwapXYHeatmap);
            this.panelY.Controls.Add(this.labelY);
            this.panelY.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelY.Location = new System.Drawing.Point(12, 480);
            this.panelY.Name = "panelY";
            this.panelY.Size = new System.Drawing.Size(276, 32);
            this.panelY.TabIndex = 1;
            // 
            // panelArguments
            // 
            this.panelArguments.Controls.Add(this.buttonSwapValuesArguments);
            this.panelArguments.Controls.Add(this.labelArguments);
            this.panelArguments.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelArguments.Location = new System.Drawing.Point(12, 480);
            this.panelArguments.Name = "panelArguments";
            this.panelArguments.Size = new System.Drawing.Size(276, 32);
            this.panelArguments.TabIndex = 1;
            // 
            // StiChartEditorFormV2
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(374, 778);
            this.Controls.Add(this.panelListBoxes);
            this.Controls.Add(this.contextMenuBar);
            this.Controls.Add(this.panelFooter);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(390, 56);
            this.Name = "StiChartEditorFormV2";
            this.Text = "Chart";
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).EndInit();
            this.panelSeriesType.ResumeLayout(false);
            this.panelIcon.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.panelOptions.ResumeLayout(false);
            this.panelListBoxes.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
