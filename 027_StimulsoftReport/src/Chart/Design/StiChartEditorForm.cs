/*
 * Runs a chart wizard that edits a chart on copies and writes the result back only when the wizard
 * finishes. The constructor clones the chart twice. tmpChartStyle is a scratch chart redrawn for
 * every thumbnail of the type and style galleries. tmpChartSettings gathers the chosen area,
 * style, labels, legend and copied series. Each page's VisibleChanged handler calls ApplySettings,
 * which makes fresh clones of the chosen area, labels and legend services and replays the page
 * controls' values into them, so the controls hold the state between pages. The series list box
 * stays index-aligned with tmpChartSettings.Series. Wizard_FinishClick copies the settings onto
 * the original chart, and Wizard_CancelClick puts back the area read at open.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Data;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Chart.Design
{
    public partial class StiChartEditorForm : StiForm
    {
        #region Variables
        /// <summary>
        /// Maps each add-series menu item to the series instance that a click on it will add. It is
        /// replaced with a new table each time the menu opens.
        /// </summary>
        private Hashtable menuItemsSeries;
        /// <summary>
        /// The chart under edit. In this class it is written only by Wizard_FinishClick and
        /// Wizard_CancelClick; every other step works on clones of it.
        /// </summary>
        private StiChart chart;
        /// <summary>
        /// Scratch clone shared by the type and style galleries. Each painted cell overwrites its
        /// area, style or series before drawing, so its state after a paint is whatever the last
        /// cell left.
        /// </summary>
        private StiChart tmpChartStyle;
        /// <summary>
        /// Clone that collects the edits. Its Series list must stay in the same order as
        /// lbSeries.Items, because SelectedSeries, MoveSeries and BtRemove_Click address both by
        /// the same index.
        /// </summary>
        private StiChart tmpChartSettings;
        /// <summary>
        /// Snapshot of the settings taken when the labels page opens. It stays null until then, and
        /// the labels paint and mouse handlers return early while it is null.
        /// </summary>
        private StiChart tmpChartLabels;
        /// <summary>
        /// Enabled area services ordered by Position; chartTypeId is an index into this array.
        /// </summary>
        private StiService[] chartAreas;
        /// <summary>
        /// Enabled chart styles. The chosen one is found by chartStyleId, which holds a StyleId
        /// rather than a list position.
        /// </summary>
        private List<StiChartStyle> chartStyles;
        /// <summary>
        /// Enabled series-labels services; chartLabelTypeId is an index into this array.
        /// </summary>
        private StiService[] chartLabelsTypes;
        /// <summary>
        /// The chosen labels cast with "as". It is null when the chosen labels are not of this
        /// kind, and cbxLabelsVisible_Click skips it then.
        /// </summary>
        private StiAxisSeriesLabels chartAxisLabelsSettings;
        /// <summary>
        /// The chosen labels cast as pie labels, or null. Whether it is null decides if the
        /// auto-rotation check box is enabled.
        /// </summary>
        private StiCenterPieLabels chartPieLabelsSettings;
        /// <summary>
        /// The chosen area cast as an axis area. It is null for areas without axes: the axis
        /// handlers then do nothing and the axes tabs are disabled.
        /// </summary>
        private StiAxisArea chartAxesSettings;
        /// <summary>
        /// Legend that the legend controls write into. Each write hands tmpChartSettings a separate
        /// clone of it.
        /// </summary>
        private StiLegend chartLegendSettings;
        /// <summary>
        /// Index into chartAreas of the chosen chart type; it starts on the chart's own area type
        /// when that type is enabled.
        /// </summary>
        private int chartTypeId = 0;
        /// <summary>
        /// StyleId of the chosen style, compared against each style's Core.StyleId when painting
        /// and by SelectedStyle.
        /// </summary>
        private StiChartStyleId chartStyleId;
        /// <summary>
        /// Index into chartLabelsTypes. The labels page moves it to the first accepted type when
        /// the chosen area does not accept the current one.
        /// </summary>
        private int chartLabelTypeId = 0;
        /// <summary>
        /// The chart's area at open, put back by Wizard_CancelClick.
        /// </summary>
        private IStiArea copyArea;
        private IStiArea lastArea;
        #endregion

        #region Components
        StiWizard Wizard;
        StiWizardPage wpChartType;
        StiWizardPage wpLabels;
        ScrollableControlAdv scChartType;
        StiWizardPage wpStyle;
        ScrollableControlAdv scChartStyle;
        StiTabControl stiTabControl1;
        StiWizardPage wpAxes;
        ScrollableControlAdv scAxes;
        StiTabControl tcAxes;
        StiTabControl tabControlLegend;
        StiCheckBox cbxReverseX;
        StiCheckBox cbxVisibleX;
        StiCheckBox cbxReverseY;
        StiCheckBox cbxVisibleY;
        StiTabPage tpAxisX;
        StiTabPage tpAxisY;
        StiNumericUpDown udAngleX;
        StiLabel lbAngleX;
        StiComboBox cbLabelsX;
        StiCheckBox cbxInterlacedX;
        StiComboBox cbGridLinesX;
        StiComboBox cbTicksX;
        StiComboBox cbAligmentX;
        StiLabel lbAligmentX;
        StiTextBox tbTitleX;
        StiNumericUpDown udMinorCountX;
        StiHeaderPanel gbLabelsX;
        StiHeaderPanel gbGridLinesX;
        StiHeaderPanel gbTicksX;
        StiLabel lbMinorCountX;
        StiHeaderPanel gbTitleX;
        StiHeaderPanel gbLabelsY;
        StiNumericUpDown udAngleY;
        StiLabel lbAngleY;
        StiComboBox cbLabelsY;
        StiHeaderPanel gbGridLinesY;
        StiCheckBox cbxInterlacedY;
        StiComboBox cbGridLinesY;
        StiHeaderPanel gbTicksY;
        StiNumericUpDown udMinorCountY;
        StiLabel lbMinorCountY;
        StiComboBox cbTicksY;
        StiHeaderPanel gbTitleY;
        StiComboBox cbAligmentY;
        StiLabel lbAligmentY;
        StiTextBox tbTitleY;
        StiCheckBox cbxLegendVisible;
        StiHeaderPanel gbAligment;
        StiLabel lbHorizontalAligment;
        StiLabel lbVerticalAligment;
        StiComboBox cbHorizontalAligment;
        StiComboBox cbVerticalAligment;
        StiHeaderPanel gbDirection;
        StiHeaderPanel gbMarker;
        StiHeaderPanel gbSpacing;
        StiTextBox tbLegendTitle;
        StiComboBox cbDirection;
        StiCheckBox cbxMarkerVisible;
        StiLabel lbWidth;
        StiLabel lbHeight;
        StiNumericUpDown udWidth;
        StiNumericUpDown udHeight;
        StiLabel lbVerticalSpacing;
        StiLabel lbHorizontalSpacing;
        StiNumericUpDown udVerticalSpacing;
        StiNumericUpDown udHorizontalSpacing;
        ScrollableControlAdv scLegends;
        StiComboBox cbValueType;
        StiTextBox tbTextBefore;
        StiTextBox tbTextAfter;
        StiLabel lbTextAfter;
        StiLabel lbAngle;
        StiCheckBox cbxAutoRotation;
        StiHeaderPanel gbLabels;
        StiTabPage gbLegends;
        StiNumericUpDown udLabelsAngle;
        StiListBox lbSeries;
        StiTextBox tbSeriesName;
        DataGridView dgPoints;
        DataSet dsPoints;
        DataTable dtPoints;
        /// <summary>
        /// The column objects are kept in fields because FillDateTablePoints removes every column
        /// and re-adds only the ones that fit the chosen area's series type.
        /// </summary>
        DataColumn dcArgument;
        DataColumn dcValue;
        DataColumn dcEndValue;
        DataColumn dcOpenValue;
        DataColumn dcCloseValue;
        DataColumn dcHighValue;
        DataColumn dcLowValue;
        /// <summary>
        /// Each tree box holds a dotted column path for one binding of the selected series; an
        /// empty text means that binding is unset.
        /// </summary>
        StiTreeViewBox twBoxArguments;
        StiTreeViewBox twBoxValues;
        StiTreeViewBox twBoxEndValues;
        StiTreeViewBox twBoxOpenValues;
        StiTreeViewBox twBoxCloseValues;
        StiTreeViewBox twBoxHighValues;
        StiTreeViewBox twBoxLowValues;
        public StiToolBar tbTool;
        StiToolButton tbMoveDown;
        StiToolButton tbMoveUp;
        StiToolButton stiToolButton3;
        StiToolButton tbRemove;
        StiButtonX tbAddSeries;
        StiHeaderPanel groupBoxTitle;
        StiLabel labelValueType;
        StiGroupLine stiGroupLine1;
        StiWizardPage wpLegend;
        StiWizardPage wpSeriesData;
        StiTabPage tabPageDataColumns;
        StiLabel labelValueDataColumn;
        StiLabel labelEndValueDataColumn;
        StiLabel labelOpenValueDataColumn;
        StiLabel labelCloseValueDataColumn;
        StiLabel labelHighValueDataColumn;
        StiLabel labelLowValueDataColumn;
        StiLabel labelArgumentDataColumn;
        StiTabPage tabPageListOfValues;
        StiLabel labelSeriesName;
        private ToolTip toolTip1;
        StiLabel lbTextBefore;
        ScrollableControlAdv scrollableLabels;
        StiButtonX tbNewDataSource;
        private StiGroupLine stiGroupLine2;
        private StiGroupLine stiGroupLine3;
        private StiPanel stiToolButton1;
        private StiPanelBox panelSeries;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        public StiChartEditorForm()
            : this(null)
        {
        }

        /// <summary>
        /// Builds the controls, clones the chart, loads the enabled area, style and label services,
        /// sets control defaults and fills the series list from copies of the chart's series. The
        /// cloning must come first, since GetChartAreas reads chart and writes tmpChartStyle.Area.
        /// </summary>
        public StiChartEditorForm(StiChart chart)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            InitializeComponent();
            // Inside a forms designer the constructor stops here, before it touches the chart or
            // the services.
            if (this.DesignMode) return;

            ShowIcon = false;
            // The help button only appears when the option is set; This_HelpButtonClicked handles
            // its click.
            if (StiOptions.Appearance.ShowFormsHelp)
                base.HelpButton = true;

            #region Init chart
            this.chart = chart;
            // Kept so that a cancel can assign the chart its starting area again.
            this.copyArea = chart.Area;
            // Gallery scratch chart; GetChartAreas gives it its first area below.
            this.tmpChartStyle = chart.Clone() as StiChart;
            // Clone that collects the edited settings. Its series are cleared and refilled below
            // with copies of the original series.
            this.tmpChartSettings = chart.Clone() as StiChart;
            this.tmpChartSettings.Series.Clear();
            #endregion

            // Besides returning the list, this sets chartTypeId, tmpChartStyle.Area and the type
            // gallery's scroll height, so it must run after tmpChartStyle exists.
            this.chartAreas = this.GetChartAreas();
            this.chartStyles = this.GetChartStyles();

            this.chartLabelsTypes = this.GetLabelTypes();

            // Localize fills the combo boxes' item lists. The SelectedIndex assignments below
            // index into those lists, so they must come after it.
            Localize();

            // Index 0 is Value in the value-type table of ApplyLabelsSettings.
            cbValueType.SelectedIndex = 0;

            tbTextBefore.Text = "";
            tbTextAfter.Text = "";
            udLabelsAngle.Value = 0;
            cbxAutoRotation.Checked = false;

            cbxVisibleX.Checked = true;
            cbxReverseX.Checked = false;
            tbTitleX.Text = "";
            // Index 1 is Center for GetAlignment.
            cbAligmentX.SelectedIndex = 1;
            // Index 1 means major ticks shown and minor ticks hidden in ApplyAxisSettings.
            cbTicksX.SelectedIndex = 1;
            // Minor tick count used when index 2 (all ticks) is chosen.
            udMinorCountX.Value = 4;
            // Index 1 means major grid lines only.
            cbGridLinesX.SelectedIndex = 1;
            cbxInterlacedX.Checked = true;
            // Index 1 is OneLine for GetPlacement.
            cbLabelsX.SelectedIndex = 1;
            udAngleX.Value = 0;

            cbxVisibleY.Checked = true;
            cbxReverseY.Checked = false;
            tbTitleY.Text = "";
            // The Y axis starts with the same defaults as the X axis.
            cbAligmentY.SelectedIndex = 1;
            cbTicksY.SelectedIndex = 1;
            udMinorCountY.Value = 4;
            cbGridLinesY.SelectedIndex = 1;
            cbxInterlacedY.Checked = true;
            cbLabelsY.SelectedIndex = 1;
            udAngleY.Value = 0;

            cbxLegendVisible.Checked = true;
            tbLegendTitle.Text = "";
            // Index 1 is Left in the horAlignments table of cbxLegendVisible_Click.
            cbHorizontalAligment.SelectedIndex = 1;
            // Index 1 is Top in the vertAlignments table.
            cbVerticalAligment.SelectedIndex = 1;
            // Index 2 is TopToBottom in the directions table.
            cbDirection.SelectedIndex = 2;
            cbxMarkerVisible.Checked = true;
            // Legend marker size in the same units that cbxLegendVisible_Click passes to
            // MarkerSize.
            udWidth.Value = 10;
            udHeight.Value = 10;
            udHorizontalSpacing.Value = 4;
            udVerticalSpacing.Value = 2;

            // Empty text means no column binding. SetSeriesData then stores the grid rows as the
            // series' lists of values.
            twBoxArguments.Text = "";
            twBoxValues.Text = "";
            twBoxEndValues.Text = "";
            twBoxOpenValues.Text = "";
            twBoxCloseValues.Text = "";
            twBoxHighValues.Text = "";
            twBoxLowValues.Text = "";

            // Shapes the points table before the loop. Selecting each list item below can raise
            // lbSeries_SelectedIndexChanged, whose GetSeriesData loads points only when the table
            // has a Value column.
            FillDateTablePoints(tmpChartSettings.Area);
            foreach (StiSeries chartSerie in chart.Series)
            {
                // The settings clone gets a copy of each series, so the original chart's series
                // change only in Wizard_FinishClick.
                var serie = chartSerie.Clone() as StiSeries;
                tmpChartSettings.Series.Add(serie);
                // Colors the copy from the original chart's style, the same way AddSeries colors
                // new series.
                serie.Core.ApplyStyle(chart.Style, chart.Style.Core.GetColorBySeries(serie, serie.Core?.SeriesColors));

                var seriesTitle = new StiSeriesTitle(serie);
                lbSeries.Items.Add(seriesTitle);
                // Leaves the last series selected. Each selection change first saves the
                // previously selected series' bindings and points.
                lbSeries.SelectedIndex = lbSeries.Items.Count - 1;
            }

            // The grid and the two main binding boxes only work on a selected series.
            // UpdateSeriesControls keeps this rule after adds and removes.
            dgPoints.Enabled = lbSeries.Items.Count > 0;
            twBoxArguments.Enabled = lbSeries.Items.Count > 0;
            twBoxValues.Enabled = lbSeries.Items.Count > 0;

            tbNewDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            // Starts on the enabled style with the largest StyleId. SelectedStyle falls back to
            // the first style when no style has that id.
            this.chartStyleId = StiOptions.Services.ChartStyles.Where(s => s.ServiceEnabled).ToList().OrderByDescending(s => s.Core.StyleId).FirstOrDefault().Core.StyleId;

            // Scales grid header and row heights, 20 pixels at normal scale.
            DoScaling();

            // A placeholder sub item; ButtonAddSeries_PopupOpen clears the list and refills it
            // with the series types when the menu opens.
            tbAddSeries.SubItems.Add(new StiButtonItemX());
        }

        /// <summary>
        /// Index of the series whose bindings and points the boxes and grid currently show. -1
        /// means nothing is waiting to be saved. MoveSeries and BtRemove_Click set it to -1 before
        /// editing the list, so the selection changes they cause do not save the grid into
        /// whichever series now holds the old index.
        /// </summary>
        int lastSelectedSeries = -1;

        /// <summary>
        /// Builds the report dictionary tree for each tree box when it opens.
        /// </summary>
        StiDataBuilder dataBuilder = new StiDataBuilder();

        #region Methods.Localize
        /// <summary>
        /// Sets captions and fills the combo boxes in fixed orders. Those orders are the ones read
        /// by the index tables in ApplyLabelsSettings, GetAlignment, GetPlacement and
        /// cbxLegendVisible_Click, so reordering items here changes what each index means.
        /// </summary>
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "ChartWizardForm");

            // tabPage Charts
            this.wpChartType.Text = StiLocalization.Get("Chart", "ChartType");
            this.wpStyle.Text = StiLocalization.Get("Chart", "Style");
            this.wpLegend.Text = StiLocalization.Get("Chart", "Legend");
            this.wpLabels.Text = StiLocalization.Get("Chart", "Labels");
            this.wpSeriesData.Text = StiLocalization.Get("Chart", "Serieses");
            this.wpAxes.Text = StiLocalization.Get("Chart", "Axes");

            this.tbAddSeries.Text = StiHint.CreateHint(StiLocalization.Get("Chart", "AddSeries"));
            this.toolTip1.SetToolTip(this.tbRemove, StiLocalization.Get("Chart", "RemoveSeries"));
            this.toolTip1.SetToolTip(this.tbMoveUp, StiLocalization.Get("Chart", "MoveSeriesUp"));
            this.toolTip1.SetToolTip(this.tbMoveDown, StiLocalization.Get("Chart", "MoveSeriesDown"));

            // Wizard buttons
            this.Wizard.BackText = StiLocalization.Get("Wizards", "ButtonBack");
            this.Wizard.CancelText = StiLocalization.Get("Wizards", "ButtonCancel");
            this.Wizard.FinishText = StiLocalization.Get("Wizards", "ButtonFinish");
            this.Wizard.NextText = StiLocalization.Get("Wizards", "ButtonNext");

            // tabPage Data
            this.tabPageDataColumns.Text = StiLocalization.Get("Chart", "DataColumns");
            this.tabPageListOfValues.Text = StiLocalization.Get("Chart", "ListOfValues");

            // labels
            this.labelSeriesName.Text = Loc.GetCleaned("Chart", "LabelSeriesName");
            this.labelArgumentDataColumn.Text = Loc.GetCleaned("Chart", "LabelArgumentDataColumn");
            this.labelValueDataColumn.Text = Loc.GetCleaned("Chart", "LabelValueDataColumn");
            this.labelEndValueDataColumn.Text = Loc.GetCleaned("Chart", "LabelEndValueDataColumn");
            this.labelOpenValueDataColumn.Text = Loc.GetCleaned("Chart", "LabelOpenValueDataColumn");
            this.labelCloseValueDataColumn.Text = Loc.GetCleaned("Chart", "LabelCloseValueDataColumn");
            this.labelHighValueDataColumn.Text = Loc.GetCleaned("Chart", "LabelHighValueDataColumn");
            this.labelLowValueDataColumn.Text = Loc.GetCleaned("Chart", "LabelLowValueDataColumn");

            // tabPage Labels
            this.gbLabels.Text = Loc.GetCleaned("Chart", "Labels");
            this.labelValueType.Text = Loc.GetCleaned("Chart", "LabelValueType");
            this.lbTextBefore.Text = Loc.GetCleaned("Chart", "LabelTextBefore");
            this.lbTextAfter.Text = Loc.GetCleaned("Chart", "LabelTextAfter");
            this.lbAngle.Text = Loc.GetCleaned("Chart", "LabelAngle");
            this.cbxAutoRotation.Text = Loc.GetCleaned("Chart", "CheckBoxAutoRotation");

            // tabPage Axes
            this.tpAxisX.Text = Loc.GetCleaned("Chart", "AxisX");
            this.gbTitleX.Text = Loc.GetCleaned("PropertyMain", "Title");
            this.lbAligmentX.Text = Loc.GetCleaned("Chart", "LabelTitleAlignment");
            this.gbTicksX.Text = Loc.GetCleaned("PropertyMain", "Ticks");
            this.lbMinorCountX.Text = Loc.GetCleaned("Chart", "LabelMinorCount");
            this.gbGridLinesX.Text = Loc.GetCleaned("Chart", "GridLines");
            this.cbxInterlacedX.Text = Loc.GetCleaned("Chart", "GridInterlaced");
            this.gbLabelsX.Text = Loc.GetCleaned("PropertyMain", "Labels");
            this.lbAngleX.Text = Loc.GetCleaned("Chart", "LabelAngle");
            this.cbxVisibleX.Text = Loc.GetCleaned("PropertyMain", "Visible");
            this.cbxReverseX.Text = Loc.GetCleaned("Chart", "AxisReverse");

            this.tpAxisY.Text = Loc.GetCleaned("Chart", "AxisY");
            this.gbTitleY.Text = Loc.GetCleaned("PropertyMain", "Title");
            this.lbAligmentY.Text = Loc.GetCleaned("Chart", "LabelTitleAlignment");
            this.gbTicksY.Text = Loc.GetCleaned("PropertyMain", "Ticks");
            this.lbMinorCountY.Text = Loc.GetCleaned("Chart", "LabelMinorCount");
            this.gbGridLinesY.Text = Loc.GetCleaned("Chart", "GridLines");
            this.cbxInterlacedY.Text = Loc.GetCleaned("Chart", "GridInterlaced");
            this.gbLabelsY.Text = Loc.GetCleaned("PropertyMain", "Labels");
            this.lbAngleY.Text = Loc.GetCleaned("Chart", "LabelAngle");
            this.cbxVisibleY.Text = Loc.GetCleaned("PropertyMain", "Visible");
            this.cbxReverseY.Text = Loc.GetCleaned("Chart", "AxisReverse");

            this.gbLegends.Text = Loc.GetCleaned("Chart", "Legend");

            this.groupBoxTitle.Text = Loc.GetCleaned("PropertyMain", "Title");
            this.gbAligment.Text = Loc.GetCleaned("PropertyMain", "Alignment");
            this.lbHorizontalAligment.Text = Loc.GetCleaned("Chart", "LabelAlignmentHorizontal");
            this.lbVerticalAligment.Text = Loc.GetCleaned("Chart", "LabelAlignmentVertical");
            this.gbDirection.Text = Loc.GetCleaned("PropertyMain", "Direction");
            this.gbMarker.Text = Loc.GetCleaned("Chart", "Marker");
            this.cbxMarkerVisible.Text = Loc.GetCleaned("PropertyMain", "Visible");
            this.lbWidth.Text = Loc.GetCleaned("Wizards", "LabelWidth");
            this.lbHeight.Text = Loc.GetCleaned("Wizards", "LabelHeight");
            this.gbSpacing.Text = Loc.GetCleaned("Chart", "LegendSpacing");
            this.lbHorizontalSpacing.Text = Loc.GetCleaned("Chart", "LabelAlignmentHorizontal");
            this.lbVerticalSpacing.Text = Loc.GetCleaned("Chart", "LabelAlignmentVertical");
            this.cbxLegendVisible.Text = Loc.GetCleaned("PropertyMain", "Visible");

            // Seven entries in the same order as the valueTypes array in ApplyLabelsSettings.
            this.cbValueType.Items.Clear();
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitle"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgument"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValueArgument"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgumentValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleArgument"));

            // Near, Center, Far at indexes 0, 1 and 2, as GetAlignment reads them.
            this.cbAligmentX.Items.Clear();
            this.cbAligmentX.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentNear"));
            this.cbAligmentX.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentCenter"));
            this.cbAligmentX.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentFar"));

            // None, Major, All: index 0 hides ticks, 1 shows major ticks, 2 also shows minor
            // ticks.
            this.cbTicksX.Items.Clear();
            this.cbTicksX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksNone"));
            this.cbTicksX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksMajor"));
            this.cbTicksX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksAll"));

            // Same none, major, all scheme, applied to the grid lines.
            this.cbGridLinesX.Items.Clear();
            this.cbGridLinesX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesNone"));
            this.cbGridLinesX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesMajor"));
            this.cbGridLinesX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesAll"));

            // None, OneLine, TwoLines at indexes 0, 1 and 2, as GetPlacement reads them.
            this.cbLabelsX.Items.Clear();
            this.cbLabelsX.Items.Add(StiLocalization.Get("PropertyEnum", "StiLabelsPlacementNone"));
            this.cbLabelsX.Items.Add(StiLocalization.Get("PropertyEnum", "StiLabelsPlacementOneLine"));
            this.cbLabelsX.Items.Add(StiLocalization.Get("PropertyEnum", "StiLabelsPlacementTwoLines"));

            this.cbAligmentY.Items.Clear();
            this.cbAligmentY.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentNear"));
            this.cbAligmentY.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentCenter"));
            this.cbAligmentY.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentFar"));

            this.cbTicksY.Items.Clear();
            this.cbTicksY.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksNone"));
            this.cbTicksY.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksMajor"));
            this.cbTicksY.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksAll"));

            this.cbGridLinesY.Items.Clear();
            this.cbGridLinesY.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesNone"));
            this.cbGridLinesY.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesMajor"));
            this.cbGridLinesY.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesAll"));

            this.cbLabelsY.Items.Clear();
            this.cbLabelsY.Items.Add(StiLocalization.Get("PropertyEnum", "StiLabelsPlacementNone"));
            this.cbLabelsY.Items.Add(StiLocalization.Get("PropertyEnum", "StiLabelsPlacementOneLine"));
            this.cbLabelsY.Items.Add(StiLocalization.Get("PropertyEnum", "StiLabelsPlacementTwoLines"));

            // Five positions in the order of horAlignments in cbxLegendVisible_Click.
            this.cbHorizontalAligment.Items.Clear();
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentLeftOutside"));
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentLeft"));
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentCenter"));
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentRight"));
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentRightOutside"));

            // Five positions in the order of vertAlignments.
            this.cbVerticalAligment.Items.Clear();
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentTopOutside"));
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentTop"));
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentCenter"));
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentBottom"));
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentBottomOutside"));

            // Four directions in the order of the directions table.
            this.cbDirection.Items.Clear();
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionLeftToRight"));
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionRightToLeft"));
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionTopToBottom"));
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionBottomToTop"));
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region StiSeriesTitle
        /// <summary>
        /// A list box item that shows its series' name: its Title, else its type's name, as the
        /// add-series menu and the legend name it. Because it reads the name on every call,
        /// a renamed series appears after a repaint without replacing the item.
        /// </summary>
        public class StiSeriesTitle
        {
            private StiSeries series;

            public StiSeriesTitle(StiSeries series)
            {
                this.series = series;
            }

            public override string ToString()
            {
                return series?.ToString();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Row and header heights go through the UI scale so the grid matches the screen's scaling.
        /// </summary>
        private void DoScaling()
        {
            this.dgPoints.ColumnHeadersHeight = StiScaleUI.YYI(20);
            this.dgPoints.RowTemplate.Height = StiScaleUI.YYI(20);
        }

        /// <summary>
        /// Returns the enabled area services sorted by Position. As side effects it picks
        /// chartTypeId, gives tmpChartSettings' sibling tmpChartStyle its area and sizes the type
        /// gallery. For example, with 7 areas the scroll height is (6 / 3) * 185 + 186 = 556, which
        /// covers three rows whose last cell ends at 370 + 180.
        /// </summary>
        private StiService[] GetChartAreas()
        {
            var chartAreas = StiConfig.Services.GetServices(typeof(StiArea)).ToArray()
                .Where(s => s.ServiceEnabled).OrderBy(s => ((StiArea)s).Core.Position).ToArray();

            // Falls back to the first area when the chart has no area or its type is not among the
            // enabled services.
            this.chartTypeId = 0;
            // This runs from the constructor before the style gallery is built, so tmpChartStyle
            // needs an area before any page is painted.
            var currentArea = chartAreas.FirstOrDefault(a => a.GetType() == chart.Area?.GetType());
            if (currentArea != null) this.chartTypeId = System.Array.IndexOf(chartAreas, currentArea);
            // The scratch chart receives a clone, so the gallery never changes the service object
            // in chartAreas.
            this.tmpChartStyle.Area = chartAreas[this.chartTypeId].Clone() as StiArea;

            // Thumbnails sit three to a row, each 185 pixels tall.
            this.scChartType.ScrollHeight = ((chartAreas.Length - 1) / 3) * 185 + 186;
            return chartAreas;
        }

        /// <summary>
        /// Same three-per-row sizing as the type gallery. For example, 4 styles give (3 / 3) * 185
        /// + 186 = 371.
        /// </summary>
        private List<StiChartStyle> GetChartStyles()
        {
            var styles = StiOptions.Services.ChartStyles.Where(s => s.ServiceEnabled).ToList();
            this.scChartStyle.ScrollHeight = ((styles.Count - 1) / 3) * 185 + 186;
            return styles;
        }

        /// <summary>
        /// Enabled label services in the order the service registry returns them; the labels
        /// gallery and chartLabelTypeId use this order.
        /// </summary>
        private StiService[] GetLabelTypes()
        {
            return StiConfig.Services.GetServices(typeof(StiSeriesLabels)).ToArray().Where(s => s.ServiceEnabled).ToArray();
        }

        /// <summary>
        /// Null only when no style is enabled; ApplyStyles and wpChartType_VisibleChanged use ?. so
        /// a null style clone is passed on.
        /// </summary>
        private StiChartStyle SelectedStyle =>
            chartStyles.FirstOrDefault(s => s.Core.StyleId == chartStyleId) ?? chartStyles.FirstOrDefault();

        /// <summary>
        /// Replaces the series with two new ones of the area's default type, so every preview draws
        /// the same kind of sample data.
        /// </summary>
        private void AddDefaultSeries(StiChart chart)
        {
            chart.Series.Clear();
            var type = chart.Area.GetDefaultSeriesType();

            chart.Series.Add(StiActivator.CreateObject(type) as StiSeries);
            chart.Series.Add(StiActivator.CreateObject(type) as StiSeries);
        }

        /// <summary>
        /// Fills the cell with the highlight color, then outlines it one pixel in with a 2-pixel
        /// pen. The preview drawn afterwards lands on top of this background.
        /// </summary>
        private void DrawSelectRect(Graphics g, int x, int y, int x_size, int y_size)
        {
            using (var pen = new Pen(StiColors.SelectedText, 2))
            using (var brush = new SolidBrush(StiColors.Selected))
            {
                g.FillRectangle(brush, x, y, x_size, y_size);
                g.DrawRectangle(pen, x + 1, y + 1, x_size, y_size);
            }
        }

        /// <summary>
        /// Centers the caption horizontally and pins it to the bottom edge of the given rectangle.
        /// </summary>
        private static void DrawCaption(Graphics g, string text, Rectangle rect)
        {
            using (var brush = new SolidBrush(Color.Black))
            using (var font = new Font("Arial", 8))
            using (var stringFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far })
            {
                g.DrawString(text, font, brush, rect, stringFormat);
            }
        }

        /// <summary>
        /// The cells of the galleries: three a row at x = 5, 195 and 385, rows 185 pixels apart; the paint and
        /// the hit test share them.
        /// </summary>
        private static Rectangle GetCellRect(int index, int scrollY)
        {
            // For example, index 4 is column 1, row 1, giving x = 195 and y = 185 + scrollY.
            // Adding scrollY moves every row with the scroll position.
            return new Rectangle(5 + (index % 3) * 190, (index / 3) * 185 + scrollY, 170, 180);
        }

        /// <summary>
        /// The chart fills a 160-pixel band from 22 pixels below the cell top, and the caption a
        /// 24-pixel band from 4 pixels below it. Each is drawn only when it overlaps 0 to height,
        /// so cells scrolled out of view cost no drawing.
        /// </summary>
        private void DrawPreview(Graphics g, Rectangle cell, int height, string caption)
        {
            var rect = new Rectangle(cell.X, cell.Y + 22, 170, 160);
            if (rect.Top <= height && rect.Bottom >= 0)
                this.tmpChartStyle.DrawChart(g, rect, false, false);

            rect = new Rectangle(cell.X, cell.Y + 4, 170, 24);
            if (rect.Top <= height && rect.Bottom >= 0)
                DrawCaption(g, caption, rect);
        }

        /// <summary>
        /// Puts a clone of the chosen style on the settings chart and also pushes it into each
        /// cached labels, axes and legend object. Those objects are separate from tmpChartSettings
        /// until their handlers copy them in, so they need the style here too.
        /// </summary>
        private void ApplyStyles()
        {
            // A null SelectedStyle leaves the settings chart with a null style.
            this.tmpChartSettings.Style = this.SelectedStyle?.Clone() as StiChartStyle;

            this.chartAxisLabelsSettings?.Core.ApplyStyle(this.tmpChartSettings.Style);
            this.chartPieLabelsSettings?.Core.ApplyStyle(this.tmpChartSettings.Style);
            this.chartAxesSettings?.ApplyStyle(this.tmpChartSettings.Style);
            this.chartLegendSettings?.ApplyStyle(this.tmpChartSettings.Style);

            this.tmpChartSettings.ApplyStyle();
        }

        /// <summary>
        /// Rebuilds the working settings from the chosen type, style and labels, then replays the values of
        /// the controls through each page's handler.
        /// </summary>
        private void ApplySettings(object sender, EventArgs e)
        {
            this.tmpChartStyle.Area.ShowShadow = false;

            // A fresh clone each time, so earlier axis edits are discarded and rebuilt from the
            // axis controls by the replay below. It is null for areas that are not axis areas.
            this.chartAxesSettings = this.chartAreas[this.chartTypeId].Clone() as StiAxisArea;
            // Usually only one of these two casts succeeds, depending on the kind of the chosen
            // labels service; the other stays null and is skipped.
            this.chartAxisLabelsSettings = this.chartLabelsTypes[this.chartLabelTypeId].Clone() as StiAxisSeriesLabels;
            this.chartPieLabelsSettings = this.chartLabelsTypes[this.chartLabelTypeId].Clone() as StiCenterPieLabels;
            // Taken from the scratch chart's legend. The legend controls' values are written onto
            // it by the replay below.
            this.chartLegendSettings = this.tmpChartStyle.Legend.Clone() as StiLegend;

            // A fresh area replaces any earlier one. When the area has axes, cbxVisibleX_Click and
            // cbxVisibleY_Click below make chartAxesSettings the settings area instead.
            this.tmpChartSettings.Area = this.chartAreas[this.chartTypeId].Clone() as StiArea;
            this.tmpChartSettings.SeriesLabels = this.chartLabelsTypes[this.chartLabelTypeId].Clone() as StiSeriesLabels;

            // The style goes on before the control values are replayed, so the replayed values are
            // written last.
            this.ApplyStyles();

            // Each handler copies its page's controls into the cached objects and hands the result
            // to tmpChartSettings. The controls keep their values when pages change, so this
            // carries the choices into the new clones.
            this.cbxLabelsVisible_Click(sender, e);
            this.cbxVisibleX_Click(sender, e);
            this.cbxVisibleY_Click(sender, e);
            this.cbxLegendVisible_Click(sender, e);
        }

        /// <summary>
        /// Walks the tree one path segment at a time; returns the deepest node that matched.
        /// </summary>
        private TreeNode SelectNode(TreeNodeCollection nodes, string[] strs, int index)
        {
            // For example, the path "Orders.Customer.Name" matches "Orders" among the top nodes,
            // then "Customer" among its children. If no "Name" is found under "Customer", the
            // Customer node is returned. Null comes back only when the first segment matches
            // nothing at this level.
            TreeNode node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == strs[index]);
            if (node == null) return null;

            TreeNode subNode = null;
            if (++index < strs.Length) subNode = this.SelectNode(node.Nodes, strs, index);
            return subNode ?? node;
        }

        /// <summary>
        /// The points table has the columns of the values that the area's series take: the end value of
        /// ranges, the open, close, high and low values of financial series.
        /// </summary>
        private void FillDateTablePoints(IStiArea area)
        {
            // A null area gives no series type, so the table gets only the argument and value
            // columns.
            var seriesType = area?.GetDefaultSeriesType();
            var isRange = seriesType != null && typeof(IStiRangeSeries).IsAssignableFrom(seriesType);
            var isFinancial = seriesType != null && typeof(StiFinancialSeries).IsAssignableFrom(seriesType);

            // Rows are dropped with the columns, so callers must reload the points afterwards
            // (GetSeriesData does this on selection).
            this.dtPoints.Rows.Clear();
            this.dtPoints.Columns.Clear();
            this.dtPoints.Columns.Add(this.dcArgument);
            // For example, a financial area gets Argument, Open, Close, High, Low; a range area
            // gets Argument, Value, EndValue; any other area gets Argument, Value.
            if (isFinancial)
                this.dtPoints.Columns.AddRange(new[] { this.dcOpenValue, this.dcCloseValue, this.dcHighValue, this.dcLowValue });
            else
                this.dtPoints.Columns.Add(this.dcValue);
            if (isRange) this.dtPoints.Columns.Add(this.dcEndValue);

            // Only the binding boxes whose column exists for this series kind stay enabled;
            // financial series have no single value binding.
            this.twBoxValues.Enabled = this.labelValueDataColumn.Enabled = !isFinancial;
            this.twBoxEndValues.Enabled = this.labelEndValueDataColumn.Enabled = isRange;
            this.twBoxOpenValues.Enabled = this.labelOpenValueDataColumn.Enabled = isFinancial;
            this.twBoxCloseValues.Enabled = this.labelCloseValueDataColumn.Enabled = isFinancial;
            this.twBoxHighValues.Enabled = this.labelHighValueDataColumn.Enabled = isFinancial;
            this.twBoxLowValues.Enabled = this.labelLowValueDataColumn.Enabled = isFinancial;
        }

        /// <summary>
        /// Saves the selected series using the bindings now shown in the argument and value boxes.
        /// </summary>
        private void SetSeriesData(StiSeries series)
        {
            this.SetSeriesData(series, this.twBoxArguments.Text, this.twBoxValues.Text);
        }

        /// <summary>
        /// Writes both bindings onto the series. When neither is set, it stores the grid rows as
        /// semicolon-joined lists: rows (A, 1) and (B, 2) become "A;B" and "1;2". When either is
        /// set, the grid rows are removed, because the data then come from columns. End, open,
        /// close, high and low bindings are set by their own handlers, not here.
        /// </summary>
        private void SetSeriesData(StiSeries series, string argumentDataColumn, string valueDataColumn)
        {
            series.ArgumentDataColumn = argumentDataColumn;
            series.ValueDataColumn = valueDataColumn;
            if (argumentDataColumn.Length == 0 && valueDataColumn.Length == 0)
            {
                // An empty grid or a table without a Value column (the financial shape) leaves the
                // series' lists as they were.
                if (this.dtPoints.Rows.Count > 0 && this.dtPoints.Columns.Contains(this.dcValue.ColumnName))
                {
                    var rows = this.dtPoints.Rows.Cast<DataRow>().ToList();
                    series.ListOfArguments.Value = string.Join(";", rows.Select(r => r[this.dcArgument].ToString()));
                    series.ListOfValues.Value = string.Join(";", rows.Select(r => r[this.dcValue].ToString()));
                }
            }
            else
            {
                this.dtPoints.Rows.Clear();
            }
        }

        /// <summary>
        /// The reverse of SetSeriesData: it fills the boxes from the series and rebuilds the grid
        /// from its lists only when both main bindings are empty.
        /// </summary>
        private void GetSeriesData(StiSeries series)
        {
            this.twBoxArguments.Text = series.ArgumentDataColumn;
            this.twBoxValues.Text = series.ValueDataColumn;
            // Series that are not range or financial series show empty boxes for those bindings.
            this.twBoxEndValues.Text = (series as IStiRangeSeries)?.ValueDataColumnEnd ?? "";
            var financial = series as StiFinancialSeries;
            this.twBoxOpenValues.Text = financial?.ValueDataColumnOpen ?? "";
            this.twBoxCloseValues.Text = financial?.ValueDataColumnClose ?? "";
            this.twBoxHighValues.Text = financial?.ValueDataColumnHigh ?? "";
            this.twBoxLowValues.Text = financial?.ValueDataColumnLow ?? "";

            this.dtPoints.Rows.Clear();
            if (this.twBoxArguments.Text.Length == 0 && this.twBoxValues.Text.Length == 0 && this.dtPoints.Columns.Contains(this.dcValue.ColumnName))
            {
                // For example, arguments "A;B" with values "1;x;3" give rows (A, 1) and (3, 3).
                // "x" fails to parse and is skipped, and the third value has no argument, so its
                // own text is used.
                var arguments = series.ListOfArguments?.Value?.Split(';') ?? new string[0];
                var values = series.ListOfValues?.Value?.Split(';') ?? new string[0];
                for (int i = 0; i < values.Length; i++)
                {
                    if (!double.TryParse(values[i], out var value)) continue;
                    var dataRow = this.dtPoints.NewRow();
                    dataRow[this.dcArgument] = i < arguments.Length ? arguments[i] : value.ToString();
                    dataRow[this.dcValue] = value;
                    this.dtPoints.Rows.Add(dataRow);
                }
            }
        }

        /// <summary>
        /// Keeps the grid and the two main binding boxes enabled only while at least one series
        /// exists.
        /// </summary>
        private void UpdateSeriesControls()
        {
            var hasSeries = this.lbSeries.Items.Count > 0;
            this.dgPoints.Enabled = hasSeries;
            this.twBoxArguments.Enabled = hasSeries;
            this.twBoxValues.Enabled = hasSeries;
        }

        /// <summary>
        /// Relies on lbSeries.Items and tmpChartSettings.Series sharing indexes; -1 (no selection)
        /// gives null.
        /// </summary>
        private StiSeries SelectedSeries =>
            this.lbSeries.SelectedIndex >= 0 ? this.tmpChartSettings.Series[this.lbSeries.SelectedIndex] : null;

        /// <summary>
        /// Adds a new series with one sample point. Scatter series get the numeric argument "1" and
        /// others the letter "A". The value is the new series count, so with two series already
        /// present the new one gets "3". Selecting the new item saves the previous series and loads
        /// this one.
        /// </summary>
        private void AddSeries(StiSeries series)
        {
            if (series is IStiScatterSeries)
                series.ListOfArguments.Value = "1";
            else
                series.ListOfArguments.Value = "A";

            series.ListOfValues.Value = (this.tmpChartSettings.Series.Count + 1).ToString();
            this.tmpChartSettings.Series.Add(series);
            series.Core.ApplyStyle(this.chart.Style, this.chart.Style.Core.GetColorBySeries(series, series.Core?.SeriesColors));

            this.lbSeries.Items.Add(new StiSeriesTitle(series));
            this.lbSeries.SelectedIndex = this.lbSeries.Items.Count - 1;

            UpdateSeriesControls();
        }

        /// <summary>
        /// Moves the series in both collections so that they stay aligned. It returns when nothing
        /// is selected or the target is outside the list, which covers moving the first series up
        /// or the last one down.
        /// </summary>
        private void MoveSeries(int index, int newIndex)
        {
            if (index < 0 || newIndex < 0 || newIndex >= this.lbSeries.Items.Count) return;

            var series = this.tmpChartSettings.Series[index];
            this.tmpChartSettings.Series.RemoveAt(index);
            this.tmpChartSettings.Series.Insert(newIndex, series);

            var item = this.lbSeries.Items[index];
            // Cleared before the list edits, whose selection changes would otherwise save the grid
            // into the series that now holds the old index.
            this.lastSelectedSeries = -1;
            this.lbSeries.Items.RemoveAt(index);
            this.lbSeries.Items.Insert(newIndex, item);
            this.lbSeries.SelectedIndex = newIndex;
            this.lbSeries.Invalidate();
        }

        /// <summary>
        /// Copies the label controls into the given labels object and makes that object itself the
        /// settings chart's labels, so later edits to it show there without another assignment.
        /// </summary>
        private void ApplyLabelsSettings(StiSeriesLabels labels)
        {
            var valueTypes = new[]
            {
                StiSeriesLabelsValueType.Value, StiSeriesLabelsValueType.SeriesTitle, StiSeriesLabelsValueType.Argument,
                StiSeriesLabelsValueType.ValueArgument, StiSeriesLabelsValueType.ArgumentValue,
                StiSeriesLabelsValueType.SeriesTitleValue, StiSeriesLabelsValueType.SeriesTitleArgument
            };
            // An index outside the table, such as -1, leaves the value type unchanged.
            if (this.cbValueType.SelectedIndex >= 0 && this.cbValueType.SelectedIndex < valueTypes.Length)
                labels.ValueType = valueTypes[this.cbValueType.SelectedIndex];

            labels.TextBefore = this.tbTextBefore.Text;
            labels.TextAfter = this.tbTextAfter.Text;
            // The numeric box's decimal is narrowed to float for the angle.
            labels.Angle = (float)this.udLabelsAngle.Value;

            this.tmpChartSettings.SeriesLabels = labels;
            this.scrollableLabels.Invalidate();
        }

        private static StringAlignment GetAlignment(StiComboBox comboBox)
        {
            // Index 0 gives Near, 2 gives Far, and any other index, including -1, gives Center.
            return comboBox.SelectedIndex == 0 ? StringAlignment.Near : comboBox.SelectedIndex == 2 ? StringAlignment.Far : StringAlignment.Center;
        }

        private static StiLabelsPlacement GetPlacement(StiComboBox comboBox)
        {
            // Index 0 gives None, 2 gives TwoLines, and any other index gives OneLine.
            return comboBox.SelectedIndex == 0 ? StiLabelsPlacement.None : comboBox.SelectedIndex == 2 ? StiLabelsPlacement.TwoLines : StiLabelsPlacement.OneLine;
        }

        /// <summary>
        /// One axis takes the values of its page: visible, title, ticks (none, major, all), grid lines and
        /// interlacing, labels.
        /// </summary>
        private static void ApplyAxisSettings(IStiAxis axis, StiGridLines gridLines, IStiInterlacing interlacing,
            bool visible, string title, StiComboBox alignment, StiComboBox ticks, decimal minorCount, StiComboBox grid,
            bool interlaced, StiComboBox labels, decimal angle)
        {
            axis.Visible = visible;
            axis.Title.Text = title;
            axis.Title.Alignment = GetAlignment(alignment);
            // For example, ticks index 2 makes both major and minor ticks visible, index 1 only
            // major ticks, and index 0 (or -1) neither.
            axis.Ticks.Visible = ticks.SelectedIndex >= 1;
            axis.Ticks.MinorVisible = ticks.SelectedIndex == 2;
            // The decimal count is cast to int, dropping any fraction.
            axis.Ticks.MinorCount = (int)minorCount;
            // Grid lines follow the same index scheme as the ticks.
            gridLines.Visible = grid.SelectedIndex >= 1;
            gridLines.MinorVisible = grid.SelectedIndex == 2;
            interlacing.Visible = interlaced;
            axis.Labels.Placement = GetPlacement(labels);
            axis.Labels.Angle = (float)angle;
        }

        /// <summary>
        /// Draws the settings chart with the report zoom forced to 1 so the preview ignores the
        /// designer's zoom, then restores the saved zoom. The gallery paints save and restore the
        /// zoom the same way.
        /// </summary>
        private void DrawSettingsChart(Graphics g, Rectangle rect)
        {
            double savedZoom = this.tmpChartSettings.Report?.Info.Zoom ?? 1;
            if (this.tmpChartSettings.Report != null) this.tmpChartSettings.Report.Info.Zoom = 1;
            this.tmpChartSettings.DrawChart(g, rect, false, false);
            if (this.tmpChartSettings.Report != null) this.tmpChartSettings.Report.Info.Zoom = savedZoom;
        }

        /// <summary>
        /// Converts the tree selection to a column path, then hands the path to the setter for the
        /// selected series. The setters ignore series of the wrong kind.
        /// </summary>
        private void SetTreeBoxColumn(StiValueChangedEventArgs e, Action<StiSeries, string> set)
        {
            this.twBox_ValueChanged(e);
            var series = this.SelectedSeries;
            if (series != null) set(series, e.Text);
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Opens the wizard's help page; Cancel stops the form's built-in context-help behavior.
        /// </summary>
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.CreatingReportsChartWizard);
            e.Cancel = true;
        }

        /// <summary>
        /// Loads the stored settings, records this form's settings into them and writes them back.
        /// </summary>
        private void This_FormClosing(object sender, FormClosingEventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form directly, without going through the wizard's finish or cancel
            // handlers.
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        private void Wizard_ChangeSelected(object sender, EventArgs e)
        {
            this.Wizard.UpdateWizardState();
        }

        /// <summary>
        /// Only the area needs restoring: all other edits live on the clones and are written to the
        /// chart only in Wizard_FinishClick.
        /// </summary>
        private void Wizard_CancelClick(object sender, EventArgs e)
        {
            this.chart.Area = this.copyArea;
        }

        /// <summary>
        /// Saves the series still shown in the grid, then moves the area, style, labels, legend and
        /// every settings series onto the original chart.
        /// </summary>
        private void Wizard_FinishClick(object sender, EventArgs e)
        {
            if (this.lastSelectedSeries >= 0 && this.lastSelectedSeries < this.tmpChartSettings.Series.Count)
            {
                // Commits pending grid edits first. Rows marked deleted leave the table, and
                // reading a deleted row's values would throw in SetSeriesData.
                this.dtPoints.AcceptChanges();
                this.SetSeriesData(this.tmpChartSettings.Series[this.lastSelectedSeries]);
            }

            this.chart.Area = this.tmpChartSettings.Area;
            this.chart.Style = this.tmpChartSettings.Style;
            this.chart.SeriesLabels = this.tmpChartSettings.SeriesLabels;
            this.chart.Legend = this.tmpChartSettings.Legend;

            // Walks a snapshot list and points each series at the edited chart, since the series
            // were built on the clone.
            this.chart.Series.Clear();
            foreach (StiSeries series in this.tmpChartSettings.Series.Cast<StiSeries>().ToList())
            {
                this.chart.Series.Add(series);
                series.Chart = this.chart;
                // A series bound to a column loses its typed-in lists, so its data come only from
                // the columns. For example, a series bound to a value column gets empty
                // ListOfArguments and ListOfValues.
                if (series.ArgumentDataColumn.Length > 0 || series.ValueDataColumn.Length > 0)
                {
                    series.ListOfArguments.Value = "";
                    series.ListOfValues.Value = "";
                }
            }
        }

        private void ControlChartType_DoubleClick(object sender, EventArgs e)
        {
            // A double click on a thumbnail goes on to the next page (past the last page the wizard keeps its page).
            this.Wizard.SelectedIndex++;
        }

        private void wpChartType_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.wpChartType.Visible) return;

            // The style chosen on the next page is also shown on the type thumbnails; the legend and
            // labels are hidden so that the small previews stay readable.
            this.tmpChartStyle.Style = this.SelectedStyle?.Clone() as StiChartStyle;
            this.tmpChartStyle.Legend.Visible = false;
            this.tmpChartStyle.SeriesLabels.Visible = false;
        }

        /// <summary>
        /// Draws one thumbnail per area on the single scratch chart: a clone of the area with a
        /// shadow, two default series, the style applied, then the preview. The highlight is
        /// painted before the preview, so the chart appears on top of it. The zoom is forced to 1
        /// for the loop and restored after it.
        /// </summary>
        private void scChartType_Paint(object sender, PaintEventArgs e)
        {
            double savedZoom = this.tmpChartStyle.Report?.Info.Zoom ?? 1;
            if (this.tmpChartStyle.Report != null) this.tmpChartStyle.Report.Info.Zoom = 1;
            for (int index = 0; index < this.chartAreas.Length; index++)
            {
                var area = (StiArea)this.chartAreas[index];
                this.tmpChartStyle.Area = area.Clone() as StiArea;
                this.tmpChartStyle.Area.ShowShadow = true;
                this.AddDefaultSeries(this.tmpChartStyle);
                this.tmpChartStyle.ApplyStyle();

                var cell = GetCellRect(index, this.scChartType.AutoScrollPosition.Y);
                if (index == this.chartTypeId)
                    DrawSelectRect(e.Graphics, cell.X, cell.Y, cell.Width, cell.Height);

                DrawPreview(e.Graphics, cell, this.scChartType.Height, area.ServiceName);
            }
            if (this.tmpChartStyle.Report != null) this.tmpChartStyle.Report.Info.Zoom = savedZoom;
        }

        /// <summary>
        /// Uses the same cell rectangles as the paint, so a click picks the thumbnail drawn under
        /// it. A new type reshapes the points table for that area's series kind, which also empties
        /// the grid rows.
        /// </summary>
        private void scChartType_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            for (int index = 0; index < this.chartAreas.Length; index++)
            {
                if (GetCellRect(index, this.scChartType.AutoScrollPosition.Y).Contains(e.X, e.Y))
                {
                    this.chartTypeId = index;
                    FillDateTablePoints(this.chartAreas[index] as IStiArea);
                    this.scChartType.Invalidate();
                }
            }
        }

        private void WpStyle_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.wpStyle.Visible) return;

            // The scratch chart goes back to the chosen area: the type gallery left it on the last one.
            this.tmpChartStyle.Area = this.chartAreas[this.chartTypeId].Clone() as StiArea;
            this.tmpChartStyle.Area.ShowShadow = true;
            // Shows the legend and labels again for the style previews, after the type page hid
            // them.
            this.tmpChartStyle.Legend.Visible = true;
            this.tmpChartStyle.SeriesLabels.Visible = true;

            // Two default series of the chosen area's type give every style preview the same
            // sample data.
            this.AddDefaultSeries(this.tmpChartStyle);
        }

        /// <summary>
        /// Same layout as the type gallery, but only the style changes from cell to cell. The
        /// highlight compares StyleId, not the list index.
        /// </summary>
        private void ScChartStyle_Paint(object sender, PaintEventArgs e)
        {
            double savedZoom = this.tmpChartStyle.Report?.Info.Zoom ?? 1;
            if (this.tmpChartStyle.Report != null) this.tmpChartStyle.Report.Info.Zoom = 1;
            for (int index = 0; index < this.chartStyles.Count; index++)
            {
                var style = this.chartStyles[index];
                this.tmpChartStyle.Style = style.Clone() as StiChartStyle;
                this.tmpChartStyle.ApplyStyle();

                var cell = GetCellRect(index, this.scChartStyle.AutoScrollPosition.Y);
                if (style.Core.StyleId == this.chartStyleId)
                    DrawSelectRect(e.Graphics, cell.X, cell.Y, cell.Width, cell.Height);

                DrawPreview(e.Graphics, cell, this.scChartStyle.Height, style.ServiceName);
            }
            if (this.tmpChartStyle.Report != null) this.tmpChartStyle.Report.Info.Zoom = savedZoom;
        }

        private void ScChartStyle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            for (int index = 0; index < this.chartStyles.Count; index++)
            {
                if (GetCellRect(index, this.scChartStyle.AutoScrollPosition.Y).Contains(e.X, e.Y))
                {
                    // Stores the StyleId, so the choice still holds if the list order differs on a
                    // later read.
                    this.chartStyleId = this.chartStyles[index].Core.StyleId;
                    this.scChartStyle.Invalidate();
                }
            }
        }

        /// <summary>
        /// Fills a tree box: a "none" node first, then the report dictionary. It then selects the
        /// node for the box's current path.
        /// </summary>
        private void TwBoxArguments_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            // The first node means "no column": choosing it clears the binding.
            var nodeNone = new TreeNode(StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"))
            {
                ImageIndex = 0,
                SelectedImageIndex = 0
            };
            e.Nodes.Add(nodeNone);

            // Reads the dictionary of the edited chart's report.
            dataBuilder.Build(e.Nodes, this.chart.Report.Dictionary, false, true, false, true);
            e.TreeView.ImageList = StiDataBuilder.Images;

            // The box's text is a dotted column path: its node is selected when the tree opens.
            var parts = ((StiTreeViewBox)sender).Text.Split('.');
            e.TreeView.SelectedNode = this.SelectNode(e.Nodes, parts, 0);
        }

        /// <summary>
        /// Translates the tree selection into the box text. The first node gives an empty text,
        /// which removes the binding. A data column node gives its column path. Any other node
        /// leaves e.Text as the event brought it.
        /// </summary>
        private void twBox_ValueChanged(StiValueChangedEventArgs e)
        {
            var node = e.TreeView.SelectedNode;
            if (node != null && node == e.TreeView.Nodes[0])
            {
                e.Text = string.Empty;
                return;
            }
            if (node != null && node.Tag is StiDataColumn)
                e.Text = StiDataBuilder.GetColumnPathFromNode(node);
        }

        /// <summary>
        /// Rebinds the selected series with the new argument path and the current value binding.
        /// Once either binding is set, SetSeriesData empties the grid.
        /// </summary>
        private void TwBoxArguments_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            this.twBox_ValueChanged(e);
            var series = this.SelectedSeries;
            if (series != null) this.SetSeriesData(series, e.Text, this.twBoxValues.Text);
        }

        /// <summary>
        /// The value counterpart: it keeps the current argument binding and takes the new value
        /// path.
        /// </summary>
        private void TwBoxValues_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            this.twBox_ValueChanged(e);
            var series = this.SelectedSeries;
            if (series != null) this.SetSeriesData(series, this.twBoxArguments.Text, e.Text);
        }

        /// <summary>
        /// Only range series take an end-value column; the setter skips every other series.
        /// </summary>
        private void TwBoxEndValues_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            SetTreeBoxColumn(e, (s, text) => { if (s is IStiRangeSeries range) range.ValueDataColumnEnd = text; });
        }

        private void TwBoxOpenValues_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            SetTreeBoxColumn(e, (s, text) => { if (s is StiFinancialSeries f) f.ValueDataColumnOpen = text; });
        }

        private void TwBoxCloseValues_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            SetTreeBoxColumn(e, (s, text) => { if (s is StiFinancialSeries f) f.ValueDataColumnClose = text; });
        }

        private void TwBoxHighValues_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            SetTreeBoxColumn(e, (s, text) => { if (s is StiFinancialSeries f) f.ValueDataColumnHigh = text; });
        }

        private void TwBoxLowValues_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            SetTreeBoxColumn(e, (s, text) => { if (s is StiFinancialSeries f) f.ValueDataColumnLow = text; });
        }

        /// <summary>
        /// Rebuilds the settings on entry. The move buttons are switched on while any series
        /// exists; lbSeries_SelectedIndexChanged then narrows them to the selected position.
        /// </summary>
        private void WpDataSeries_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.wpSeriesData.Visible) return;

            if (this.lbSeries.Items.Count == 0) this.tbSeriesName.Text = "";
            // This replaces tmpChartSettings.Area with a fresh clone of the chosen area, carrying
            // over the axis controls' values.
            this.ApplySettings(sender, e);

            this.tbMoveUp.Enabled = this.lbSeries.Items.Count > 0;
            this.tbMoveDown.Enabled = this.lbSeries.Items.Count > 0;
            // With no series, no points are shown.
            if (this.lbSeries.Items.Count == 0) this.dtPoints.Rows.Clear();

            UpdateSeriesControls();
        }

        /// <summary>
        /// The menu is rebuilt each time it opens: the series types depend on the area chosen on the first page.
        /// </summary>
        private void ButtonAddSeries_PopupOpen(object sender, EventArgs e)
        {
            this.tbAddSeries.SubItems.Clear();
            this.menuItemsSeries = new Hashtable();
            foreach (var type in this.tmpChartSettings.Area.GetSeriesTypes())
            {
                // Each menu item gets its own new series, whose ToString supplies the item's text;
                // types that do not produce a StiSeries are skipped.
                var series = StiActivator.CreateObject(type) as StiSeries;
                if (series == null) continue;

                var item = new StiButtonItemX(type.Name, series.ToString());
                item.Click += OnSeriesAddClick;
                this.tbAddSeries.SubItems.Add(item);
                this.menuItemsSeries[item] = series;
            }
        }

        private void OnSeriesAddClick(object sender, EventArgs e)
        {
            // Adds the stored instance, so each click adds a separate series object even when the
            // same item is clicked again.
            if (this.menuItemsSeries[sender] is StiSeries series)
            {
                // The item keeps a new series for the next click.
                this.menuItemsSeries[sender] = StiActivator.CreateObject(series.GetType());
                AddSeries(series);
            }
        }

        /// <summary>
        /// Removes the selected series from both collections at the same index and selects its
        /// neighbour. For example, with three series and index 2 removed, the selection moves to
        /// index 1; removing the only series leaves nothing selected and clears the name box.
        /// </summary>
        private void BtRemove_Click(object sender, EventArgs e)
        {
            int selectIndex = this.lbSeries.SelectedIndex;
            if (this.tmpChartSettings.Series.Count == 0 || selectIndex < 0) return;

            this.tmpChartSettings.Series.RemoveAt(selectIndex);
            // Cleared before the list removal; the removal's selection change would otherwise save
            // the grid into the series that shifted into the removed slot.
            this.lastSelectedSeries = -1;
            this.lbSeries.Items.RemoveAt(selectIndex);
            if (selectIndex >= this.lbSeries.Items.Count) selectIndex--;

            if (this.lbSeries.Items.Count > 0) this.lbSeries.SelectedIndex = selectIndex;
            UpdateSeriesControls();

            if (this.lbSeries.Items.Count == 0) this.tbSeriesName.Text = "";
        }

        private void BtMoveUp_Click(object sender, EventArgs e)
        {
            // At the top the target is -1, which MoveSeries rejects.
            MoveSeries(this.lbSeries.SelectedIndex, this.lbSeries.SelectedIndex - 1);
        }

        private void btMoveDown_Click(object sender, EventArgs e)
        {
            // At the bottom the target equals the item count, which MoveSeries rejects.
            MoveSeries(this.lbSeries.SelectedIndex, this.lbSeries.SelectedIndex + 1);
        }

        private void ButtonNewDataSource_Click(object sender, EventArgs e)
        {
            // Works only when the report is open in a designer; the request goes to that
            // designer's dictionary panel service.
            if (this.chart.Report?.Designer == null)
                return;

            var service = StiDictionaryPanelService.GetService(this.chart.Report.Designer.DesignerControl as StiDesignerControl);
            service.InvokeConnectionNew();
        }

        /// <summary>
        /// Renames the selected series. The list is repainted so that its items read the name
        /// again.
        /// </summary>
        private void tbSeriesName_TextChanged(object sender, EventArgs e)
        {
            var series = this.SelectedSeries;
            if (series == null) return;

            series.Title = this.tbSeriesName.Text;
            this.lbSeries.Invalidate(true);
        }

        /// <summary>
        /// Saves the previously shown series from the boxes and grid, then loads the new selection
        /// into them. For example, moving from series 0 to 1 writes the grid rows into series 0 and
        /// then shows series 1's bindings and points. The saved index comes from lastSelectedSeries
        /// and is checked against the series count.
        /// </summary>
        private void lbSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lastSelectedSeries >= 0 && this.lastSelectedSeries < this.tmpChartSettings.Series.Count)
                this.SetSeriesData(this.tmpChartSettings.Series[this.lastSelectedSeries]);

            var series = this.SelectedSeries;
            if (series != null)
            {
                // For example, with three series and index 2 selected, Up is enabled and Down is
                // disabled.
                this.tbMoveUp.Enabled = this.lbSeries.SelectedIndex > 0;
                this.tbMoveDown.Enabled = this.lbSeries.SelectedIndex + 1 < this.lbSeries.Items.Count;

                this.tbSeriesName.Text = series.Title;
                this.GetSeriesData(series);
            }
            else
            {
                // With no selection the table keeps its columns but loses its rows.
                this.dtPoints.Clear();
            }
            // Recorded last, so the next change saves this series.
            this.lastSelectedSeries = this.lbSeries.SelectedIndex;
        }

        private void dtPoints_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Commits each row edit at once, so SetSeriesData never meets rows waiting in an
            // added, changed or deleted state.
            this.dtPoints.AcceptChanges();
        }

        /// <summary>
        /// Saves the current series' grid, snapshots the settings for the labels gallery and sizes
        /// the gallery for the labels types this area accepts. It then rebuilds the settings with
        /// the chosen labels.
        /// </summary>
        private void wpLabels_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.wpLabels.Visible) return;

            if (this.lastSelectedSeries >= 0 && this.lastSelectedSeries < this.tmpChartSettings.Series.Count)
            {
                this.dtPoints.AcceptChanges();
                this.SetSeriesData(this.tmpChartSettings.Series[this.lastSelectedSeries]);
            }
            this.tmpChartLabels = this.tmpChartSettings.Clone() as StiChart;
            this.tmpChartLabels.Area.ShowShadow = true;
            this.tmpChartLabels.Legend.Visible = false;

            var count = this.chartLabelsTypes.Count(s => this.tmpChartLabels.Area.CheckInLabelsTypes(s.GetType()));
            if (!this.tmpChartLabels.Area.CheckInLabelsTypes(this.chartLabelsTypes[this.chartLabelTypeId].GetType()))
                this.chartLabelTypeId = System.Math.Max(0, System.Array.FindIndex(this.chartLabelsTypes, s => this.tmpChartLabels.Area.CheckInLabelsTypes(s.GetType())));

            this.scrollableLabels.AutoScrollPosition = Point.Empty;
            // Two cells per row. For example, 5 accepted types give (4 / 2) * 185 + 186 = 556.
            this.scrollableLabels.ScrollHeight = ((count - 1) / 2) * 185 + 186;

            this.ApplySettings(sender, e);

            // Set after ApplySettings, which puts the legend back from the legend controls, so the
            // labels page preview shows no legend.
            this.tmpChartSettings.Legend.Visible = false;
            // Auto rotation only applies to pie labels, so the check box is enabled only when the
            // chosen labels cast to that kind.
            this.cbxAutoRotation.Enabled = this.chartPieLabelsSettings != null;
        }

        /// <summary>
        /// Writes the label controls into whichever cast of the chosen labels is not null. When
        /// both are null, the settings keep the plain labels clone from ApplySettings.
        /// </summary>
        private void cbxLabelsVisible_Click(object sender, EventArgs e)
        {
            if (this.chartAxisLabelsSettings != null)
                ApplyLabelsSettings(this.chartAxisLabelsSettings);

            if (this.chartPieLabelsSettings != null)
            {
                this.chartPieLabelsSettings.AutoRotate = this.cbxAutoRotation.Checked;
                ApplyLabelsSettings(this.chartPieLabelsSettings);
            }
        }

        /// <summary>
        /// The labels that fit the area, two a row: each drawn on a copy of the chart with those labels.
        /// </summary>
        private void scrollableLabels_Paint(object sender, PaintEventArgs e)
        {
            if (this.tmpChartLabels == null) return;

            double savedZoom = this.tmpChartLabels.Report?.Info.Zoom ?? 1;
            if (this.tmpChartLabels.Report != null) this.tmpChartLabels.Report.Info.Zoom = 1;
            // Counts only the accepted types, so the cells pack without gaps. The highlight still
            // compares the service index; for example, when types 0 and 2 are accepted, type 2 is
            // drawn in the second cell.
            int cellIndex = 0;
            for (int index = 0; index < this.chartLabelsTypes.Length; index++)
            {
                var service = this.chartLabelsTypes[index];
                if (!this.tmpChartLabels.Area.CheckInLabelsTypes(service.GetType())) continue;

                this.tmpChartLabels.SeriesLabels = service.Clone() as StiSeriesLabels;
                this.tmpChartLabels.ApplyStyle();

                var cell = GetLabelsCellRect(cellIndex++, this.scrollableLabels.AutoScrollPosition.Y);
                if (index == this.chartLabelTypeId)
                    DrawSelectRect(e.Graphics, cell.X, cell.Y, cell.Width, cell.Height);

                // The chart band starts 22 pixels down and is 20 pixels shorter than the cell;
                // like the other galleries, it is drawn only when it overlaps the visible height.
                var rect = new Rectangle(cell.X, cell.Y + 22, cell.Width, cell.Height - 20);
                if (rect.Top <= this.scrollableLabels.Height && rect.Bottom >= 0)
                    this.tmpChartLabels.DrawChart(e.Graphics, rect, false, false);

                DrawCaption(e.Graphics, service.ServiceName, new Rectangle(cell.X, cell.Y + 4, cell.Width, 24));
            }
            if (this.tmpChartLabels.Report != null) this.tmpChartLabels.Report.Info.Zoom = savedZoom;
        }

        private static Rectangle GetLabelsCellRect(int index, int scrollY)
        {
            // Two cells a row at x = 3 and 278, each 265 wide and 180 tall; rows are 185 pixels
            // apart.
            return new Rectangle(3 + (index % 2) * 275, (index / 2) * 185 + scrollY, 265, 180);
        }

        private void scrollableLabels_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || this.tmpChartLabels == null) return;

            // Counts cells exactly as the paint does, so a click maps to the type drawn under it.
            int cellIndex = 0;
            for (int index = 0; index < this.chartLabelsTypes.Length; index++)
            {
                if (!this.tmpChartLabels.Area.CheckInLabelsTypes(this.chartLabelsTypes[index].GetType())) continue;

                if (GetLabelsCellRect(cellIndex++, this.scrollableLabels.AutoScrollPosition.Y).Contains(e.X, e.Y))
                {
                    this.chartLabelTypeId = index;
                    // Rebuilds the settings with the new labels type; only pie labels re-enable
                    // auto rotation.
                    this.ApplySettings(sender, e);
                    this.cbxAutoRotation.Enabled = this.chartPieLabelsSettings != null;
                    this.scrollableLabels.Invalidate();
                }
            }
        }

        private void wpAxes_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.wpAxes.Visible) return;

            this.ApplySettings(sender, e);
            // Areas without axes leave chartAxesSettings null, so the axes tabs are disabled.
            this.tcAxes.Enabled = this.chartAxesSettings != null;
        }

        private void scAxes_Paint(object sender, PaintEventArgs e)
        {
            // The whole client area shows the settings chart with the current axis choices.
            DrawSettingsChart(e.Graphics, this.scAxes.ClientRectangle);
        }

        /// <summary>
        /// Copies the X-axis controls into the cached axis area and makes that same object the
        /// settings area, then repaints the preview. Nothing happens when the chosen area has no
        /// axes.
        /// </summary>
        private void cbxVisibleX_Click(object sender, EventArgs e)
        {
            if (this.chartAxesSettings == null) return;

            this.chartAxesSettings.ReverseHor = this.cbxReverseX.Checked;
            ApplyAxisSettings(this.chartAxesSettings.XAxis, this.chartAxesSettings.GridLinesHor, this.chartAxesSettings.InterlacingHor,
                this.cbxVisibleX.Checked, this.tbTitleX.Text, this.cbAligmentX, this.cbTicksX, this.udMinorCountX.Value,
                this.cbGridLinesX, this.cbxInterlacedX.Checked, this.cbLabelsX, this.udAngleX.Value);

            // Assigned as the object itself, so the Y-axis handler's later edits to it reach the
            // settings chart too.
            this.tmpChartSettings.Area = this.chartAxesSettings;
            this.scAxes.Invalidate();
        }

        /// <summary>
        /// The Y-axis counterpart, using the vertical reverse flag, grid lines and interlacing.
        /// </summary>
        private void cbxVisibleY_Click(object sender, EventArgs e)
        {
            if (this.chartAxesSettings == null) return;

            this.chartAxesSettings.ReverseVert = this.cbxReverseY.Checked;
            ApplyAxisSettings(this.chartAxesSettings.YAxis, this.chartAxesSettings.GridLinesVert, this.chartAxesSettings.InterlacingVert,
                this.cbxVisibleY.Checked, this.tbTitleY.Text, this.cbAligmentY, this.cbTicksY, this.udMinorCountY.Value,
                this.cbGridLinesY, this.cbxInterlacedY.Checked, this.cbLabelsY, this.udAngleY.Value);

            this.tmpChartSettings.Area = this.chartAxesSettings;
            this.scAxes.Invalidate();
        }

        private void wpLegend_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.wpLegend.Visible) return;

            // Rebuilds the settings, then shows or hides the legend from the check box, undoing
            // the labels page's hiding.
            this.ApplySettings(sender, e);
            this.tmpChartSettings.Legend.Visible = this.cbxLegendVisible.Checked;
        }

        private void scLegend_Paint(object sender, PaintEventArgs e)
        {
            // Draws the settings chart across the whole client area.
            DrawSettingsChart(e.Graphics, this.scLegends.ClientRectangle);
        }

        /// <summary>
        /// Copies the legend controls into the cached legend. Each combo index is mapped through
        /// the tables below, which follow Localize's item order; an index of -1 leaves that
        /// property unchanged. The settings chart gets a clone, so each call replaces the previous
        /// legend rather than sharing it.
        /// </summary>
        private void cbxLegendVisible_Click(object sender, EventArgs e)
        {
            if (this.chartLegendSettings == null) return;

            var horAlignments = new[]
            {
                StiLegendHorAlignment.LeftOutside, StiLegendHorAlignment.Left, StiLegendHorAlignment.Center,
                StiLegendHorAlignment.Right, StiLegendHorAlignment.RightOutside
            };
            var vertAlignments = new[]
            {
                StiLegendVertAlignment.TopOutside, StiLegendVertAlignment.Top, StiLegendVertAlignment.Center,
                StiLegendVertAlignment.Bottom, StiLegendVertAlignment.BottomOutside
            };
            var directions = new[]
            {
                StiLegendDirection.LeftToRight, StiLegendDirection.RightToLeft,
                StiLegendDirection.TopToBottom, StiLegendDirection.BottomToTop
            };

            this.chartLegendSettings.Visible = this.cbxLegendVisible.Checked;
            this.chartLegendSettings.Title = this.tbLegendTitle.Text;
            if (this.cbHorizontalAligment.SelectedIndex >= 0)
                this.chartLegendSettings.HorAlignment = horAlignments[this.cbHorizontalAligment.SelectedIndex];
            if (this.cbVerticalAligment.SelectedIndex >= 0)
                this.chartLegendSettings.VertAlignment = vertAlignments[this.cbVerticalAligment.SelectedIndex];
            if (this.cbDirection.SelectedIndex >= 0)
                this.chartLegendSettings.Direction = directions[this.cbDirection.SelectedIndex];
            this.chartLegendSettings.MarkerVisible = this.cbxMarkerVisible.Checked;
            // Width and height come from two separate numeric boxes and are narrowed from decimal
            // to float.
            this.chartLegendSettings.MarkerSize = new SizeF((float)this.udWidth.Value, (float)this.udHeight.Value);
            // Spacing values are cast to int, dropping any fraction.
            this.chartLegendSettings.HorSpacing = (int)this.udHorizontalSpacing.Value;
            this.chartLegendSettings.VertSpacing = (int)this.udVerticalSpacing.Value;

            this.tmpChartSettings.Legend = this.chartLegendSettings.Clone() as StiLegend;
            this.scLegends.Invalidate();
        }
        #endregion
    }
}
