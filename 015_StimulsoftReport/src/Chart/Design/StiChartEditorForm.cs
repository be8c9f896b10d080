/*
 * Runs a wizard that edits a chart's area type, style, series data, series labels, axes and
 * legend, working on clones and writing results to the chart only when Finish is clicked.
 * tmpChartStyle feeds the type and style galleries, tmpChartSettings gathers the result, and
 * tmpChartLabels feeds the labels gallery. Each page's VisibleChanged handler rebuilds its preview
 * state when the page appears, usually through ApplySettings. ApplySettings clones the chosen
 * area, labels type and legend into the four settings fields and then calls the per-page control
 * handlers to copy the control values onto them. The chartTypeId, chartStyleId and
 * chartLabelTypeId indexes point into service arrays sorted by the nested comparers, and each
 * gallery's MouseDown repeats its Paint grid geometry to turn a click into an index.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Globalization;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;

using Stimulsoft.Controls;

using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Events;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// Dialog form hosting the wizard. Cancelling or closing leaves the edited chart unchanged,
    /// because only Wizard_FinishClick assigns anything to it.
    /// </summary>
    public class StiChartEditorForm : System.Windows.Forms.Form
    {
        #region StiSeriesTitle
        /// <summary>
        /// List-box item for lbSeries that shows a series by its Title. DrawSeries is empty, so
        /// this wrapper draws nothing if rendered as a series. lbSeries.Items[i] always wraps the
        /// same object as tmpChartSettings.Series[i], and the add, remove and move handlers keep
        /// both collections in the same order.
        /// </summary>
        public class StiSeriesTitle : StiSeries
        {
            public override void DrawSeries(Graphics g, StiArea area, StiSeries[] series)
            {
            }

            /// <summary>
            /// The wrapped series object itself, not a copy, so title edits made through
            /// tmpChartSettings are what ToString reads.
            /// </summary>
            private StiSeries series = null;

            /// <summary>
            /// Used wherever an item is added to lbSeries. The parameterless constructor leaves the
            /// series null, so ToString has nothing to read for such an instance.
            /// </summary>
            public StiSeriesTitle(StiSeries series)
            {
                this.series = series;
            }

            public StiSeriesTitle()
            {
            }

            /// <summary>
            /// The list box uses this text to display the item.
            /// </summary>
            public override string ToString()
            {
                return series.Title;
            }
        }
        #endregion
    
        #region Fields
        /// <summary>
        /// The chart passed in by the caller. It is read for its style and series and is written
        /// only in Wizard_FinishClick.
        /// </summary>
        private StiChart chart;
        /// <summary>
        /// Scratch clone for the type and style galleries. Painting overwrites its Area, Style and
        /// Series once per cell, so after a paint it holds the last gallery entry, not the chosen
        /// one.
        /// </summary>
        private StiChart tmpChartStyle;
        /// <summary>
        /// Clone that collects the result. Its series are cleared in the constructor and refilled
        /// with styled clones, and Finish copies its parts onto the chart.
        /// </summary>
        private StiChart tmpChartSettings;
        /// <summary>
        /// Snapshot of tmpChartSettings made when the labels page is shown. The labels gallery
        /// paints from it, so it is null until that page has appeared once.
        /// </summary>
        private StiChart tmpChartLabels;

        /// <summary>
        /// Registered area services sorted by Position. chartTypeId indexes this array.
        /// </summary>
        private StiService[] chartAreas;
        /// <summary>
        /// Registered chart style services sorted by their ToString text. chartStyleId indexes this
        /// array.
        /// </summary>
        private StiService[] chartStyles;
        /// <summary>
        /// All registered series-labels services sorted by Position. This array includes types the
        /// current area does not support, and chartLabelTypeId indexes it directly, not by visible
        /// cell.
        /// </summary>
        private StiService[] chartLabelsTypes;
        
        /// <summary>
        /// Working labels object, built with an 'as' cast. It stays null unless the chosen labels
        /// type is an StiAxisSeriesLabels, and the label controls update it only when it is
        /// non-null.
        /// </summary>
        private StiAxisSeriesLabels chartAxisLabelsSettings;
        /// <summary>
        /// Same as above for StiCenterPieLabels. It also drives whether the auto-rotation box is
        /// enabled.
        /// </summary>
        private StiCenterPieLabels chartPieLabelsSettings;
        /// <summary>
        /// Working copy of the area, null when the chosen area is not an StiAxisArea. A null value
        /// disables the axis tabs and turns both axis handlers into no-ops.
        /// </summary>
        private StiAxisArea chartAxesSettings;
        /// <summary>
        /// Working legend, cloned from tmpChartStyle.Legend in ApplySettings. The legend handler
        /// copies control values into it and hands a further clone to tmpChartSettings.
        /// </summary>
        private StiLegend chartLegendSettings;

        /// <summary>
        /// Index of the chosen area in chartAreas, set to 0 by GetChartAreas and changed by clicks
        /// on the type gallery.
        /// </summary>
        private int chartTypeId;
        /// <summary>
        /// Index of the chosen style in chartStyles, set to 0 by GetChartStyles.
        /// </summary>
        private int chartStyleId;
        /// <summary>
        /// Index into chartLabelsTypes. The labels page resets it to 0 when the current area does
        /// not support the type it points at.
        /// </summary>
        private int chartLabelTypeId;
        /// <summary>
        /// Index of the series whose data the grid and tree boxes currently show, or -1 when none.
        /// The remove and move handlers set it to -1 before editing lbSeries, so the selection
        /// change those edits raise skips writing the controls back into an index that no longer
        /// holds that series.
        /// </summary>
        private int lastSelectedSeries = -1;

        private ImageList ilData;
        private StiWizard Wizard;
        private StiWizardPage wpChartType;
        private StiWizardPage wpLabels;
        private StiMouseScrollableControl scChartType;
        private StiWizardPage wpStyle;
        private StiMouseScrollableControl scChartStyle;
        private StiTabControl stiTabControl1;
        private StiWizardPage wpAxes;
        private StiScrollableControl scAxes;
        private StiTabControl tcAxes;
        private CheckBox cbxReverseX;
        private CheckBox cbxVisibleX;
        private CheckBox cbxReverseY;
        private CheckBox cbxVisibleY;
        private StiTabPage tpAxisX;
        private StiTabPage tpAxisY;
        private NumericUpDown udAngleX;
        private Label lbAngleX;
        private ComboBox cbLabelsX;
        private CheckBox cbxInterlacedX;
        private ComboBox cbGridLinesX;
        private ComboBox cbTicksX;
        private ComboBox cbAligmentX;
        private Label lbAligmentX;
        private TextBox tbTitleX;
        private NumericUpDown udMinorCountX;
        private StiGroupBox gbLabelsX;
        private StiGroupBox gbGridLinesX;
        private StiGroupBox gbTicksX;
        private Label lbMinorCountX;
        private StiGroupBox gbTitleX;
        private StiGroupBox gbLabelsY;
        private NumericUpDown udAngleY;
        private Label lbAngleY;
        private ComboBox cbLabelsY;
        private StiGroupBox gbGridLinesY;
        private CheckBox cbxInterlacedY;
        private ComboBox cbGridLinesY;
        private StiGroupBox gbTicksY;
        private NumericUpDown udMinorCountY;
        private Label lbMinorCountY;
        private ComboBox cbTicksY;
        private StiGroupBox gbTitleY;
        private ComboBox cbAligmentY;
        private Label lbAligmentY;
        private TextBox tbTitleY;
        private CheckBox cbxLegendVisible;
        private StiGroupBox gbAligment;
        private Label lbHorizontalAligment;
        private Label lbVerticalAligment;
        private ComboBox cbHorizontalAligment;
        private ComboBox cbVerticalAligment;
        private StiGroupBox gbDirection;
        private StiGroupBox gbMarker;
        private StiGroupBox gbSpacing;
        private TextBox tbLegendTitle;
        private ComboBox cbDirection;
        private CheckBox cbxMarkerVisible;
        private Label lbWidth;
        private Label lbHeight;
        private NumericUpDown udWidth;
        private NumericUpDown udHeight;
        private Label lbVerticalSpacing;
        private Label lbHorizontalSpacing;
        private NumericUpDown udVerticalSpacing;
        private NumericUpDown udHorizontalSpacing;
        private StiScrollableControl scLegends;
        private ComboBox cbValueType;
        private TextBox tbTextBefore;
        private TextBox tbTextAfter;
        private Label lbTextAfter;
        private Label lbAngle;
        private CheckBox cbxAutoRotation;
        private StiGroupBox gbLabels;
        private StiGroupBox gbLegends;
        private NumericUpDown udLabelsAngle;
        private ListBox lbSeries;
        private TextBox tbSeriesName;
        private DataGrid dgPoints;
        private DataSet dsPoints;
        private DataTable dtPoints;
        private DataColumn dcArgument;
        private DataColumn dcValue;
        private StiTreeViewBox twBoxArguments;
        private StiTreeViewBox twBoxValues;
        public StiToolBar tbTool;
        private StiToolButton tbMoveDown;
        private StiToolButton tbMoveUp;
        private StiToolButton stiToolButton3;
        private StiToolButton tbRemove;
        private StiToolButton tbAddSeries;
        private ContextMenu cmSeries;
        private StiMenuProvider stiMenuProvider1;
        private StiWizardPage wpSeriesData;
        private StiGroupBox groupBoxTitle;
        private Label labelValueType;
        private StiGroupLine stiGroupLine1;
        private StiWizardPage wpLegend;
        private StiTabPage tabPageDataColumns;
        private Label labelValueDataColumn;
        private Label labelArgumentDataColumn;
        private StiTabPage tabPageListOfValues;
        private Label labelSeriesName;
        private ToolTip toolTip1;
        private Label lbTextBefore;
        private StiMouseScrollableControl scrollableLabels;
        /// <summary>
        /// Owns the image list and tooltip created in InitializeComponent and is disposed in
        /// Dispose.
        /// </summary>
        private IContainer components;
        #endregion

        /// <summary>
        /// Builds the dialog for the given chart. The steps run in a fixed order: controls are
        /// created, clones are made, service lists are loaded (which needs both the scroll controls
        /// and tmpChartStyle), texts are localized, and defaults and series are filled in.
        /// </summary>
        public StiChartEditorForm(StiChart chart)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.chart = chart;
            // Two independent clones, so that gallery painting on tmpChartStyle never disturbs the
            // settings being collected.
            this.tmpChartStyle = chart.Clone() as StiChart;
            this.tmpChartSettings = chart.Clone() as StiChart;

            // Emptied so the loop below can add freshly styled clones in the chart's original
            // order.
            this.tmpChartSettings.Series.Clear();
            
            // GetChartAreas also assigns tmpChartStyle.Area and sets scChartType.ScrollHeight, so
            // it has to run after the clone and after InitializeComponent.
            this.chartAreas = this.GetChartAreas();
            this.chartStyles = this.GetChartStyles();
            this.chartLabelsTypes = this.GetLabelTypes();

            // Localize clears and refills the combo boxes, which resets their selection to -1.
            // That is why the default selections below are made after it.
            if (!DesignMode) Localize();

            // These assignments raise the controls' change events. All four settings fields are
            // still null at this point, so the shared handlers do nothing yet.
            this.cbValueType.SelectedIndex = 0;
            this.tbTextBefore.Text = "";
            this.tbTextAfter.Text = "";
            this.udLabelsAngle.Value = 0;
            this.cbxAutoRotation.Checked = false;

            this.cbxVisibleX.Checked = true;
            this.cbxReverseX.Checked = false;
            this.tbTitleX.Text = "";
            // Index 1 picks Center from the Near, Center, Far order used in Localize. The same
            // index is used for both axes.
            this.cbAligmentX.SelectedIndex = 1;
            // Index 1 is Major in the None, Major, All order, so minor ticks start off.
            this.cbTicksX.SelectedIndex = 1;
            this.udMinorCountX.Value = 4;
            // Index 1 is Major here as well, so only major grid lines start visible.
            this.cbGridLinesX.SelectedIndex = 1;
            this.cbxInterlacedX.Checked = true;
            // Index 1 is the one-line placement from the None, OneLine, TwoLines order.
            this.cbLabelsX.SelectedIndex = 1;
            this.udAngleX.Value = 0;

            this.cbxVisibleY.Checked = true;
            this.cbxReverseY.Checked = false;
            this.tbTitleY.Text = "";
            this.cbAligmentY.SelectedIndex = 1;
            this.cbTicksY.SelectedIndex = 1;
            this.udMinorCountY.Value = 4;
            this.cbGridLinesY.SelectedIndex = 1;
            this.cbxInterlacedY.Checked = true;
            this.cbLabelsY.SelectedIndex = 1;
            this.udAngleY.Value = 0;

            this.cbxLegendVisible.Checked = true;
            this.tbLegendTitle.Text = "";
            // Index 1 is Left in the LeftOutside, Left, Center, Right, RightOutside order.
            this.cbHorizontalAligment.SelectedIndex = 1;
            // Index 1 is Top in the TopOutside, Top, Center, Bottom, BottomOutside order.
            this.cbVerticalAligment.SelectedIndex = 1;
            // Index 2 is TopToBottom in the order set by Localize.
            this.cbDirection.SelectedIndex = 2;
            this.cbxMarkerVisible.Checked = true;
            this.udWidth.Value = 10;
            this.udHeight.Value = 10;
            this.udHorizontalSpacing.Value = 4;
            this.udVerticalSpacing.Value = 2;

            this.twBoxArguments.Text = "";
            this.twBoxValues.Text = "";
            
            // Each iteration selects the newly added item, which raises
            // lbSeries_SelectedIndexChanged. The loop therefore ends with the last series selected
            // and loaded into the grid, and each earlier series has its data written back once
            // when the selection leaves it.
            foreach (StiSeries chartSeries in chart.Series)
            {
                // Each series is cloned, so changes made in the wizard do not touch the chart's
                // own series before Finish.
                StiSeries series = chartSeries.Clone() as StiSeries;
                this.tmpChartSettings.Series.Add(series);
                // Styles the clone with the original chart's style, using the color that style
                // gives this series, after the clone has joined tmpChartSettings.
                series.ApplyStyle(chart.Style, chart.Style.GetColorBySeries(series));
                StiSeriesTitle seriesTitle = new StiSeriesTitle(series);
                this.lbSeries.Items.Add(seriesTitle);
                this.lbSeries.SelectedIndex = this.lbSeries.Items.Count - 1;
            }
            
            // Data entry is only possible while at least one series exists. The add and remove
            // handlers repeat these three lines.
            this.dgPoints.Enabled = this.lbSeries.Items.Count > 0;
            this.twBoxArguments.Enabled = this.lbSeries.Items.Count > 0;
            this.twBoxValues.Enabled = this.lbSeries.Items.Count > 0;
        }

        #region Methods
        
        /// <summary>
        /// Sets every caption and tooltip from localization keys and rebuilds the combo item lists.
        /// The item order matters: the constructor selects defaults by position, while the page
        /// handlers map selections back by comparing the item text with StiLocalization.Get on the
        /// same keys.
        /// </summary>
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles","ContainerSelectForm");
            this.wpChartType.Text = StiLocalization.Get("Chart", "ChartType");
            this.wpStyle.Text = StiLocalization.Get("Chart", "Style");
            this.wpLegend.Text = StiLocalization.Get("Chart", "Legend");
            this.wpLabels.Text = StiLocalization.Get("Chart", "Labels");
            this.wpSeriesData.Text = StiLocalization.Get("Chart", "Serieses");

            this.wpAxes.Text = StiLocalization.Get("Chart", "Axes");

            this.toolTip1.SetToolTip(this.tbAddSeries, StiLocalization.Get("Chart", "AddSeries"));
            this.toolTip1.SetToolTip(this.tbRemove, StiLocalization.Get("Chart", "RemoveSeries"));
            this.toolTip1.SetToolTip(this.tbMoveUp, StiLocalization.Get("Chart", "MoveSeriesUp"));
            this.toolTip1.SetToolTip(this.tbMoveDown, StiLocalization.Get("Chart", "MoveSeriesDown"));

            this.Wizard.BackText = StiLocalization.Get("Wizards", "ButtonBack");
            this.Wizard.CancelText = StiLocalization.Get("Wizards", "ButtonCancel");
            this.Wizard.FinishText = StiLocalization.Get("Wizards", "ButtonFinish");
            this.Wizard.NextText = StiLocalization.Get("Wizards", "ButtonNext");

            this.tabPageDataColumns.Text = StiLocalization.Get("Chart", "DataColumns");
            this.tabPageListOfValues.Text = StiLocalization.Get("Chart", "ListOfValues");
            this.labelSeriesName.Text = StiLocalization.Get("Chart", "LabelSeriesName");
            this.labelArgumentDataColumn.Text = StiLocalization.Get("Chart", "LabelArgumentDataColumn");
            this.labelValueDataColumn.Text = StiLocalization.Get("Chart", "LabelValueDataColumn");

            this.gbLabels.Text = StiLocalization.Get("Chart", "Labels");
            this.labelValueType.Text = StiLocalization.Get("Chart", "LabelValueType");
            this.lbTextBefore.Text = StiLocalization.Get("Chart", "LabelTextBefore");
            this.lbTextAfter.Text = StiLocalization.Get("Chart", "LabelTextAfter");
            this.lbAngle.Text = StiLocalization.Get("Chart", "LabelAngle");
            this.cbxAutoRotation.Text = StiLocalization.Get("Chart", "CheckBoxAutoRotation");

            this.tpAxisX.Text = StiLocalization.Get("Chart", "AxisX");
            this.gbTitleX.Text = StiLocalization.Get("PropertyMain", "Title");
            this.lbAligmentX.Text = StiLocalization.Get("Chart", "LabelTitleAlignment");
            this.gbTicksX.Text = StiLocalization.Get("PropertyMain", "Ticks");
            this.lbMinorCountX.Text = StiLocalization.Get("Chart", "LabelMinorCount");
            this.gbGridLinesX.Text = StiLocalization.Get("Chart", "GridLines");
            this.cbxInterlacedX.Text = StiLocalization.Get("Chart", "GridInterlaced");
            this.gbLabelsX.Text = StiLocalization.Get("PropertyMain", "Labels");
            this.lbAngleX.Text = StiLocalization.Get("Chart", "LabelAngle");
            this.cbxVisibleX.Text = StiLocalization.Get("PropertyMain", "Visible");
            this.cbxReverseX.Text = StiLocalization.Get("Chart", "AxisReverse");

            this.tpAxisY.Text = StiLocalization.Get("Chart", "AxisY");
            this.gbTitleY.Text = StiLocalization.Get("PropertyMain", "Title");
            this.lbAligmentY.Text = StiLocalization.Get("Chart", "LabelTitleAlignment");
            this.gbTicksY.Text = StiLocalization.Get("PropertyMain", "Ticks");
            this.lbMinorCountY.Text = StiLocalization.Get("Chart", "LabelMinorCount");
            this.gbGridLinesY.Text = StiLocalization.Get("Chart", "GridLines");
            this.cbxInterlacedY.Text = StiLocalization.Get("Chart", "GridInterlaced");
            this.gbLabelsY.Text = StiLocalization.Get("PropertyMain", "Labels");
            this.lbAngleY.Text = StiLocalization.Get("Chart", "LabelAngle");
            this.cbxVisibleY.Text = StiLocalization.Get("PropertyMain", "Visible");
            this.cbxReverseY.Text = StiLocalization.Get("Chart", "AxisReverse");

            this.gbLegends.Text = StiLocalization.Get("Chart", "Legend");
            this.groupBoxTitle.Text = StiLocalization.Get("PropertyMain", "Title");
            this.gbAligment.Text = StiLocalization.Get("PropertyMain", "Alignment");
            this.lbHorizontalAligment.Text = StiLocalization.Get("Chart", "LabelAlignmentHorizontal");
            this.lbVerticalAligment.Text = StiLocalization.Get("Chart", "LabelAlignmentVertical");
            this.gbDirection.Text = StiLocalization.Get("PropertyMain", "Direction");
            this.gbMarker.Text = StiLocalization.Get("Chart", "Marker");
            this.cbxMarkerVisible.Text = StiLocalization.Get("PropertyMain", "Visible");
            this.lbWidth.Text = StiLocalization.Get("Wizards", "LabelWidth");
            this.lbHeight.Text = StiLocalization.Get("Wizards", "LabelHeight");
            this.gbSpacing.Text = StiLocalization.Get("Chart", "LegendSpacing");
            this.lbHorizontalSpacing.Text = StiLocalization.Get("Chart", "LabelAlignmentHorizontal");
            this.lbVerticalSpacing.Text = StiLocalization.Get("Chart", "LabelAlignmentVertical");
            this.cbxLegendVisible.Text = StiLocalization.Get("PropertyMain", "Visible");

            // The order here matches the StiSeriesLabelsValueType checks in
            // cbxLabelsVisible_Click; index 0, Value, is the constructor's default.
            this.cbValueType.Items.Clear();
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitle"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgument"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValueArgument"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgumentValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleArgument"));

            // The X and Y axis lists below are built from the same keys, so cbxVisibleX_Click and
            // cbxVisibleY_Click can use identical text comparisons.
            this.cbAligmentX.Items.Clear();
            this.cbAligmentX.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentNear"));
            this.cbAligmentX.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentCenter"));
            this.cbAligmentX.Items.Add(StiLocalization.Get("PropertyEnum", "StringAlignmentFar"));

            this.cbTicksX.Items.Clear();
            this.cbTicksX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksNone"));
            this.cbTicksX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksMajor"));
            this.cbTicksX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartAxesTicksAll"));

            this.cbGridLinesX.Items.Clear();
            this.cbGridLinesX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesNone"));
            this.cbGridLinesX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesMajor"));
            this.cbGridLinesX.Items.Add(StiLocalization.Get("PropertyEnum", "ChartGridLinesAll"));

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

            this.cbHorizontalAligment.Items.Clear();
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentLeftOutside"));
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentLeft"));
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentCenter"));
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentRight"));
            this.cbHorizontalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentRightOutside"));

            this.cbVerticalAligment.Items.Clear();
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentTopOutside"));
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentTop"));
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentCenter"));
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentBottom"));
            this.cbVerticalAligment.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentBottomOutside"));
            
            // The designer version of this list holds the same four directions in the same order.
            this.cbDirection.Items.Clear();
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionLeftToRight"));
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionRightToLeft"));
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionTopToBottom"));
            this.cbDirection.Items.Add(StiLocalization.Get("PropertyEnum", "StiLegendDirectionBottomToTop"));
        }

		/// <summary>
		/// Disposes the designer component container before the base form cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-generated layout. It routes every control on a page to that page's single
		/// handler: cbxLabelsVisible_Click, cbxVisibleX_Click, cbxVisibleY_Click or
		/// cbxLegendVisible_Click. It gives the points table a non-null text Argument column
		/// defaulting to empty and a double Value column defaulting to 0, and sends row deletions
		/// to dtPoints_RowChanged. Both tree boxes share the argument TreeNodesFill handler.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiChartEditorForm));
            this.ilData = new ImageList(this.components);
            this.Wizard = new Stimulsoft.Controls.StiWizard();
            this.wpChartType = new Stimulsoft.Controls.StiWizardPage();
            this.scChartType = new StiChartEditorForm.StiMouseScrollableControl();
            this.wpStyle = new Stimulsoft.Controls.StiWizardPage();
            this.scChartStyle = new StiChartEditorForm.StiMouseScrollableControl();
            this.wpSeriesData = new Stimulsoft.Controls.StiWizardPage();
            this.stiTabControl1 = new Stimulsoft.Controls.StiTabControl();
            this.tabPageDataColumns = new Stimulsoft.Controls.StiTabPage();
            this.twBoxValues = new Stimulsoft.Controls.StiTreeViewBox();
            this.twBoxArguments = new Stimulsoft.Controls.StiTreeViewBox();
            this.labelValueDataColumn = new System.Windows.Forms.Label();
            this.labelArgumentDataColumn = new System.Windows.Forms.Label();
            this.tabPageListOfValues = new Stimulsoft.Controls.StiTabPage();
            this.dgPoints = new System.Windows.Forms.DataGrid();
            this.dtPoints = new System.Data.DataTable();
            this.dcArgument = new System.Data.DataColumn();
            this.dcValue = new System.Data.DataColumn();
            this.tbSeriesName = new System.Windows.Forms.TextBox();
            this.labelSeriesName = new System.Windows.Forms.Label();
            this.lbSeries = new System.Windows.Forms.ListBox();
            this.tbTool = new Stimulsoft.Controls.StiToolBar();
            this.tbMoveDown = new Stimulsoft.Controls.StiToolButton();
            this.tbMoveUp = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.tbRemove = new Stimulsoft.Controls.StiToolButton();
            this.tbAddSeries = new Stimulsoft.Controls.StiToolButton();
            this.cmSeries = new System.Windows.Forms.ContextMenu();
            this.wpLabels = new Stimulsoft.Controls.StiWizardPage();
            this.scrollableLabels = new StiChartEditorForm.StiMouseScrollableControl();
            this.gbLabels = new Stimulsoft.Controls.StiGroupBox();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.labelValueType = new System.Windows.Forms.Label();
            this.cbxAutoRotation = new System.Windows.Forms.CheckBox();
            this.lbAngle = new System.Windows.Forms.Label();
            this.udLabelsAngle = new System.Windows.Forms.NumericUpDown();
            this.tbTextAfter = new System.Windows.Forms.TextBox();
            this.lbTextBefore = new System.Windows.Forms.Label();
            this.tbTextBefore = new System.Windows.Forms.TextBox();
            this.lbTextAfter = new System.Windows.Forms.Label();
            this.cbValueType = new System.Windows.Forms.ComboBox();
            this.wpAxes = new Stimulsoft.Controls.StiWizardPage();
            this.scAxes = new Stimulsoft.Controls.StiScrollableControl();
            this.tcAxes = new Stimulsoft.Controls.StiTabControl();
            this.tpAxisX = new Stimulsoft.Controls.StiTabPage();
            this.gbLabelsX = new Stimulsoft.Controls.StiGroupBox();
            this.udAngleX = new System.Windows.Forms.NumericUpDown();
            this.lbAngleX = new System.Windows.Forms.Label();
            this.cbLabelsX = new System.Windows.Forms.ComboBox();
            this.gbGridLinesX = new Stimulsoft.Controls.StiGroupBox();
            this.cbxInterlacedX = new System.Windows.Forms.CheckBox();
            this.cbGridLinesX = new System.Windows.Forms.ComboBox();
            this.gbTicksX = new Stimulsoft.Controls.StiGroupBox();
            this.udMinorCountX = new System.Windows.Forms.NumericUpDown();
            this.lbMinorCountX = new System.Windows.Forms.Label();
            this.cbTicksX = new System.Windows.Forms.ComboBox();
            this.gbTitleX = new Stimulsoft.Controls.StiGroupBox();
            this.cbAligmentX = new System.Windows.Forms.ComboBox();
            this.lbAligmentX = new System.Windows.Forms.Label();
            this.tbTitleX = new System.Windows.Forms.TextBox();
            this.cbxReverseX = new System.Windows.Forms.CheckBox();
            this.cbxVisibleX = new System.Windows.Forms.CheckBox();
            this.tpAxisY = new Stimulsoft.Controls.StiTabPage();
            this.gbLabelsY = new Stimulsoft.Controls.StiGroupBox();
            this.udAngleY = new System.Windows.Forms.NumericUpDown();
            this.lbAngleY = new System.Windows.Forms.Label();
            this.cbLabelsY = new System.Windows.Forms.ComboBox();
            this.gbGridLinesY = new Stimulsoft.Controls.StiGroupBox();
            this.cbxInterlacedY = new System.Windows.Forms.CheckBox();
            this.cbGridLinesY = new System.Windows.Forms.ComboBox();
            this.gbTicksY = new Stimulsoft.Controls.StiGroupBox();
            this.udMinorCountY = new System.Windows.Forms.NumericUpDown();
            this.lbMinorCountY = new System.Windows.Forms.Label();
            this.cbTicksY = new System.Windows.Forms.ComboBox();
            this.gbTitleY = new Stimulsoft.Controls.StiGroupBox();
            this.cbAligmentY = new System.Windows.Forms.ComboBox();
            this.lbAligmentY = new System.Windows.Forms.Label();
            this.tbTitleY = new System.Windows.Forms.TextBox();
            this.cbxReverseY = new System.Windows.Forms.CheckBox();
            this.cbxVisibleY = new System.Windows.Forms.CheckBox();
            this.wpLegend = new Stimulsoft.Controls.StiWizardPage();
            this.scLegends = new Stimulsoft.Controls.StiScrollableControl();
            this.gbLegends = new Stimulsoft.Controls.StiGroupBox();
            this.groupBoxTitle = new Stimulsoft.Controls.StiGroupBox();
            this.tbLegendTitle = new System.Windows.Forms.TextBox();
            this.gbSpacing = new Stimulsoft.Controls.StiGroupBox();
            this.udVerticalSpacing = new System.Windows.Forms.NumericUpDown();
            this.udHorizontalSpacing = new System.Windows.Forms.NumericUpDown();
            this.lbVerticalSpacing = new System.Windows.Forms.Label();
            this.lbHorizontalSpacing = new System.Windows.Forms.Label();
            this.gbMarker = new Stimulsoft.Controls.StiGroupBox();
            this.udHeight = new System.Windows.Forms.NumericUpDown();
            this.udWidth = new System.Windows.Forms.NumericUpDown();
            this.lbHeight = new System.Windows.Forms.Label();
            this.lbWidth = new System.Windows.Forms.Label();
            this.cbxMarkerVisible = new System.Windows.Forms.CheckBox();
            this.gbDirection = new Stimulsoft.Controls.StiGroupBox();
            this.cbDirection = new System.Windows.Forms.ComboBox();
            this.gbAligment = new Stimulsoft.Controls.StiGroupBox();
            this.cbVerticalAligment = new System.Windows.Forms.ComboBox();
            this.cbHorizontalAligment = new System.Windows.Forms.ComboBox();
            this.lbVerticalAligment = new System.Windows.Forms.Label();
            this.lbHorizontalAligment = new System.Windows.Forms.Label();
            this.cbxLegendVisible = new System.Windows.Forms.CheckBox();
            this.dsPoints = new System.Data.DataSet();
            this.stiMenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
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
            this.gbLegends.SuspendLayout();
            this.groupBoxTitle.SuspendLayout();
            this.gbSpacing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udVerticalSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udHorizontalSpacing)).BeginInit();
            this.gbMarker.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).BeginInit();
            this.gbDirection.SuspendLayout();
            this.gbAligment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // ilData
            // 
            this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilData.ImageSize = new System.Drawing.Size(16, 16);
            this.ilData.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilData.ImageStream")));
            this.ilData.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // Wizard
            // 
            this.Wizard.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.wpChartType,
                                                                                 this.wpStyle,
                                                                                 this.wpSeriesData,
                                                                                 this.wpLabels,
                                                                                 this.wpAxes,
                                                                                 this.wpLegend});
            this.Wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Wizard.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Wizard.HeaderColor = System.Drawing.Color.White;
            this.Wizard.HeaderDescriptionFont = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Wizard.HeaderTitleFont = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Wizard.HelpButtonVisible = false;
            this.Wizard.MarkLastPage = false;
            this.Wizard.Name = "Wizard";
            this.Wizard.ProgressTreeOneLevel = true;
            this.Wizard.ShowProgressLine = false;
            this.Wizard.Size = new System.Drawing.Size(792, 496);
            this.Wizard.TabIndex = 3;
            this.Wizard.Text = "Introduction";
            this.Wizard.TreeProgressFont = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.Wizard.FinishClick += new System.EventHandler(this.Wizard_FinishClick);
            // 
            // wpChartType
            // 
            this.wpChartType.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this.scChartType});
            this.wpChartType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpChartType.Location = new System.Drawing.Point(200, 66);
            this.wpChartType.Name = "wpChartType";
            this.wpChartType.Size = new System.Drawing.Size(592, 380);
            this.wpChartType.TabIndex = 1006;
            this.wpChartType.Text = "Chart Type";
            this.wpChartType.Visible = false;
            this.wpChartType.VisibleChanged += new System.EventHandler(this.wpChartType_VisibleChanged);
            // 
            // scChartType
            // 
            this.scChartType.AutoScroll = true;
            this.scChartType.BackColor = System.Drawing.SystemColors.Window;
            this.scChartType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scChartType.Location = new System.Drawing.Point(2, 2);
            this.scChartType.Name = "scChartType";
            this.scChartType.ScrollHeight = 1000;
            this.scChartType.ScrollWidth = 100;
            this.scChartType.Size = new System.Drawing.Size(588, 376);
            this.scChartType.TabIndex = 0;
            this.scChartType.Paint += new System.Windows.Forms.PaintEventHandler(this.scChartType_Paint);
            this.scChartType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scChartType_MouseDown);
            // 
            // wpStyle
            // 
            this.wpStyle.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.scChartStyle});
            this.wpStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpStyle.Location = new System.Drawing.Point(200, 66);
            this.wpStyle.Name = "wpStyle";
            this.wpStyle.Size = new System.Drawing.Size(592, 380);
            this.wpStyle.TabIndex = 1007;
            this.wpStyle.Text = "Style";
            this.wpStyle.Visible = false;
            this.wpStyle.VisibleChanged += new System.EventHandler(this.wpStyle_VisibleChanged);
            // 
            // scChartStyle
            // 
            this.scChartStyle.BackColor = System.Drawing.SystemColors.Window;
            this.scChartStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scChartStyle.Location = new System.Drawing.Point(2, 2);
            this.scChartStyle.Name = "scChartStyle";
            this.scChartStyle.ScrollHeight = 1000;
            this.scChartStyle.ScrollWidth = 100;
            this.scChartStyle.Size = new System.Drawing.Size(588, 376);
            this.scChartStyle.TabIndex = 1;
            this.scChartStyle.Paint += new System.Windows.Forms.PaintEventHandler(this.scChartStyle_Paint);
            this.scChartStyle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scChartStyle_MouseDown);
            // 
            // wpSeriesData
            // 
            this.wpSeriesData.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.stiTabControl1,
                                                                                       this.tbSeriesName,
                                                                                       this.labelSeriesName,
                                                                                       this.lbSeries,
                                                                                       this.tbTool});
            this.wpSeriesData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpSeriesData.Location = new System.Drawing.Point(200, 66);
            this.wpSeriesData.Name = "wpSeriesData";
            this.wpSeriesData.Size = new System.Drawing.Size(592, 380);
            this.wpSeriesData.TabIndex = 1008;
            this.wpSeriesData.Text = "Series Data";
            this.wpSeriesData.Visible = false;
            this.wpSeriesData.VisibleChanged += new System.EventHandler(this.wpDataSeries_VisibleChanged);
            // 
            // stiTabControl1
            // 
            this.stiTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.stiTabControl1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                         this.tabPageDataColumns,
                                                                                         this.tabPageListOfValues});
            this.stiTabControl1.Location = new System.Drawing.Point(224, 60);
            this.stiTabControl1.Name = "stiTabControl1";
            this.stiTabControl1.Size = new System.Drawing.Size(358, 308);
            this.stiTabControl1.TabIndex = 1;
            // 
            // tabPageDataColumns
            // 
            this.tabPageDataColumns.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageDataColumns.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                             this.twBoxValues,
                                                                                             this.twBoxArguments,
                                                                                             this.labelValueDataColumn,
                                                                                             this.labelArgumentDataColumn});
            this.tabPageDataColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDataColumns.Location = new System.Drawing.Point(0, 22);
            this.tabPageDataColumns.Name = "tabPageDataColumns";
            this.tabPageDataColumns.Size = new System.Drawing.Size(358, 286);
            this.tabPageDataColumns.TabIndex = 0;
            this.tabPageDataColumns.Text = "Data Columns";
            this.tabPageDataColumns.TitleContextMenu = null;
            this.tabPageDataColumns.Visible = false;
            // 
            // twBoxValues
            // 
            this.twBoxValues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxValues.BackColor = System.Drawing.SystemColors.Window;
            this.twBoxValues.Flat = false;
            this.twBoxValues.Location = new System.Drawing.Point(152, 32);
            this.twBoxValues.Name = "twBoxValues";
            this.twBoxValues.Size = new System.Drawing.Size(198, 21);
            this.twBoxValues.TabIndex = 1;
            this.twBoxValues.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.twBoxValues_ValueChanged);
            this.twBoxValues.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.twBoxArguments_TreeNodesFill);
            // 
            // twBoxArguments
            // 
            this.twBoxArguments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.twBoxArguments.BackColor = System.Drawing.SystemColors.Window;
            this.twBoxArguments.Cursor = System.Windows.Forms.Cursors.Default;
            this.twBoxArguments.Flat = false;
            this.twBoxArguments.ForeColor = System.Drawing.SystemColors.ControlText;
            this.twBoxArguments.Location = new System.Drawing.Point(152, 8);
            this.twBoxArguments.Name = "twBoxArguments";
            this.twBoxArguments.Size = new System.Drawing.Size(198, 21);
            this.twBoxArguments.TabIndex = 0;
            this.twBoxArguments.ValueChanged += new Stimulsoft.Controls.StiTreeViewBox.ValueChangedEventHandler(this.twBoxArguments_ValueChanged);
            this.twBoxArguments.TreeNodesFill += new Stimulsoft.Controls.StiTreeViewBox.TreeNodesFillEventHandler(this.twBoxArguments_TreeNodesFill);
            // 
            // labelValueDataColumn
            // 
            this.labelValueDataColumn.Location = new System.Drawing.Point(8, 32);
            this.labelValueDataColumn.Name = "labelValueDataColumn";
            this.labelValueDataColumn.Size = new System.Drawing.Size(144, 21);
            this.labelValueDataColumn.TabIndex = 4;
            this.labelValueDataColumn.Text = "Value Data Column:";
            this.labelValueDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelArgumentDataColumn
            // 
            this.labelArgumentDataColumn.Location = new System.Drawing.Point(8, 8);
            this.labelArgumentDataColumn.Name = "labelArgumentDataColumn";
            this.labelArgumentDataColumn.Size = new System.Drawing.Size(144, 21);
            this.labelArgumentDataColumn.TabIndex = 2;
            this.labelArgumentDataColumn.Text = "Argument Data Column:";
            this.labelArgumentDataColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageListOfValues
            // 
            this.tabPageListOfValues.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this.dgPoints});
            this.tabPageListOfValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageListOfValues.Location = new System.Drawing.Point(0, 22);
            this.tabPageListOfValues.Name = "tabPageListOfValues";
            this.tabPageListOfValues.Size = new System.Drawing.Size(358, 286);
            this.tabPageListOfValues.TabIndex = 1;
            this.tabPageListOfValues.Text = "List of Values";
            this.tabPageListOfValues.TitleContextMenu = null;
            this.tabPageListOfValues.Visible = false;
            // 
            // dgPoints
            // 
            this.dgPoints.AllowSorting = false;
            this.dgPoints.CaptionText = "Points";
            this.dgPoints.CaptionVisible = false;
            this.dgPoints.DataMember = "";
            this.dgPoints.DataSource = this.dtPoints;
            this.dgPoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgPoints.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dgPoints.Location = new System.Drawing.Point(4, 4);
            this.dgPoints.Name = "dgPoints";
            this.dgPoints.PreferredColumnWidth = 140;
            this.dgPoints.RowHeaderWidth = 18;
            this.dgPoints.Size = new System.Drawing.Size(350, 278);
            this.dgPoints.TabIndex = 0;
            // 
            // dtPoints
            // 
            this.dtPoints.CaseSensitive = true;
            this.dtPoints.Columns.AddRange(new System.Data.DataColumn[] {
                                                                            this.dcArgument,
                                                                            this.dcValue});
            this.dtPoints.TableName = "Points Table";
            this.dtPoints.RowDeleted += new System.Data.DataRowChangeEventHandler(this.dtPoints_RowChanged);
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
            this.dcValue.DefaultValue = 0;
            // 
            // tbSeriesName
            // 
            this.tbSeriesName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSeriesName.Location = new System.Drawing.Point(376, 36);
            this.tbSeriesName.Name = "tbSeriesName";
            this.tbSeriesName.Size = new System.Drawing.Size(200, 20);
            this.tbSeriesName.TabIndex = 0;
            this.tbSeriesName.Text = "";
            this.tbSeriesName.TextChanged += new System.EventHandler(this.tbSeriesName_TextChanged);
            // 
            // labelSeriesName
            // 
            this.labelSeriesName.Location = new System.Drawing.Point(224, 36);
            this.labelSeriesName.Name = "labelSeriesName";
            this.labelSeriesName.Size = new System.Drawing.Size(144, 20);
            this.labelSeriesName.TabIndex = 3;
            this.labelSeriesName.Text = "Series name:";
            this.labelSeriesName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSeries
            // 
            this.lbSeries.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbSeries.IntegralHeight = false;
            this.lbSeries.Location = new System.Drawing.Point(2, 30);
            this.lbSeries.Name = "lbSeries";
            this.lbSeries.Size = new System.Drawing.Size(214, 348);
            this.lbSeries.TabIndex = 2;
            this.lbSeries.SelectedIndexChanged += new System.EventHandler(this.lbSeries_SelectedIndexChanged);
            // 
            // tbTool
            // 
            this.tbTool.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.tbMoveDown,
                                                                                 this.tbMoveUp,
                                                                                 this.stiToolButton3,
                                                                                 this.tbRemove,
                                                                                 this.tbAddSeries});
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.DockPadding.Bottom = 3;
            this.tbTool.DockPadding.Left = 12;
            this.tbTool.DockPadding.Right = 3;
            this.tbTool.DockPadding.Top = 3;
            this.tbTool.Location = new System.Drawing.Point(2, 2);
            this.tbTool.Name = "tbTool";
            this.tbTool.Size = new System.Drawing.Size(588, 28);
            this.tbTool.TabIndex = 3;
            this.tbTool.Text = "stiToolBar1";
            // 
            // tbMoveDown
            // 
            this.tbMoveDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbMoveDown.Draw3DButton = false;
            this.tbMoveDown.DropDownMenu = null;
            this.tbMoveDown.HotDragDrop = false;
            this.tbMoveDown.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbMoveDown.Image")));
            this.tbMoveDown.ImageIndex = 1;
            this.tbMoveDown.ImageList = this.ilData;
            this.tbMoveDown.Location = new System.Drawing.Point(100, 3);
            this.tbMoveDown.Name = "tbMoveDown";
            this.tbMoveDown.Size = new System.Drawing.Size(22, 22);
            this.tbMoveDown.TabIndex = 4;
            this.tbMoveDown.Click += new System.EventHandler(this.btMoveDown_Click);
            // 
            // tbMoveUp
            // 
            this.tbMoveUp.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbMoveUp.Draw3DButton = false;
            this.tbMoveUp.DropDownMenu = null;
            this.tbMoveUp.HotDragDrop = false;
            this.tbMoveUp.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbMoveUp.Image")));
            this.tbMoveUp.ImageIndex = 0;
            this.tbMoveUp.ImageList = this.ilData;
            this.tbMoveUp.Location = new System.Drawing.Point(78, 3);
            this.tbMoveUp.Name = "tbMoveUp";
            this.tbMoveUp.Size = new System.Drawing.Size(22, 22);
            this.tbMoveUp.TabIndex = 2;
            this.tbMoveUp.Click += new System.EventHandler(this.btMoveUp_Click);
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton3.Draw3DButton = false;
            this.stiToolButton3.DropDownMenu = null;
            this.stiToolButton3.HotDragDrop = false;
            this.stiToolButton3.Location = new System.Drawing.Point(70, 3);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 7;
            // 
            // tbRemove
            // 
            this.tbRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbRemove.Draw3DButton = false;
            this.tbRemove.DropDownMenu = null;
            this.tbRemove.HotDragDrop = false;
            this.tbRemove.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbRemove.Image")));
            this.tbRemove.ImageIndex = 3;
            this.tbRemove.ImageList = this.ilData;
            this.tbRemove.Location = new System.Drawing.Point(48, 3);
            this.tbRemove.Name = "tbRemove";
            this.tbRemove.Size = new System.Drawing.Size(22, 22);
            this.tbRemove.TabIndex = 6;
            this.tbRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // tbAddSeries
            // 
            this.tbAddSeries.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbAddSeries.Draw3DButton = false;
            this.tbAddSeries.DropDownMenu = this.cmSeries;
            this.tbAddSeries.HotDragDrop = false;
            this.tbAddSeries.Image = ((System.Drawing.Bitmap)(resources.GetObject("tbAddSeries.Image")));
            this.tbAddSeries.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tbAddSeries.ImageIndex = 2;
            this.tbAddSeries.ImageList = this.ilData;
            this.tbAddSeries.Location = new System.Drawing.Point(12, 3);
            this.tbAddSeries.Name = "tbAddSeries";
            this.tbAddSeries.Size = new System.Drawing.Size(36, 22);
            this.tbAddSeries.TabIndex = 5;
            // 
            // cmSeries
            // 
            this.cmSeries.Popup += new System.EventHandler(this.cmSeries_Popup);
            // 
            // wpLabels
            // 
            this.wpLabels.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.scrollableLabels,
                                                                                   this.gbLabels});
            this.wpLabels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpLabels.Location = new System.Drawing.Point(200, 66);
            this.wpLabels.Name = "wpLabels";
            this.wpLabels.Size = new System.Drawing.Size(592, 380);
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
            this.scrollableLabels.BackColor = System.Drawing.SystemColors.Window;
            this.scrollableLabels.Location = new System.Drawing.Point(2, 2);
            this.scrollableLabels.Name = "scrollableLabels";
            this.scrollableLabels.ScrollHeight = 1000;
            this.scrollableLabels.ScrollWidth = 50;
            this.scrollableLabels.Size = new System.Drawing.Size(350, 376);
            this.scrollableLabels.TabIndex = 4;
            this.scrollableLabels.Paint += new System.Windows.Forms.PaintEventHandler(this.scrollableLabels_Paint);
            this.scrollableLabels.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollableLabels_MouseDown);
            // 
            // gbLabels
            // 
            this.gbLabels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbLabels.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.stiGroupLine1,
                                                                                   this.labelValueType,
                                                                                   this.cbxAutoRotation,
                                                                                   this.lbAngle,
                                                                                   this.udLabelsAngle,
                                                                                   this.tbTextAfter,
                                                                                   this.lbTextBefore,
                                                                                   this.tbTextBefore,
                                                                                   this.lbTextAfter,
                                                                                   this.cbValueType});
            this.gbLabels.Location = new System.Drawing.Point(356, 0);
            this.gbLabels.Name = "gbLabels";
            this.gbLabels.ResHeight = 0;
            this.gbLabels.Size = new System.Drawing.Size(230, 374);
            this.gbLabels.TabIndex = 1;
            this.gbLabels.TabStop = false;
            this.gbLabels.Text = "Labels";
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.stiGroupLine1.Location = new System.Drawing.Point(4, 112);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(222, 8);
            this.stiGroupLine1.TabIndex = 4;
            // 
            // labelValueType
            // 
            this.labelValueType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.labelValueType.Location = new System.Drawing.Point(8, 16);
            this.labelValueType.Name = "labelValueType";
            this.labelValueType.Size = new System.Drawing.Size(104, 20);
            this.labelValueType.TabIndex = 19;
            this.labelValueType.Text = "Value Type:";
            this.labelValueType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxAutoRotation
            // 
            this.cbxAutoRotation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxAutoRotation.Location = new System.Drawing.Point(8, 120);
            this.cbxAutoRotation.Name = "cbxAutoRotation";
            this.cbxAutoRotation.Size = new System.Drawing.Size(206, 16);
            this.cbxAutoRotation.TabIndex = 6;
            this.cbxAutoRotation.Text = "Auto rotation";
            this.cbxAutoRotation.Click += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // lbAngle
            // 
            this.lbAngle.Location = new System.Drawing.Point(8, 88);
            this.lbAngle.Name = "lbAngle";
            this.lbAngle.Size = new System.Drawing.Size(96, 20);
            this.lbAngle.TabIndex = 4;
            this.lbAngle.Text = "Angle:";
            this.lbAngle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // udLabelsAngle
            // 
            this.udLabelsAngle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udLabelsAngle.BackColor = System.Drawing.SystemColors.Window;
            this.udLabelsAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udLabelsAngle.Location = new System.Drawing.Point(112, 88);
            this.udLabelsAngle.Maximum = new System.Decimal(new int[] {
                                                                          360,
                                                                          0,
                                                                          0,
                                                                          0});
            this.udLabelsAngle.Name = "udLabelsAngle";
            this.udLabelsAngle.Size = new System.Drawing.Size(110, 20);
            this.udLabelsAngle.TabIndex = 3;
            this.udLabelsAngle.ValueChanged += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // tbTextAfter
            // 
            this.tbTextAfter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTextAfter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.tbTextAfter.Location = new System.Drawing.Point(112, 64);
            this.tbTextAfter.Name = "tbTextAfter";
            this.tbTextAfter.Size = new System.Drawing.Size(110, 20);
            this.tbTextAfter.TabIndex = 2;
            this.tbTextAfter.Text = "";
            this.tbTextAfter.TextChanged += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // lbTextBefore
            // 
            this.lbTextBefore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbTextBefore.Location = new System.Drawing.Point(8, 40);
            this.lbTextBefore.Name = "lbTextBefore";
            this.lbTextBefore.Size = new System.Drawing.Size(104, 20);
            this.lbTextBefore.TabIndex = 1;
            this.lbTextBefore.Text = "Text before:";
            this.lbTextBefore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTextBefore
            // 
            this.tbTextBefore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTextBefore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.tbTextBefore.Location = new System.Drawing.Point(112, 40);
            this.tbTextBefore.Name = "tbTextBefore";
            this.tbTextBefore.Size = new System.Drawing.Size(110, 20);
            this.tbTextBefore.TabIndex = 1;
            this.tbTextBefore.Text = "";
            this.tbTextBefore.TextChanged += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // lbTextAfter
            // 
            this.lbTextAfter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbTextAfter.Location = new System.Drawing.Point(8, 64);
            this.lbTextAfter.Name = "lbTextAfter";
            this.lbTextAfter.Size = new System.Drawing.Size(104, 20);
            this.lbTextAfter.TabIndex = 3;
            this.lbTextAfter.Text = "Text after:";
            this.lbTextAfter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbValueType
            // 
            this.cbValueType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbValueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValueType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbValueType.Items.AddRange(new object[] {
                                                             "Value",
                                                             "Series Title",
                                                             "Argument",
                                                             "Value - Argument",
                                                             "Argument - Value",
                                                             "SeriesTitle - Value",
                                                             "SeriesTitle - Argument"});
            this.cbValueType.Location = new System.Drawing.Point(112, 16);
            this.cbValueType.Name = "cbValueType";
            this.cbValueType.Size = new System.Drawing.Size(110, 21);
            this.cbValueType.TabIndex = 0;
            this.cbValueType.SelectedIndexChanged += new System.EventHandler(this.cbxLabelsVisible_Click);
            // 
            // wpAxes
            // 
            this.wpAxes.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.scAxes,
                                                                                 this.tcAxes});
            this.wpAxes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpAxes.Location = new System.Drawing.Point(200, 66);
            this.wpAxes.Name = "wpAxes";
            this.wpAxes.Size = new System.Drawing.Size(592, 380);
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
            this.scAxes.BackColor = System.Drawing.SystemColors.Window;
            this.scAxes.Location = new System.Drawing.Point(2, 2);
            this.scAxes.Name = "scAxes";
            this.scAxes.ScrollHeight = 100;
            this.scAxes.ScrollWidth = 100;
            this.scAxes.Size = new System.Drawing.Size(350, 376);
            this.scAxes.TabIndex = 4;
            this.scAxes.Paint += new System.Windows.Forms.PaintEventHandler(this.scAxes_Paint);
            // 
            // tcAxes
            // 
            this.tcAxes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tcAxes.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.tpAxisX,
                                                                                 this.tpAxisY});
            this.tcAxes.Location = new System.Drawing.Point(354, 2);
            this.tcAxes.Name = "tcAxes";
            this.tcAxes.Size = new System.Drawing.Size(236, 376);
            this.tcAxes.TabIndex = 3;
            // 
            // tpAxisX
            // 
            this.tpAxisX.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.gbLabelsX,
                                                                                  this.gbGridLinesX,
                                                                                  this.gbTicksX,
                                                                                  this.gbTitleX,
                                                                                  this.cbxReverseX,
                                                                                  this.cbxVisibleX});
            this.tpAxisX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpAxisX.Location = new System.Drawing.Point(0, 22);
            this.tpAxisX.Name = "tpAxisX";
            this.tpAxisX.Size = new System.Drawing.Size(236, 354);
            this.tpAxisX.TabIndex = 0;
            this.tpAxisX.Text = "Axis X";
            this.tpAxisX.TitleContextMenu = null;
            this.tpAxisX.Visible = false;
            // 
            // gbLabelsX
            // 
            this.gbLabelsX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbLabelsX.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.udAngleX,
                                                                                    this.lbAngleX,
                                                                                    this.cbLabelsX});
            this.gbLabelsX.Location = new System.Drawing.Point(4, 210);
            this.gbLabelsX.Name = "gbLabelsX";
            this.gbLabelsX.ResHeight = 0;
            this.gbLabelsX.Size = new System.Drawing.Size(228, 71);
            this.gbLabelsX.TabIndex = 3;
            this.gbLabelsX.TabStop = false;
            this.gbLabelsX.Text = "Labels  ";
            // 
            // udAngleX
            // 
            this.udAngleX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udAngleX.BackColor = System.Drawing.SystemColors.Window;
            this.udAngleX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udAngleX.Location = new System.Drawing.Point(120, 40);
            this.udAngleX.Maximum = new System.Decimal(new int[] {
                                                                     360,
                                                                     0,
                                                                     0,
                                                                     0});
            this.udAngleX.Name = "udAngleX";
            this.udAngleX.Size = new System.Drawing.Size(100, 20);
            this.udAngleX.TabIndex = 1;
            this.udAngleX.ValueChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // lbAngleX
            // 
            this.lbAngleX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbAngleX.Location = new System.Drawing.Point(8, 40);
            this.lbAngleX.Name = "lbAngleX";
            this.lbAngleX.Size = new System.Drawing.Size(112, 20);
            this.lbAngleX.TabIndex = 16;
            this.lbAngleX.Text = "Angle:";
            this.lbAngleX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLabelsX
            // 
            this.cbLabelsX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLabelsX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLabelsX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbLabelsX.Items.AddRange(new object[] {
                                                           "None",
                                                           "One Line",
                                                           "Two Lines"});
            this.cbLabelsX.Location = new System.Drawing.Point(8, 16);
            this.cbLabelsX.Name = "cbLabelsX";
            this.cbLabelsX.Size = new System.Drawing.Size(212, 21);
            this.cbLabelsX.TabIndex = 0;
            this.cbLabelsX.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // gbGridLinesX
            // 
            this.gbGridLinesX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbGridLinesX.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.cbxInterlacedX,
                                                                                       this.cbGridLinesX});
            this.gbGridLinesX.Location = new System.Drawing.Point(4, 146);
            this.gbGridLinesX.Name = "gbGridLinesX";
            this.gbGridLinesX.ResHeight = 0;
            this.gbGridLinesX.Size = new System.Drawing.Size(228, 63);
            this.gbGridLinesX.TabIndex = 2;
            this.gbGridLinesX.TabStop = false;
            this.gbGridLinesX.Text = "Grid lines  ";
            // 
            // cbxInterlacedX
            // 
            this.cbxInterlacedX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxInterlacedX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbxInterlacedX.Location = new System.Drawing.Point(8, 40);
            this.cbxInterlacedX.Name = "cbxInterlacedX";
            this.cbxInterlacedX.Size = new System.Drawing.Size(204, 16);
            this.cbxInterlacedX.TabIndex = 1;
            this.cbxInterlacedX.Text = "Interlaced";
            this.cbxInterlacedX.Click += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // cbGridLinesX
            // 
            this.cbGridLinesX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbGridLinesX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGridLinesX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbGridLinesX.Items.AddRange(new object[] {
                                                              "None",
                                                              "Major",
                                                              "All"});
            this.cbGridLinesX.Location = new System.Drawing.Point(8, 16);
            this.cbGridLinesX.Name = "cbGridLinesX";
            this.cbGridLinesX.Size = new System.Drawing.Size(212, 21);
            this.cbGridLinesX.TabIndex = 0;
            this.cbGridLinesX.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // gbTicksX
            // 
            this.gbTicksX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTicksX.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.udMinorCountX,
                                                                                   this.lbMinorCountX,
                                                                                   this.cbTicksX});
            this.gbTicksX.Location = new System.Drawing.Point(4, 76);
            this.gbTicksX.Name = "gbTicksX";
            this.gbTicksX.ResHeight = 0;
            this.gbTicksX.Size = new System.Drawing.Size(228, 70);
            this.gbTicksX.TabIndex = 1;
            this.gbTicksX.TabStop = false;
            this.gbTicksX.Text = "Ticks  ";
            // 
            // udMinorCountX
            // 
            this.udMinorCountX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udMinorCountX.BackColor = System.Drawing.SystemColors.Window;
            this.udMinorCountX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udMinorCountX.Location = new System.Drawing.Point(120, 41);
            this.udMinorCountX.Name = "udMinorCountX";
            this.udMinorCountX.Size = new System.Drawing.Size(100, 20);
            this.udMinorCountX.TabIndex = 1;
            this.udMinorCountX.ValueChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // lbMinorCountX
            // 
            this.lbMinorCountX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbMinorCountX.Location = new System.Drawing.Point(8, 41);
            this.lbMinorCountX.Name = "lbMinorCountX";
            this.lbMinorCountX.Size = new System.Drawing.Size(112, 20);
            this.lbMinorCountX.TabIndex = 15;
            this.lbMinorCountX.Text = "Minor count:";
            this.lbMinorCountX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTicksX
            // 
            this.cbTicksX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTicksX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTicksX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbTicksX.Items.AddRange(new object[] {
                                                          "None",
                                                          "Major",
                                                          "All"});
            this.cbTicksX.Location = new System.Drawing.Point(8, 16);
            this.cbTicksX.Name = "cbTicksX";
            this.cbTicksX.Size = new System.Drawing.Size(212, 21);
            this.cbTicksX.TabIndex = 0;
            this.cbTicksX.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // gbTitleX
            // 
            this.gbTitleX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTitleX.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.cbAligmentX,
                                                                                   this.lbAligmentX,
                                                                                   this.tbTitleX});
            this.gbTitleX.Location = new System.Drawing.Point(4, 4);
            this.gbTitleX.Name = "gbTitleX";
            this.gbTitleX.ResHeight = 0;
            this.gbTitleX.Size = new System.Drawing.Size(228, 72);
            this.gbTitleX.TabIndex = 0;
            this.gbTitleX.TabStop = false;
            this.gbTitleX.Text = "Title  ";
            // 
            // cbAligmentX
            // 
            this.cbAligmentX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAligmentX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAligmentX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbAligmentX.Items.AddRange(new object[] {
                                                             "Near",
                                                             "Center",
                                                             "Far"});
            this.cbAligmentX.Location = new System.Drawing.Point(120, 40);
            this.cbAligmentX.Name = "cbAligmentX";
            this.cbAligmentX.Size = new System.Drawing.Size(100, 21);
            this.cbAligmentX.TabIndex = 1;
            this.cbAligmentX.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // lbAligmentX
            // 
            this.lbAligmentX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbAligmentX.Location = new System.Drawing.Point(8, 40);
            this.lbAligmentX.Name = "lbAligmentX";
            this.lbAligmentX.Size = new System.Drawing.Size(112, 20);
            this.lbAligmentX.TabIndex = 6;
            this.lbAligmentX.Text = "Aligment:";
            this.lbAligmentX.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTitleX
            // 
            this.tbTitleX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitleX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.tbTitleX.Location = new System.Drawing.Point(8, 16);
            this.tbTitleX.Name = "tbTitleX";
            this.tbTitleX.Size = new System.Drawing.Size(212, 20);
            this.tbTitleX.TabIndex = 0;
            this.tbTitleX.Text = "";
            this.tbTitleX.TextChanged += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // cbxReverseX
            // 
            this.cbxReverseX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxReverseX.Location = new System.Drawing.Point(12, 304);
            this.cbxReverseX.Name = "cbxReverseX";
            this.cbxReverseX.Size = new System.Drawing.Size(212, 16);
            this.cbxReverseX.TabIndex = 5;
            this.cbxReverseX.Text = "Reverse";
            this.cbxReverseX.Click += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // cbxVisibleX
            // 
            this.cbxVisibleX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxVisibleX.Location = new System.Drawing.Point(12, 288);
            this.cbxVisibleX.Name = "cbxVisibleX";
            this.cbxVisibleX.Size = new System.Drawing.Size(208, 16);
            this.cbxVisibleX.TabIndex = 4;
            this.cbxVisibleX.Text = "Visible";
            this.cbxVisibleX.Click += new System.EventHandler(this.cbxVisibleX_Click);
            // 
            // tpAxisY
            // 
            this.tpAxisY.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                  this.gbLabelsY,
                                                                                  this.gbGridLinesY,
                                                                                  this.gbTicksY,
                                                                                  this.gbTitleY,
                                                                                  this.cbxReverseY,
                                                                                  this.cbxVisibleY});
            this.tpAxisY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpAxisY.Location = new System.Drawing.Point(0, 22);
            this.tpAxisY.Name = "tpAxisY";
            this.tpAxisY.Size = new System.Drawing.Size(236, 354);
            this.tpAxisY.TabIndex = 1;
            this.tpAxisY.Text = "Axis Y";
            this.tpAxisY.TitleContextMenu = null;
            this.tpAxisY.Visible = false;
            // 
            // gbLabelsY
            // 
            this.gbLabelsY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbLabelsY.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.udAngleY,
                                                                                    this.lbAngleY,
                                                                                    this.cbLabelsY});
            this.gbLabelsY.Location = new System.Drawing.Point(4, 210);
            this.gbLabelsY.Name = "gbLabelsY";
            this.gbLabelsY.ResHeight = 0;
            this.gbLabelsY.Size = new System.Drawing.Size(228, 71);
            this.gbLabelsY.TabIndex = 3;
            this.gbLabelsY.TabStop = false;
            this.gbLabelsY.Text = "Labels  ";
            // 
            // udAngleY
            // 
            this.udAngleY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udAngleY.BackColor = System.Drawing.SystemColors.Window;
            this.udAngleY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udAngleY.Location = new System.Drawing.Point(120, 40);
            this.udAngleY.Name = "udAngleY";
            this.udAngleY.Size = new System.Drawing.Size(100, 20);
            this.udAngleY.TabIndex = 2;
            this.udAngleY.ValueChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // lbAngleY
            // 
            this.lbAngleY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbAngleY.Location = new System.Drawing.Point(8, 40);
            this.lbAngleY.Name = "lbAngleY";
            this.lbAngleY.Size = new System.Drawing.Size(112, 20);
            this.lbAngleY.TabIndex = 1;
            this.lbAngleY.Text = "Angle:";
            this.lbAngleY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLabelsY
            // 
            this.cbLabelsY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLabelsY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLabelsY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbLabelsY.Items.AddRange(new object[] {
                                                           "None",
                                                           "One Line",
                                                           "Two Lines"});
            this.cbLabelsY.Location = new System.Drawing.Point(8, 16);
            this.cbLabelsY.Name = "cbLabelsY";
            this.cbLabelsY.Size = new System.Drawing.Size(212, 21);
            this.cbLabelsY.TabIndex = 0;
            this.cbLabelsY.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // gbGridLinesY
            // 
            this.gbGridLinesY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbGridLinesY.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.cbxInterlacedY,
                                                                                       this.cbGridLinesY});
            this.gbGridLinesY.Location = new System.Drawing.Point(4, 146);
            this.gbGridLinesY.Name = "gbGridLinesY";
            this.gbGridLinesY.ResHeight = 0;
            this.gbGridLinesY.Size = new System.Drawing.Size(228, 63);
            this.gbGridLinesY.TabIndex = 2;
            this.gbGridLinesY.TabStop = false;
            this.gbGridLinesY.Text = "Grid lines  ";
            // 
            // cbxInterlacedY
            // 
            this.cbxInterlacedY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxInterlacedY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbxInterlacedY.Location = new System.Drawing.Point(8, 40);
            this.cbxInterlacedY.Name = "cbxInterlacedY";
            this.cbxInterlacedY.Size = new System.Drawing.Size(180, 16);
            this.cbxInterlacedY.TabIndex = 1;
            this.cbxInterlacedY.Text = "Interlaced";
            this.cbxInterlacedY.Click += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // cbGridLinesY
            // 
            this.cbGridLinesY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbGridLinesY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGridLinesY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbGridLinesY.Items.AddRange(new object[] {
                                                              "None",
                                                              "Major",
                                                              "All"});
            this.cbGridLinesY.Location = new System.Drawing.Point(8, 16);
            this.cbGridLinesY.Name = "cbGridLinesY";
            this.cbGridLinesY.Size = new System.Drawing.Size(212, 21);
            this.cbGridLinesY.TabIndex = 0;
            this.cbGridLinesY.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // gbTicksY
            // 
            this.gbTicksY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTicksY.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.udMinorCountY,
                                                                                   this.lbMinorCountY,
                                                                                   this.cbTicksY});
            this.gbTicksY.Location = new System.Drawing.Point(4, 76);
            this.gbTicksY.Name = "gbTicksY";
            this.gbTicksY.ResHeight = 0;
            this.gbTicksY.Size = new System.Drawing.Size(228, 70);
            this.gbTicksY.TabIndex = 1;
            this.gbTicksY.TabStop = false;
            this.gbTicksY.Text = "Ticks  ";
            // 
            // udMinorCountY
            // 
            this.udMinorCountY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udMinorCountY.BackColor = System.Drawing.SystemColors.Window;
            this.udMinorCountY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udMinorCountY.Location = new System.Drawing.Point(120, 41);
            this.udMinorCountY.Name = "udMinorCountY";
            this.udMinorCountY.Size = new System.Drawing.Size(100, 20);
            this.udMinorCountY.TabIndex = 2;
            this.udMinorCountY.ValueChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // lbMinorCountY
            // 
            this.lbMinorCountY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbMinorCountY.Location = new System.Drawing.Point(8, 41);
            this.lbMinorCountY.Name = "lbMinorCountY";
            this.lbMinorCountY.Size = new System.Drawing.Size(112, 20);
            this.lbMinorCountY.TabIndex = 1;
            this.lbMinorCountY.Text = "Minor count:";
            this.lbMinorCountY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTicksY
            // 
            this.cbTicksY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbTicksY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTicksY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbTicksY.Items.AddRange(new object[] {
                                                          "None",
                                                          "Major",
                                                          "All"});
            this.cbTicksY.Location = new System.Drawing.Point(8, 16);
            this.cbTicksY.Name = "cbTicksY";
            this.cbTicksY.Size = new System.Drawing.Size(212, 21);
            this.cbTicksY.TabIndex = 0;
            this.cbTicksY.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // gbTitleY
            // 
            this.gbTitleY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTitleY.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.cbAligmentY,
                                                                                   this.lbAligmentY,
                                                                                   this.tbTitleY});
            this.gbTitleY.Location = new System.Drawing.Point(4, 4);
            this.gbTitleY.Name = "gbTitleY";
            this.gbTitleY.ResHeight = 0;
            this.gbTitleY.Size = new System.Drawing.Size(228, 72);
            this.gbTitleY.TabIndex = 0;
            this.gbTitleY.TabStop = false;
            this.gbTitleY.Text = "Title  ";
            // 
            // cbAligmentY
            // 
            this.cbAligmentY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAligmentY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAligmentY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbAligmentY.Items.AddRange(new object[] {
                                                             "Near",
                                                             "Center",
                                                             "Far"});
            this.cbAligmentY.Location = new System.Drawing.Point(120, 40);
            this.cbAligmentY.Name = "cbAligmentY";
            this.cbAligmentY.Size = new System.Drawing.Size(100, 21);
            this.cbAligmentY.TabIndex = 2;
            this.cbAligmentY.SelectedIndexChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // lbAligmentY
            // 
            this.lbAligmentY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbAligmentY.Location = new System.Drawing.Point(8, 40);
            this.lbAligmentY.Name = "lbAligmentY";
            this.lbAligmentY.Size = new System.Drawing.Size(112, 20);
            this.lbAligmentY.TabIndex = 1;
            this.lbAligmentY.Text = "Aligment:";
            this.lbAligmentY.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbTitleY
            // 
            this.tbTitleY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitleY.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.tbTitleY.Location = new System.Drawing.Point(8, 16);
            this.tbTitleY.Name = "tbTitleY";
            this.tbTitleY.Size = new System.Drawing.Size(212, 20);
            this.tbTitleY.TabIndex = 0;
            this.tbTitleY.Text = "";
            this.tbTitleY.TextChanged += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // cbxReverseY
            // 
            this.cbxReverseY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxReverseY.Location = new System.Drawing.Point(12, 304);
            this.cbxReverseY.Name = "cbxReverseY";
            this.cbxReverseY.Size = new System.Drawing.Size(208, 16);
            this.cbxReverseY.TabIndex = 5;
            this.cbxReverseY.Text = "Reverse";
            this.cbxReverseY.Click += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // cbxVisibleY
            // 
            this.cbxVisibleY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxVisibleY.Location = new System.Drawing.Point(12, 288);
            this.cbxVisibleY.Name = "cbxVisibleY";
            this.cbxVisibleY.Size = new System.Drawing.Size(208, 16);
            this.cbxVisibleY.TabIndex = 4;
            this.cbxVisibleY.Text = "Visible";
            this.cbxVisibleY.Click += new System.EventHandler(this.cbxVisibleY_Click);
            // 
            // wpLegend
            // 
            this.wpLegend.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.scLegends,
                                                                                   this.gbLegends});
            this.wpLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wpLegend.Location = new System.Drawing.Point(200, 66);
            this.wpLegend.Name = "wpLegend";
            this.wpLegend.Size = new System.Drawing.Size(592, 380);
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
            this.scLegends.BackColor = System.Drawing.SystemColors.Window;
            this.scLegends.Location = new System.Drawing.Point(2, 2);
            this.scLegends.Name = "scLegends";
            this.scLegends.ScrollHeight = 100;
            this.scLegends.ScrollWidth = 100;
            this.scLegends.Size = new System.Drawing.Size(350, 376);
            this.scLegends.TabIndex = 4;
            this.scLegends.Text = "stiScrollableControl1";
            this.scLegends.Paint += new System.Windows.Forms.PaintEventHandler(this.scLegend_Paint);
            // 
            // gbLegends
            // 
            this.gbLegends.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbLegends.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.groupBoxTitle,
                                                                                    this.gbSpacing,
                                                                                    this.gbMarker,
                                                                                    this.gbDirection,
                                                                                    this.gbAligment,
                                                                                    this.cbxLegendVisible});
            this.gbLegends.Location = new System.Drawing.Point(356, 0);
            this.gbLegends.Name = "gbLegends";
            this.gbLegends.ResHeight = 0;
            this.gbLegends.Size = new System.Drawing.Size(230, 374);
            this.gbLegends.TabIndex = 3;
            this.gbLegends.TabStop = false;
            this.gbLegends.Text = "Legends";
            // 
            // groupBoxTitle
            // 
            this.groupBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTitle.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.tbLegendTitle});
            this.groupBoxTitle.Location = new System.Drawing.Point(8, 16);
            this.groupBoxTitle.Name = "groupBoxTitle";
            this.groupBoxTitle.ResHeight = 0;
            this.groupBoxTitle.Size = new System.Drawing.Size(214, 48);
            this.groupBoxTitle.TabIndex = 0;
            this.groupBoxTitle.TabStop = false;
            this.groupBoxTitle.Text = "Direction  ";
            // 
            // tbLegendTitle
            // 
            this.tbLegendTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLegendTitle.Location = new System.Drawing.Point(8, 16);
            this.tbLegendTitle.Name = "tbLegendTitle";
            this.tbLegendTitle.Size = new System.Drawing.Size(198, 20);
            this.tbLegendTitle.TabIndex = 0;
            this.tbLegendTitle.Text = "";
            this.tbLegendTitle.TextChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // gbSpacing
            // 
            this.gbSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSpacing.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.udVerticalSpacing,
                                                                                    this.udHorizontalSpacing,
                                                                                    this.lbVerticalSpacing,
                                                                                    this.lbHorizontalSpacing});
            this.gbSpacing.Location = new System.Drawing.Point(8, 272);
            this.gbSpacing.Name = "gbSpacing";
            this.gbSpacing.ResHeight = 0;
            this.gbSpacing.Size = new System.Drawing.Size(214, 70);
            this.gbSpacing.TabIndex = 4;
            this.gbSpacing.TabStop = false;
            this.gbSpacing.Text = "Spacing  ";
            // 
            // udVerticalSpacing
            // 
            this.udVerticalSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udVerticalSpacing.BackColor = System.Drawing.SystemColors.Window;
            this.udVerticalSpacing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udVerticalSpacing.Location = new System.Drawing.Point(144, 40);
            this.udVerticalSpacing.Name = "udVerticalSpacing";
            this.udVerticalSpacing.Size = new System.Drawing.Size(62, 20);
            this.udVerticalSpacing.TabIndex = 1;
            this.udVerticalSpacing.ValueChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // udHorizontalSpacing
            // 
            this.udHorizontalSpacing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udHorizontalSpacing.BackColor = System.Drawing.SystemColors.Window;
            this.udHorizontalSpacing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udHorizontalSpacing.Location = new System.Drawing.Point(144, 16);
            this.udHorizontalSpacing.Name = "udHorizontalSpacing";
            this.udHorizontalSpacing.Size = new System.Drawing.Size(62, 20);
            this.udHorizontalSpacing.TabIndex = 0;
            this.udHorizontalSpacing.ValueChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // lbVerticalSpacing
            // 
            this.lbVerticalSpacing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbVerticalSpacing.Location = new System.Drawing.Point(8, 40);
            this.lbVerticalSpacing.Name = "lbVerticalSpacing";
            this.lbVerticalSpacing.Size = new System.Drawing.Size(136, 20);
            this.lbVerticalSpacing.TabIndex = 4;
            this.lbVerticalSpacing.Text = "Vertical:";
            this.lbVerticalSpacing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbHorizontalSpacing
            // 
            this.lbHorizontalSpacing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbHorizontalSpacing.Location = new System.Drawing.Point(8, 16);
            this.lbHorizontalSpacing.Name = "lbHorizontalSpacing";
            this.lbHorizontalSpacing.Size = new System.Drawing.Size(136, 20);
            this.lbHorizontalSpacing.TabIndex = 3;
            this.lbHorizontalSpacing.Text = "Horizontal:";
            this.lbHorizontalSpacing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbMarker
            // 
            this.gbMarker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMarker.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.udHeight,
                                                                                   this.udWidth,
                                                                                   this.lbHeight,
                                                                                   this.lbWidth,
                                                                                   this.cbxMarkerVisible});
            this.gbMarker.Location = new System.Drawing.Point(8, 184);
            this.gbMarker.Name = "gbMarker";
            this.gbMarker.ResHeight = 0;
            this.gbMarker.Size = new System.Drawing.Size(214, 88);
            this.gbMarker.TabIndex = 3;
            this.gbMarker.TabStop = false;
            this.gbMarker.Text = "Marker  ";
            // 
            // udHeight
            // 
            this.udHeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udHeight.BackColor = System.Drawing.SystemColors.Window;
            this.udHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udHeight.Location = new System.Drawing.Point(144, 56);
            this.udHeight.Name = "udHeight";
            this.udHeight.Size = new System.Drawing.Size(62, 20);
            this.udHeight.TabIndex = 2;
            this.udHeight.ValueChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // udWidth
            // 
            this.udWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.udWidth.BackColor = System.Drawing.SystemColors.Window;
            this.udWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.udWidth.Location = new System.Drawing.Point(144, 32);
            this.udWidth.Name = "udWidth";
            this.udWidth.Size = new System.Drawing.Size(62, 20);
            this.udWidth.TabIndex = 1;
            this.udWidth.ValueChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // lbHeight
            // 
            this.lbHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbHeight.Location = new System.Drawing.Point(8, 56);
            this.lbHeight.Name = "lbHeight";
            this.lbHeight.Size = new System.Drawing.Size(136, 20);
            this.lbHeight.TabIndex = 2;
            this.lbHeight.Text = "Height:";
            this.lbHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbWidth
            // 
            this.lbWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbWidth.Location = new System.Drawing.Point(8, 32);
            this.lbWidth.Name = "lbWidth";
            this.lbWidth.Size = new System.Drawing.Size(136, 20);
            this.lbWidth.TabIndex = 1;
            this.lbWidth.Text = "Width:";
            this.lbWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxMarkerVisible
            // 
            this.cbxMarkerVisible.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxMarkerVisible.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbxMarkerVisible.Location = new System.Drawing.Point(8, 16);
            this.cbxMarkerVisible.Name = "cbxMarkerVisible";
            this.cbxMarkerVisible.Size = new System.Drawing.Size(198, 16);
            this.cbxMarkerVisible.TabIndex = 0;
            this.cbxMarkerVisible.Text = "Visible";
            this.cbxMarkerVisible.Click += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // gbDirection
            // 
            this.gbDirection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDirection.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.cbDirection});
            this.gbDirection.Location = new System.Drawing.Point(8, 136);
            this.gbDirection.Name = "gbDirection";
            this.gbDirection.ResHeight = 0;
            this.gbDirection.Size = new System.Drawing.Size(214, 48);
            this.gbDirection.TabIndex = 2;
            this.gbDirection.TabStop = false;
            this.gbDirection.Text = "Direction  ";
            // 
            // cbDirection
            // 
            this.cbDirection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbDirection.Items.AddRange(new object[] {
                                                             "LeftToRight",
                                                             "RightToLeft",
                                                             "TopToBottom",
                                                             "BottomToTop"});
            this.cbDirection.Location = new System.Drawing.Point(8, 16);
            this.cbDirection.Name = "cbDirection";
            this.cbDirection.Size = new System.Drawing.Size(198, 21);
            this.cbDirection.TabIndex = 0;
            this.cbDirection.SelectedIndexChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // gbAligment
            // 
            this.gbAligment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAligment.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.cbVerticalAligment,
                                                                                      this.cbHorizontalAligment,
                                                                                      this.lbVerticalAligment,
                                                                                      this.lbHorizontalAligment});
            this.gbAligment.Location = new System.Drawing.Point(8, 64);
            this.gbAligment.Name = "gbAligment";
            this.gbAligment.ResHeight = 0;
            this.gbAligment.Size = new System.Drawing.Size(214, 72);
            this.gbAligment.TabIndex = 1;
            this.gbAligment.TabStop = false;
            this.gbAligment.Text = "Aligment  ";
            // 
            // cbVerticalAligment
            // 
            this.cbVerticalAligment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbVerticalAligment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVerticalAligment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbVerticalAligment.Items.AddRange(new object[] {
                                                                    "TopOutside",
                                                                    "Top",
                                                                    "Center",
                                                                    "Bottom",
                                                                    "BottomOutside"});
            this.cbVerticalAligment.Location = new System.Drawing.Point(104, 40);
            this.cbVerticalAligment.Name = "cbVerticalAligment";
            this.cbVerticalAligment.Size = new System.Drawing.Size(102, 21);
            this.cbVerticalAligment.TabIndex = 1;
            this.cbVerticalAligment.SelectedIndexChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // cbHorizontalAligment
            // 
            this.cbHorizontalAligment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbHorizontalAligment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHorizontalAligment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.cbHorizontalAligment.Items.AddRange(new object[] {
                                                                      "LeftOutside",
                                                                      "Left",
                                                                      "Center",
                                                                      "Right",
                                                                      "RightOutside"});
            this.cbHorizontalAligment.Location = new System.Drawing.Point(104, 16);
            this.cbHorizontalAligment.Name = "cbHorizontalAligment";
            this.cbHorizontalAligment.Size = new System.Drawing.Size(102, 21);
            this.cbHorizontalAligment.TabIndex = 0;
            this.cbHorizontalAligment.SelectedIndexChanged += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // lbVerticalAligment
            // 
            this.lbVerticalAligment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbVerticalAligment.Location = new System.Drawing.Point(8, 40);
            this.lbVerticalAligment.Name = "lbVerticalAligment";
            this.lbVerticalAligment.Size = new System.Drawing.Size(96, 21);
            this.lbVerticalAligment.TabIndex = 2;
            this.lbVerticalAligment.Text = "Vertical:";
            this.lbVerticalAligment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbHorizontalAligment
            // 
            this.lbHorizontalAligment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.lbHorizontalAligment.Location = new System.Drawing.Point(8, 16);
            this.lbHorizontalAligment.Name = "lbHorizontalAligment";
            this.lbHorizontalAligment.Size = new System.Drawing.Size(96, 21);
            this.lbHorizontalAligment.TabIndex = 1;
            this.lbHorizontalAligment.Text = "Horizontal:";
            this.lbHorizontalAligment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbxLegendVisible
            // 
            this.cbxLegendVisible.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxLegendVisible.Location = new System.Drawing.Point(16, 344);
            this.cbxLegendVisible.Name = "cbxLegendVisible";
            this.cbxLegendVisible.Size = new System.Drawing.Size(198, 16);
            this.cbxLegendVisible.TabIndex = 5;
            this.cbxLegendVisible.Text = "Visible";
            this.cbxLegendVisible.Click += new System.EventHandler(this.cbxLegendVisible_Click);
            // 
            // dsPoints
            // 
            this.dsPoints.DataSetName = "NewDataSet";
            this.dsPoints.Locale = new System.Globalization.CultureInfo("ru-RU");
            this.dsPoints.Tables.AddRange(new System.Data.DataTable[] {
                                                                          this.dtPoints});
            // 
            // stiMenuProvider1
            // 
            this.stiMenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
            // 
            // StiChartEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 496);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.Wizard});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiChartEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select container for clone";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiChartEditorForm_KeyDown);
            this.Closed += new System.EventHandler(this.StiContainerSelectForm_Closed);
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
            this.gbLegends.ResumeLayout(false);
            this.groupBoxTitle.ResumeLayout(false);
            this.gbSpacing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udVerticalSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udHorizontalSpacing)).EndInit();
            this.gbMarker.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).EndInit();
            this.gbDirection.ResumeLayout(false);
            this.gbAligment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsPoints)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Closes the dialog. Nothing is copied to the chart on this path.
        /// </summary>
        private void tbCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();    
        }

        /// <summary>
        /// On close, loads the stored settings, records this form's settings into them, and saves
        /// them again.
        /// </summary>
        private void StiContainerSelectForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Save(this); 
            StiSettings.Save();
        }

        /// <summary>
        /// Loads all registered area services and sorts them by Position. It selects the first one
        /// both as chartTypeId and as the preview area, so at least one area must be registered or
        /// indexing element 0 fails.
        /// </summary>
        private StiService[] GetChartAreas()
        {
            StiServiceContainer cont = StiConfig.Services.GetServices(typeof(StiArea));
            StiService[] chartAreas = cont.ToArray();

            Array.Sort(chartAreas, new AreaComparer());
            this.chartTypeId = 0;
            this.tmpChartStyle.Area = chartAreas[this.chartTypeId].Clone() as StiArea;
            
            // The gallery has three cells per row, each row is 185 pixels, and the last row takes
            // 186. For example, 7 areas give (6 / 3) * 185 + 186 = 556.
            this.scChartType.ScrollHeight = ((chartAreas.Length - 1) / 3) * 185 + 186;
            return chartAreas;
        }

        /// <summary>
        /// Loads and sorts the style services and resets the chosen style to the first one. The
        /// gallery height uses the same three-per-row formula as the area gallery.
        /// </summary>
        private StiService[] GetChartStyles()
        {
            StiServiceContainer cont = StiConfig.Services.GetServices(typeof(StiChartStyle));
            StiService[] chartStyles = cont.ToArray();

            Array.Sort(chartStyles, new StylesComparer());
            this.chartStyleId = 0;
            this.scChartStyle.ScrollHeight = ((chartStyles.Length - 1) / 3) * 185 + 186;

            return chartStyles;
        }

        /// <summary>
        /// Returns the label services sorted by Position. The labels gallery height depends on
        /// which types the current area accepts, so it is computed in wpLabels_VisibleChanged
        /// instead.
        /// </summary>
        private StiService[] GetLabelTypes()
        {
            StiServiceContainer cont = StiConfig.Services.GetServices(typeof(StiSeriesLabels));
            StiService[] chartLabels = cont.ToArray();

            Array.Sort(chartLabels, new LabelsComparer());

            return chartLabels;
        }

        /// <summary>
        /// Replaces the chart's series with two new series of the area's default series type,
        /// giving gallery thumbnails data to draw. Only tmpChartStyle is passed in, so the result
        /// series are never touched.
        /// </summary>
        private void AddDefaultSeries(StiChart chart)
        {
            chart.Series.Clear();
            Type type = chart.Area.GetDefaultSeriesType();

            StiSeries series = StiActivator.CreateObject(type) as StiSeries;
            chart.Series.Add(series);

            series = StiActivator.CreateObject(type) as StiSeries;
            chart.Series.Add(series);
        }

        /// <summary>
        /// Paints a gallery cell's selection background, then a 2-pixel outline of the same size
        /// offset one pixel right and down.
        /// </summary>
        private void DrawSelectRect(Graphics g, int x, int y, int x_size, int y_size)
        {
            using (Pen pen = new Pen(StiColors.SelectedText, 2))
            {
                using (Brush brush = new SolidBrush(StiColors.Selected))
                {
                    g.FillRectangle(brush, x, y, x_size, y_size);
                    g.DrawRectangle(pen, x + 1, y + 1, x_size, y_size);
                }
            }
        }

        /// <summary>
        /// When the type page appears, the preview takes the currently chosen style and hides the
        /// legend and series labels, so the thumbnails show the area alone.
        /// </summary>
        private void wpChartType_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.wpChartType.Visible == true)
            {
                this.tmpChartStyle.Style = this.chartStyles[this.chartStyleId].Clone() as StiChartStyle;
                this.tmpChartStyle.Legend.Visible = false;
                this.tmpChartStyle.SeriesLabels.Visible = false;
            }
        }

        /// <summary>
        /// Draws each area type as a thumbnail cell in the scrolled gallery, three cells per row,
        /// stepping 190 pixels across and 185 down. The report zoom is forced to 1 while drawing so
        /// thumbnails keep their size, and it is restored at the end.
        /// </summary>
        private void scChartType_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect;
            int x = 5;
            int y = 0;
            int i = 0;
            double savedZoom = this.tmpChartStyle.Report.Info.Zoom;
            this.tmpChartStyle.Report.Info.Zoom = 1;
            foreach (StiService service in this.chartAreas)
            {
                StiArea area = (StiArea)service;
                // Each cell rebuilds tmpChartStyle's area and series, so the preview chart ends up
                // holding the last area. wpStyle_VisibleChanged puts the chosen one back.
                this.tmpChartStyle.Area = area.Clone() as StiArea;
                if (this.tmpChartStyle.Area is StiAxisArea) ((StiAxisArea)this.tmpChartStyle.Area).SwitchOff();
                
                this.tmpChartStyle.Area.ShowShadow = true;
                // Series are recreated for every cell because the default series type comes from
                // the area just assigned.
                this.AddDefaultSeries(this.tmpChartStyle);

                this.tmpChartStyle.ApplyStyle(this.tmpChartStyle.Style);

                if (i == this.chartTypeId)
                {
                    // The highlight covers the whole 170 by 180 cell, including the title strip
                    // drawn above the chart.
                    DrawSelectRect(g, x, y - this.scChartType.VScrollBar.Value, 170, 180);
                }

                // The chart sits 22 pixels below the cell top, shifted by the scroll position.
                // Cells entirely above or below the visible height are skipped. For example, a
                // second-row cell (y 185) with scroll value 200 gets top 7.
                rect = new Rectangle(x, y - this.scChartType.VScrollBar.Value + 22, 170, 160);
                if (rect.Top <= this.scChartType.Height && rect.Bottom >= 0)
                {
                    this.tmpChartStyle.DrawChart(g, rect);
                }

                // The title strip spans 4 to 28 pixels from the cell top, with text centered and
                // bottom-aligned so it sits just above the chart.
                rect = new Rectangle(x, y - this.scChartType.VScrollBar.Value + 4, 170, 24);
                if (rect.Top <= this.scChartType.Height && rect.Bottom >= 0)
                {
                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        using (Font font = new Font("Arial", 8))
                        {
                            using (StringFormat stringFormat = new StringFormat())
                            {
                                stringFormat.Alignment = StringAlignment.Center;
                                stringFormat.LineAlignment = StringAlignment.Far;
                                g.DrawString(area.ServiceName, font, brush, rect, stringFormat);
                            }
                        }
                    }
                }

                x += 190;

                // Moving from x 385 to 575 exceeds 385 and wraps, which yields columns at 5, 195
                // and 385.
                if (x > 385)
                {
                    y += 185;
                    x = 5;
                }

                i++;
            }
            this.tmpChartStyle.Report.Info.Zoom = savedZoom;
        }

        /// <summary>
        /// Turns a left click into chartTypeId by walking the same grid as scChartType_Paint.
        /// Clicks in the 20-pixel gaps between cells or below the last cell leave the choice
        /// unchanged. For example, a click at (200, 50) with no scroll falls in the cell from 195
        /// to 365 and selects index 1.
        /// </summary>
        private void scChartType_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            int x = 5;
            int y = 0;
            for (int index = 0; index < this.chartAreas.Length; index++)
            {
                Rectangle rect = new Rectangle(x, y - this.scChartType.VScrollBar.Value, 170, 180);
                if (rect.Contains(e.X, e.Y))
                {
                    this.chartTypeId = index;
                    this.scChartType.Invalidate();
                }

                x += 190;

                if (x > 385)
                {
                    y += 185;
                    x = 5;
                }
            }
        }

        /// <summary>
        /// When the style page appears, the preview area is reset to the chosen type, because the
        /// type gallery left it holding the last area. Legend and labels are turned on so each
        /// style thumbnail shows them.
        /// </summary>
        private void wpStyle_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.wpStyle.Visible == true)
            {
                this.tmpChartStyle.Area = this.chartAreas[this.chartTypeId].Clone() as StiArea;
                if (this.tmpChartStyle.Area is StiAxisArea) ((StiAxisArea)this.tmpChartStyle.Area).SwitchOff();

                this.tmpChartStyle.Area.ShowShadow = true;
                this.tmpChartStyle.Legend.Visible = true;
                this.tmpChartStyle.SeriesLabels.Visible = true;

                this.AddDefaultSeries(this.tmpChartStyle);
            }
        }

        /// <summary>
        /// Same grid and zoom handling as the type gallery, but the area stays fixed and each cell
        /// swaps in a different style clone.
        /// </summary>
        private void scChartStyle_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect;
            int x = 5;
            int y = 0;
            int i = 0;
            double savedZoom = this.tmpChartStyle.Report.Info.Zoom;
            this.tmpChartStyle.Report.Info.Zoom = 1;
            foreach (StiService service in this.chartStyles)
            {
                this.tmpChartStyle.Style = service.Clone() as StiChartStyle;
                this.tmpChartStyle.ApplyStyle(this.tmpChartStyle.Style);

                if (i == this.chartStyleId)
                {
                    this.DrawSelectRect(g, x, y - this.scChartStyle.VScrollBar.Value, 170, 180);
                }

                rect = new Rectangle(x, y - this.scChartStyle.VScrollBar.Value + 22, 170, 160);
                if (rect.Top <= this.scChartStyle.Height && rect.Bottom >= 0)
                {
                    this.tmpChartStyle.DrawChart(g, rect);
                }

                rect = new Rectangle(x, y - this.scChartStyle.VScrollBar.Value + 4, 170, 24);
                if (rect.Top <= this.scChartStyle.Height && rect.Bottom >= 0)
                {
                    using (Brush brush = new SolidBrush(Color.Black))
                    {
                        using (Font font = new Font("Arial", 8))
                        {
                            using (StringFormat stringFormat = new StringFormat())
                            {
                                stringFormat.Alignment = StringAlignment.Center;
                                stringFormat.LineAlignment = StringAlignment.Far;
                                g.DrawString(service.ServiceName, font, brush, rect, stringFormat);
                            }
                        }
                    }
                }

                x += 190;

                if (x > 385)
                {
                    y += 185;
                    x = 5;
                }

                i++;
            }
            this.tmpChartStyle.Report.Info.Zoom = savedZoom;
        }

        /// <summary>
        /// Hit-tests the style gallery with the same geometry as its Paint and stores the clicked
        /// index.
        /// </summary>
        private void scChartStyle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            int x = 5;
            int y = 0;
            for (int index = 0; index < this.chartStyles.Length; index++)
            {
                Rectangle rect = new Rectangle(x, y - this.scChartStyle.VScrollBar.Value, 170, 180);
                if (rect.Contains(e.X, e.Y))
                {
                    this.chartStyleId = index;
                    this.scChartStyle.Invalidate();
                }

                x += 190;

                if (x > 385)
                {
                    y += 185;
                    x = 5;
                }
            }
        }

        /// <summary>
        /// Gives tmpChartSettings a fresh clone of the chosen style, applies it to each working
        /// settings object that exists, and then applies it to the whole settings chart.
        /// </summary>
        private void ApplyStyles()
        {
            this.tmpChartSettings.Style = this.chartStyles[this.chartStyleId].Clone() as StiChartStyle;

            if (this.chartAxisLabelsSettings != null) this.chartAxisLabelsSettings.ApplyStyle(this.tmpChartSettings.Style);
            if (this.chartPieLabelsSettings != null) this.chartPieLabelsSettings.ApplyStyle(this.tmpChartSettings.Style);
            if (this.chartAxesSettings != null) this.chartAxesSettings.ApplyStyle(this.tmpChartSettings.Style);
            if (this.chartLegendSettings != null) this.chartLegendSettings.ApplyStyle(this.tmpChartSettings.Style);

            this.tmpChartSettings.ApplyStyle(this.tmpChartSettings.Style);
        }

        /// <summary>
        /// Rebuilds the working settings objects from the current choices each time a later page is
        /// shown, so earlier edits made directly to those objects are replaced. The order is fixed:
        /// clone the objects, style them in ApplyStyles, then let the four handlers copy the
        /// control values on top, so that control values win over style defaults.
        /// </summary>
        private void ApplySettings(object sender, System.EventArgs e)
        {
            // The shadow flag that the galleries switched on is cleared before the area is cloned
            // into chartAxesSettings, so the result area is cloned without it.
            this.tmpChartStyle.Area.ShowShadow = false;

            this.chartAxesSettings = this.tmpChartStyle.Area.Clone() as StiAxisArea;
            // The same labels service is cast two ways. Whichever class it is not leaves that
            // field null, and the label handlers skip it.
            this.chartAxisLabelsSettings = this.chartLabelsTypes[this.chartLabelTypeId].Clone() as StiAxisSeriesLabels;
            this.chartPieLabelsSettings = this.chartLabelsTypes[this.chartLabelTypeId].Clone() as StiCenterPieLabels;
            this.chartLegendSettings = this.tmpChartStyle.Legend.Clone() as StiLegend;

            this.tmpChartSettings.Area = this.chartAreas[this.chartTypeId].Clone() as StiArea;
            // A plain clone placed here until cbxLabelsVisible_Click replaces it with one of the
            // working labels objects.
            this.tmpChartSettings.SeriesLabels = this.chartLabelsTypes[this.chartLabelTypeId].Clone() as StiSeriesLabels;

            this.ApplyStyles();

            // The handlers are called directly, so the current control values reach the new
            // objects without waiting for user input.
            this.cbxLabelsVisible_Click(sender, e);
            this.cbxVisibleX_Click(sender, e);
            this.cbxVisibleY_Click(sender, e);
            this.cbxLegendVisible_Click(sender, e);
        }

        /// <summary>
        /// Walks a node path one level per string and returns the deepest node matched. It returns
        /// null when the first part is not found. For example, with parts Orders, Customer, Name
        /// where Name is missing, it returns the Customer node.
        /// </summary>
        private TreeNode SelectNode(TreeNodeCollection nodes, string[] strs, int index)
        {          
            TreeNode node = null;
            foreach (TreeNode n in nodes)
            {
                if (n.Text == strs[index])
                {
                    node = n;
                    break;
                }
            }

            if (node == null) return null;

            TreeNode subNode = null;
            // A failed lookup deeper down falls back to the node already matched.
            if (++index < strs.Length) subNode = this.SelectNode(node.Nodes, strs, index);
            return subNode != null ? subNode : node;
        }

        /// <summary>
        /// Fills either tree box's drop-down with a leading None node at index 0 and then the data
        /// dictionary of the settings report. It preselects the node whose path matches the box's
        /// current dot-separated text.
        /// </summary>
        private void twBoxArguments_TreeNodesFill(object sender, StiTreeNodesFillEventArgs e)
        {
            TreeNode nodeNone = new TreeNode(StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"));
			nodeNone.ImageIndex = 0;
			nodeNone.SelectedImageIndex = 0;
			e.Nodes.Add(nodeNone); 
            
            Report.Dictionary.StiDataBuilder dataBuilder = new Report.Dictionary.StiDataBuilder();
			dataBuilder.Build(e.Nodes, this.tmpChartSettings.Report.Dictionary, false, true);
            e.TreeView.ImageList = Report.Dictionary.StiDataBuilder.Images;

            String fullColumnName = (sender as StiTreeViewBox).Text;
            String[] parts = fullColumnName.Split('.');            
            
            e.TreeView.SelectedNode = this.SelectNode(e.Nodes, parts, 0);
        }

        /// <summary>
        /// Converts the picked node into the box text. The None node clears it, a data column node
        /// gives its column path, and any other node leaves e.Text unchanged.
        /// </summary>
        private void twBox_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            TreeNode node = e.TreeView.SelectedNode;
            if (node != null && node == e.TreeView.Nodes[0])
            {
                e.Text = String.Empty;
                return;
            }
            if (node != null && node.Tag is Report.Dictionary.StiDataColumn)
            {
                e.Text = Report.Dictionary.StiDataBuilder.GetColumnPathFromNode(node);
            }
        }

        /// <summary>
        /// Stores the new argument column on the selected series. It passes e.Text, which carries
        /// the value just chosen, together with the value box's current text.
        /// </summary>
        private void twBoxArguments_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            this.twBox_ValueChanged(sender, e);
            if (this.lbSeries.SelectedIndex >= 0)
            {
                this.SetSeriesData(this.tmpChartSettings.Series[this.lbSeries.SelectedIndex], 
                    e.Text, 
                    this.twBoxValues.Text);
            }
        }

        /// <summary>
        /// Mirror of the argument handler, pairing the new value column with the argument box's
        /// current text.
        /// </summary>
        private void twBoxValues_ValueChanged(object sender, StiValueChangedEventArgs e)
        {
            this.twBox_ValueChanged(sender, e);
            if (this.lbSeries.SelectedIndex >= 0)
            {
                this.SetSeriesData(this.tmpChartSettings.Series[this.lbSeries.SelectedIndex],
                    this.twBoxArguments.Text,
                    e.Text);
            }
        }    

        /// <summary>
        /// When the series data page appears, the settings objects are rebuilt. Move buttons are
        /// enabled only when series exist, and lbSeries_SelectedIndexChanged refines them per
        /// selection. The grid is emptied when no series exists.
        /// </summary>
        private void wpDataSeries_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.wpSeriesData.Visible == true)
            {
                if (this.lbSeries.Items.Count == 0) this.tbSeriesName.Text = "";
                this.ApplySettings(sender, e);

                this.tbMoveUp.Enabled = (this.lbSeries.Items.Count > 0);
                this.tbMoveDown.Enabled = (this.lbSeries.Items.Count > 0);
                if (this.lbSeries.Items.Count == 0) this.dtPoints.Rows.Clear();

                this.dgPoints.Enabled = this.lbSeries.Items.Count > 0;
                this.twBoxArguments.Enabled = this.lbSeries.Items.Count > 0;
                this.twBoxValues.Enabled = this.lbSeries.Items.Count > 0;
            }
        }

        /// <summary>
        /// Maps each menu item from the latest popup to the series instance it will add.
        /// </summary>
        private Hashtable menuItemsSeries;

        /// <summary>
        /// Rebuilds the add-series menu from the series types the settings area allows, creating
        /// one series instance per item ahead of the click. Because the map is rebuilt on every
        /// popup, each click adds a different instance.
        /// </summary>
        private void cmSeries_Popup(object sender, System.EventArgs e)
        {
            this.cmSeries.MenuItems.Clear();

            this.menuItemsSeries = new Hashtable();
            Type[] seriesTypes = this.tmpChartSettings.Area.GetSeriesTypes();
            foreach (Type type in seriesTypes)
            {
                StiSeries series = StiActivator.CreateObject(type) as StiSeries;
                if (series != null)
                {
                    MenuItem item = new MenuItem(series.ToString(), new EventHandler(this.OnSeriesAddClick));
                    this.cmSeries.MenuItems.Add(item);
                    this.menuItemsSeries[item] = series;
                }
            }

            StiMenuProvider.AddMenuProviderToMenu(this.cmSeries, this.stiMenuProvider1);
        }

        /// <summary>
        /// Seeds the new series with one sample point and adds it to both collections. Scatter
        /// types get the numeric argument 1 and other types the argument A. The value is the
        /// series' 1-based position, so with two series already present the value is 3.
        /// </summary>
        private void OnSeriesAddClick(object sender, System.EventArgs e)
        {
            StiSeries series = this.menuItemsSeries[sender] as StiSeries;
            if (series is StiScatterSeries || series is StiScatterLineSeries || series is StiScatterSplineSeries)
            {
                series.ListOfArguments.Value = "1";
            }
            else
            {
                series.ListOfArguments.Value = "A";
            }

            series.ListOfValues.Value = (this.tmpChartSettings.Series.Count + 1).ToString();
            this.tmpChartSettings.Series.Add(series);
            // Colors come from the original chart's style, as in the constructor, not from the
            // style chosen in the wizard.
            series.ApplyStyle(this.chart.Style, this.chart.Style.GetColorBySeries(series));

            StiSeriesTitle seriesTitle = new StiSeriesTitle(series);
            this.lbSeries.Items.Add(seriesTitle);
            // Selecting the new item saves the previous series' grid data and loads this one
            // through lbSeries_SelectedIndexChanged.
            this.lbSeries.SelectedIndex = this.lbSeries.Items.Count - 1;

            this.dgPoints.Enabled = this.lbSeries.Items.Count > 0;
            this.twBoxArguments.Enabled = this.lbSeries.Items.Count > 0;
            this.twBoxValues.Enabled = this.lbSeries.Items.Count > 0;
        }

        /// <summary>
        /// Removes the selected series from both collections and keeps the selection at the same
        /// position, moving back one only when the last item was removed. With three items,
        /// removing index 2 selects 1, and removing index 0 selects the former second item at 0.
        /// </summary>
        private void btRemove_Click(object sender, System.EventArgs e)
        {
            if (this.tmpChartSettings.Series.Count > 0)
            {
                // The series is removed before the list item, and lastSelectedSeries is cleared,
                // so the selection change that follows does not save grid data into a shifted
                // index.
                this.tmpChartSettings.Series.RemoveAt(this.lbSeries.SelectedIndex);
                int selectIndex = this.lbSeries.SelectedIndex;
                this.lastSelectedSeries = -1;
                // Compared against the count before removal, which is how the last position is
                // detected.
                if (selectIndex == this.lbSeries.Items.Count - 1)
                {
                    selectIndex--;
                }
                this.lbSeries.Items.RemoveAt(this.lbSeries.SelectedIndex);

                if (lbSeries.Items.Count > 0) this.lbSeries.SelectedIndex = selectIndex;

                this.dgPoints.Enabled = this.lbSeries.Items.Count > 0;
                this.twBoxArguments.Enabled = this.lbSeries.Items.Count > 0;
                this.twBoxValues.Enabled = this.lbSeries.Items.Count > 0;

                if (this.lbSeries.Items.Count == 0)
                {
                    this.tbSeriesName.Text = "";
                }
            }
        }

        /// <summary>
        /// Swaps the selected series with the one above it in both tmpChartSettings.Series and
        /// lbSeries, keeping them index-aligned, and then keeps the moved item selected.
        /// </summary>
        private void btMoveUp_Click(object sender, System.EventArgs e)
        {
            int index = this.lbSeries.SelectedIndex;
            if (index > 0)
            {
                StiSeries series = this.tmpChartSettings.Series[index];
                this.tmpChartSettings.Series.RemoveAt(index);
                this.tmpChartSettings.Series.Insert(index - 1, series);

                object item = this.lbSeries.Items[index];
                this.lastSelectedSeries = -1;
                this.lbSeries.Items.RemoveAt(index);
                this.lbSeries.Items.Insert(index - 1, item);
                this.lbSeries.SelectedIndex = index - 1;
                this.lbSeries.Invalidate();
            }
        }

        /// <summary>
        /// Same as the move-up handler, but swaps with the series below.
        /// </summary>
        private void btMoveDown_Click(object sender, System.EventArgs e)
        {
            int index = this.lbSeries.SelectedIndex;
            if (index < this.lbSeries.Items.Count - 1)
            {
                StiSeries series = this.tmpChartSettings.Series[index];
                this.tmpChartSettings.Series.RemoveAt(index);
                this.tmpChartSettings.Series.Insert(index + 1, series);

                object item = this.lbSeries.Items[index];
                this.lastSelectedSeries = -1;
                this.lbSeries.Items.RemoveAt(index);
                this.lbSeries.Items.Insert(index + 1, item);
                this.lbSeries.SelectedIndex = index + 1;
                this.lbSeries.Invalidate();
            }
        }

        /// <summary>
        /// Copies the typed name into the selected series' Title and repaints the list.
        /// </summary>
        private void tbSeriesName_TextChanged(object sender, System.EventArgs e)
        {
            if (this.lbSeries.SelectedIndex >= 0)
            {
                this.tmpChartSettings.Series[this.lbSeries.SelectedIndex].Title = this.tbSeriesName.Text;
                this.lbSeries.Invalidate();
            }
        }

        /// <summary>
        /// Saves the grid and tree boxes into the previously shown series, then loads the newly
        /// selected one and updates the move buttons. With no selection, the grid is cleared and
        /// nothing is loaded.
        /// </summary>
        private void lbSeries_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.lastSelectedSeries >= 0)
            {
                this.SetSeriesData(this.tmpChartSettings.Series[this.lastSelectedSeries]);
            }

            if (this.lbSeries.SelectedIndex >= 0)
            {
                this.tbMoveUp.Enabled = this.lbSeries.SelectedIndex > 0;
                this.tbMoveDown.Enabled = this.lbSeries.SelectedIndex + 1 < this.lbSeries.Items.Count;

                // Setting this text raises tbSeriesName_TextChanged, which writes the same title
                // back to the series.
                this.tbSeriesName.Text = this.tmpChartSettings.Series[this.lbSeries.SelectedIndex].Title;
                this.GetSeriesData(this.tmpChartSettings.Series[this.lbSeries.SelectedIndex]);
            }
            // Recorded so the next selection change knows which series to save into.
            this.lastSelectedSeries = this.lbSeries.SelectedIndex;
            if (this.lastSelectedSeries >= 0)
            {
                this.GetSeriesData(this.tmpChartSettings.Series[this.lastSelectedSeries]);
            }
            else
            {
                this.dtPoints.Clear();
            }
        }

        /// <summary>
        /// Saves the grid into the series using the tree boxes' current texts as the column
        /// bindings.
        /// </summary>
        private void SetSeriesData(StiSeries series)
        {
            this.SetSeriesData(series, this.twBoxArguments.Text, this.twBoxValues.Text);
        }

        /// <summary>
        /// Stores both column bindings on the series. When both are empty and the grid has rows,
        /// the rows are joined into semicolon lists; for example, rows (A, 1) and (B, 2) become A;B
        /// and 1;2. When either binding is set, the grid is emptied, because the columns supply the
        /// data.
        /// </summary>
        private void SetSeriesData(StiSeries series, String argumentDataColumn, String valueDataColumn)
        {
            series.ArgumentDataColumn = argumentDataColumn;
            series.ValueDataColumn = valueDataColumn;
            if (argumentDataColumn.Length == 0 && valueDataColumn.Length == 0)
            {
                if (this.dtPoints.Rows.Count > 0)
                {
                    System.Int32 index = 0;
                    System.Text.StringBuilder builder1 = new System.Text.StringBuilder();
                    System.Text.StringBuilder builder2 = new System.Text.StringBuilder();

                    // Lists are written only when the tree boxes are also empty. This matters when
                    // a caller passes e.Text that differs from a box's current text.
                    if (this.twBoxArguments.Text.Length == 0 && this.twBoxValues.Text.Length == 0)
                    {
                        foreach (System.Data.DataRow dataRow in this.dtPoints.Rows)
                        {
                            // The casts rely on the table layout: Argument holds text and Value is
                            // a double column.
                            builder1.Append((string)dataRow.ItemArray.GetValue(0));
                            builder2.Append((double)dataRow.ItemArray.GetValue(1));
                            if (index + 1 < this.dtPoints.Rows.Count)
                            {
                                builder1.Append(";");
                                builder2.Append(";");
                            }
                            index++;
                        }

                        series.ListOfArguments.Value = builder1.ToString();
                        series.ListOfValues.Value = builder2.ToString();
                    }
                }
            }
            else
            {
                this.dtPoints.Rows.Clear();
            }
        }

        /// <summary>
        /// Loads a series into the tree boxes, and into the grid when it has no column bindings.
        /// Each value gets the matching argument, or its own text when arguments run out. For
        /// example, values 5 and 7 with the single argument X give rows (X, 5) and (7, 7).
        /// </summary>
        private void GetSeriesData(StiSeries series)
        {
            this.twBoxArguments.Text = series.ArgumentDataColumn;
            this.twBoxValues.Text = series.ValueDataColumn;

            int i = 0;
            this.dtPoints.Rows.Clear();
            if (this.twBoxArguments.Text.Length == 0 && this.twBoxValues.Text.Length == 0)
            {
                foreach (double value in series.Values)
                {
                    double val = (double)value;
                    DataRow dataRow = this.dtPoints.NewRow();
                    if (series.Arguments.Length > i)
                    {
                        dataRow["Argument"] = series.Arguments[i];
                    }
                    else
                    {
                        dataRow["Argument"] = val.ToString();
                    }
                    dataRow["Value"] = val;
                    this.dtPoints.Rows.Add(dataRow);

                    i++;
                }
            }
        }

        /// <summary>
        /// Runs on row deletion. AcceptChanges removes rows marked deleted from the table, since
        /// reading ItemArray of a deleted row, as SetSeriesData does, throws in ADO.NET.
        /// </summary>
        private void dtPoints_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            this.dtPoints.AcceptChanges();
        }

        /// <summary>
        /// When the labels page appears, pending grid edits are committed and saved into the
        /// current series. tmpChartLabels is cloned before ApplySettings runs below. Then the
        /// gallery is sized for the labels types the area accepts, an unsupported labels choice
        /// falls back to index 0, and the settings are rebuilt.
        /// </summary>
        private void wpLabels_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.wpLabels.Visible == true)
            {
                if (this.lastSelectedSeries >= 0)
                {
                    this.dtPoints.AcceptChanges();
                    this.SetSeriesData(this.tmpChartSettings.Series[this.lastSelectedSeries]);
                }
                this.tmpChartLabels = this.tmpChartSettings.Clone() as StiChart;
                if (this.tmpChartStyle.Area is StiAxisArea) ((StiAxisArea)this.tmpChartLabels.Area).SwitchOff();
                
                this.tmpChartLabels.Area.ShowShadow = true;
                this.tmpChartLabels.Legend.Visible = false;

                // Only supported types get cells. The gallery has two per row, so 5 supported
                // types give (4 / 2) * 185 + 186 = 556 pixels.
                int count = 0;
                foreach (StiService service in this.chartLabelsTypes)
                {
                    if (this.tmpChartLabels.Area.CheckInLabelsTypes(service.GetType())) count++;
                }

                if (!this.tmpChartLabels.Area.CheckInLabelsTypes(this.chartLabelsTypes[this.chartLabelTypeId].GetType()))
                {
                    this.chartLabelTypeId = 0;
                }

                this.scrollableLabels.VScrollBar.Value = 0;
                this.scrollableLabels.ScrollHeight = ((count - 1) / 2) * 185 + 186;

                if (this.lbSeries.SelectedIndex >= 0)
                {
                    this.SetSeriesData(this.tmpChartSettings.Series[this.lbSeries.SelectedIndex]);
                }
                this.ApplySettings(sender, e);

                // Hidden after ApplySettings, because its legend handler replaces
                // tmpChartSettings.Legend.
                this.tmpChartSettings.Legend.Visible = false;
                // Auto-rotation only applies to StiCenterPieLabels.
                this.cbxAutoRotation.Enabled = this.chartPieLabelsSettings != null;
            }
        }

        /// <summary>
        /// Shared handler for every labels control. It maps the value-type combo text back to
        /// StiSeriesLabelsValueType and copies text before, text after and angle (0 to 360) into
        /// whichever working labels object exists. The object itself, not a copy, becomes
        /// tmpChartSettings.SeriesLabels, so later edits reach the settings directly. If both
        /// objects existed, the pie one would be assigned last.
        /// </summary>
        private void cbxLabelsVisible_Click(object sender, System.EventArgs e)
        {
            if (this.chartAxisLabelsSettings != null)
            {
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValue"))
                {
                    this.chartAxisLabelsSettings.ValueType = StiSeriesLabelsValueType.Value;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitle"))
                {
                    this.chartAxisLabelsSettings.ValueType = StiSeriesLabelsValueType.SeriesTitle;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgument"))
                {
                    this.chartAxisLabelsSettings.ValueType = StiSeriesLabelsValueType.Argument;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValueArgument"))
                {
                    this.chartAxisLabelsSettings.ValueType = StiSeriesLabelsValueType.ValueArgument;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgumentValue"))
                {
                    this.chartAxisLabelsSettings.ValueType = StiSeriesLabelsValueType.ArgumentValue;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleValue"))
                {
                    this.chartAxisLabelsSettings.ValueType = StiSeriesLabelsValueType.SeriesTitleValue;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleArgument"))
                {
                    this.chartAxisLabelsSettings.ValueType = StiSeriesLabelsValueType.SeriesTitleArgument;
                }

                this.chartAxisLabelsSettings.TextBefore = this.tbTextBefore.Text;
                this.chartAxisLabelsSettings.TextAfter = this.tbTextAfter.Text;
                this.chartAxisLabelsSettings.Angle = (System.Single)this.udLabelsAngle.Value;

                this.tmpChartSettings.SeriesLabels = this.chartAxisLabelsSettings;

                this.scrollableLabels.Invalidate();
            }
            if (this.chartPieLabelsSettings != null)
            {
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValue"))
                {
                    this.chartPieLabelsSettings.ValueType = StiSeriesLabelsValueType.Value;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitle"))
                {
                    this.chartPieLabelsSettings.ValueType = StiSeriesLabelsValueType.SeriesTitle;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgument"))
                {
                    this.chartPieLabelsSettings.ValueType = StiSeriesLabelsValueType.Argument;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValueArgument"))
                {
                    this.chartPieLabelsSettings.ValueType = StiSeriesLabelsValueType.ValueArgument;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgumentValue"))
                {
                    this.chartPieLabelsSettings.ValueType = StiSeriesLabelsValueType.ArgumentValue;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleValue"))
                {
                    this.chartPieLabelsSettings.ValueType = StiSeriesLabelsValueType.SeriesTitleValue;
                }
                if (this.cbValueType.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleArgument"))
                {
                    this.chartPieLabelsSettings.ValueType = StiSeriesLabelsValueType.SeriesTitleArgument;
                }

                this.chartPieLabelsSettings.TextBefore = this.tbTextBefore.Text;
                this.chartPieLabelsSettings.TextAfter = this.tbTextAfter.Text;
                this.chartPieLabelsSettings.Angle = (System.Single)this.udLabelsAngle.Value;
                // Only the pie labels object receives the auto-rotation box value.
                this.chartPieLabelsSettings.AutoRotate = this.cbxAutoRotation.Checked;

                this.tmpChartSettings.SeriesLabels = this.chartPieLabelsSettings;
                this.scrollableLabels.Invalidate();
            }
        }

        /// <summary>
        /// Draws one cell per labels type the preview area accepts, in two columns stepping 164
        /// pixels across and 185 down. i counts every type, supported or not, so it matches
        /// chartLabelTypeId's indexing of chartLabelsTypes. The title strip is filled with a
        /// translucent color (alpha 200), using the selection color when the cell is chosen.
        /// </summary>
        private void scrollableLabels_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect;
            int x = 3;
            int y = 0;
            int i = -1;
            Color color;
            double savedZoom = this.tmpChartLabels.Report.Info.Zoom;
            this.tmpChartLabels.Report.Info.Zoom = 1;
            foreach (StiService service in this.chartLabelsTypes)
            {
                i++;
                if (this.tmpChartLabels.Area.CheckInLabelsTypes(service.GetType()))
                {
                    // Each cell swaps a styled clone of the labels type into tmpChartLabels before
                    // drawing.
                    this.tmpChartLabels.SeriesLabels = service.Clone() as StiSeriesLabels;
                    this.tmpChartLabels.SeriesLabels.ApplyStyle(this.tmpChartLabels.Style);
                    this.tmpChartLabels.ApplyStyle(this.tmpChartLabels.Style);

                    if (i == this.chartLabelTypeId)
                    {
                        DrawSelectRect(g, x, y - this.scrollableLabels.VScrollBar.Value, 160, 170);
                        color = Color.FromArgb(200, StiColors.Selected);
                    }
                    else
                    {
                        color = Color.FromArgb(200, Color.White);
                    }

                    rect = new Rectangle(x, y - this.scrollableLabels.VScrollBar.Value + 22, 160, 150);
                    if (rect.Top <= this.scrollableLabels.Height && rect.Bottom >= 0)
                    {
                        this.tmpChartLabels.DrawChart(g, rect);
                    }

                    rect = new Rectangle(x + 10, y - this.scrollableLabels.VScrollBar.Value + 6, 140, 21);
                    if (rect.Top <= this.scrollableLabels.Height && rect.Bottom >= 0)
                    {
                        using (Brush brush = new SolidBrush(color))
                        {
                            g.FillRectangle(brush, rect);
                        }

                        using (Brush brush = new SolidBrush(Color.Black))
                        {
                            using (Font font = new Font("Arial", 8))
                            {
                                using (StringFormat stringFormat = new StringFormat())
                                {
                                    stringFormat.Alignment = StringAlignment.Center;
                                    stringFormat.LineAlignment = StringAlignment.Far;
                                    g.DrawString(service.ServiceName, font, brush, rect, stringFormat);
                                }
                            }
                        }
                    }

                    x += 164;

                    // After the first cell, x reaches 167, which does not exceed 167; after the
                    // second it reaches 331 and wraps, giving exactly two columns at 3 and 167.
                    if (x > 167)
                    {
                        x = 3;
                        y += 185;
                    }
                }
            }
            this.tmpChartLabels.Report.Info.Zoom = savedZoom;
        }

        /// <summary>
        /// Hit-tests the labels gallery with the same filter and geometry as its Paint. On a hit,
        /// it rebuilds the working labels objects and the settings' SeriesLabels from fresh styled
        /// clones. Control values reach these new objects only at the next labels edit or the next
        /// ApplySettings.
        /// </summary>
        private void scrollableLabels_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            int x = 3;
            int y = 0;
            int i = -1;
            foreach (StiService service in this.chartLabelsTypes)
            {
                i++;
                if (this.tmpChartLabels.Area.CheckInLabelsTypes(service.GetType()))
                {
                    Rectangle rect = new Rectangle(x, y - this.scrollableLabels.VScrollBar.Value, 160, 170);
                    if (rect.Contains(e.X, e.Y))
                    {
                        this.chartLabelTypeId = i;
                        this.chartAxisLabelsSettings = service.Clone() as StiAxisSeriesLabels;
                        this.chartPieLabelsSettings = service.Clone() as StiCenterPieLabels;

                        if (this.chartAxisLabelsSettings != null) this.chartAxisLabelsSettings.ApplyStyle(this.tmpChartSettings.Style);
                        if (this.chartPieLabelsSettings != null) this.chartPieLabelsSettings.ApplyStyle(this.tmpChartSettings.Style);

                        this.tmpChartSettings.SeriesLabels = service.Clone() as StiSeriesLabels;
                        this.tmpChartSettings.SeriesLabels.ApplyStyle(this.tmpChartSettings.Style);
                        this.scrollableLabels.Invalidate();

                        this.cbxAutoRotation.Enabled = this.chartPieLabelsSettings != null;
                    }

                    x += 164;

                    if (x > 167)
                    {
                        x = 3;
                        y += 185;
                    }
                }
            }
        }

        /// <summary>
        /// When the axes page appears, the settings are rebuilt, the legend is hidden from the
        /// preview, and the axis tabs and groups are turned off when the chosen area has no axes.
        /// </summary>
        private void wpAxes_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.wpAxes.Visible == true)
            {
                this.ApplySettings(sender, e);
                this.tmpChartSettings.Legend.Visible = false;

                this.tpAxisX.Enabled = this.chartAxesSettings != null;
                this.gbTitleX.Visible = this.chartAxesSettings != null;
                this.gbTicksX.Visible = this.chartAxesSettings != null;
                this.gbGridLinesX.Visible = this.chartAxesSettings != null; 
                this.gbLabelsX.Visible = this.chartAxesSettings != null;

                this.tpAxisY.Enabled = this.chartAxesSettings != null;
                this.gbTitleY.Visible = this.chartAxesSettings != null;
                this.gbTicksY.Visible = this.chartAxesSettings != null;
                this.gbGridLinesY.Visible = this.chartAxesSettings != null;
                this.gbLabelsY.Visible = this.chartAxesSettings != null;
            }                      
        }

        /// <summary>
        /// Draws the settings chart into the whole preview at zoom 1, then restores the report
        /// zoom.
        /// </summary>
        private void scAxes_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            double savedZoom = this.tmpChartSettings.Report.Info.Zoom;
            this.tmpChartSettings.Report.Info.Zoom = 1;
            this.tmpChartSettings.DrawChart(g, this.scAxes.ClientRectangle);
            this.tmpChartSettings.Report.Info.Zoom = savedZoom;
        }

        /// <summary>
        /// Copies the X-axis tab into the working axis area. The ticks choice maps None to no
        /// ticks, Major to major only and All to major plus minor. The grid lines choice works the
        /// same way for GridLinesHor. The working object itself becomes the settings area, so later
        /// edits apply directly.
        /// </summary>
        private void cbxVisibleX_Click(object sender, System.EventArgs e)
        {
            if (this.chartAxesSettings != null)
            {
                this.chartAxesSettings.XAxis.Visible = this.cbxVisibleX.Checked;
                this.chartAxesSettings.ReverseHor = this.cbxReverseX.Checked;
                this.chartAxesSettings.XAxis.Title.Text = this.tbTitleX.Text;
                if (this.cbAligmentX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StringAlignmentNear"))
                {
                    this.chartAxesSettings.XAxis.Title.Alignment = StringAlignment.Near;
                }
                if (this.cbAligmentX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StringAlignmentCenter"))
                {
                    this.chartAxesSettings.XAxis.Title.Alignment = StringAlignment.Center;
                }
                if (this.cbAligmentX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StringAlignmentFar"))
                {
                    this.chartAxesSettings.XAxis.Title.Alignment = StringAlignment.Far;
                }

                this.chartAxesSettings.XAxis.Ticks.Visible = 
                    this.cbTicksX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartAxesTicksMajor") ||
                    this.cbTicksX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartAxesTicksAll");
                this.chartAxesSettings.XAxis.Ticks.MinorVisible = this.cbTicksX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartAxesTicksAll");
                this.chartAxesSettings.XAxis.Ticks.MinorCount = (int)this.udMinorCountX.Value;
                this.chartAxesSettings.GridLinesHor.Visible =
                    this.cbGridLinesX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartGridLinesMajor") ||
                    this.cbGridLinesX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartGridLinesAll"); 
                this.chartAxesSettings.GridLinesHor.MinorVisible = this.cbGridLinesX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartGridLinesAll");
                this.chartAxesSettings.InterlacingHor.Visible = this.cbxInterlacedX.Checked;
                if (this.cbLabelsX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLabelsPlacementNone"))
                {
                    this.chartAxesSettings.XAxis.Labels.Placement = StiLabelsPlacement.None;
                }
                if (this.cbLabelsX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLabelsPlacementOneLine"))
                {
                    this.chartAxesSettings.XAxis.Labels.Placement = StiLabelsPlacement.OneLine;
                }
                if (this.cbLabelsX.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLabelsPlacementTwoLines"))
                {
                    this.chartAxesSettings.XAxis.Labels.Placement = StiLabelsPlacement.TwoLines;
                }
                this.chartAxesSettings.XAxis.Labels.Angle = (System.Single)this.udAngleX.Value;

                this.tmpChartSettings.Area = this.chartAxesSettings;

                this.scAxes.Invalidate();
            }
        }

        /// <summary>
        /// Mirror of the X-axis handler for the Y axis, driving YAxis, ReverseVert, GridLinesVert
        /// and InterlacingVert.
        /// </summary>
        private void cbxVisibleY_Click(object sender, System.EventArgs e)
        {
            if (this.chartAxesSettings != null)
            {
                this.chartAxesSettings.YAxis.Visible = this.cbxVisibleY.Checked;
                this.chartAxesSettings.ReverseVert = this.cbxReverseY.Checked;
                this.chartAxesSettings.YAxis.Title.Text = this.tbTitleY.Text;
                if (this.cbAligmentY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StringAlignmentNear"))
                {
                    this.chartAxesSettings.YAxis.Title.Alignment = StringAlignment.Near;
                }
                if (this.cbAligmentY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StringAlignmentCenter"))
                {
                    this.chartAxesSettings.YAxis.Title.Alignment = StringAlignment.Center;
                }
                if (this.cbAligmentY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StringAlignmentFar"))
                {
                    this.chartAxesSettings.YAxis.Title.Alignment = StringAlignment.Far;
                }

                this.chartAxesSettings.YAxis.Ticks.Visible = 
                    this.cbTicksY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartAxesTicksMajor") ||
                    this.cbTicksY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartAxesTicksAll");
                this.chartAxesSettings.YAxis.Ticks.MinorVisible = this.cbTicksY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartAxesTicksAll");
                this.chartAxesSettings.YAxis.Ticks.MinorCount = (int)this.udMinorCountY.Value;
                this.chartAxesSettings.GridLinesVert.Visible =
                    this.cbGridLinesY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartGridLinesMajor") ||
                    this.cbGridLinesY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartGridLinesAll"); 
                this.chartAxesSettings.GridLinesVert.MinorVisible = this.cbGridLinesY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "ChartGridLinesAll");
                this.chartAxesSettings.InterlacingVert.Visible = this.cbxInterlacedY.Checked;
                if (this.cbLabelsY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLabelsPlacementNone"))
                {
                    this.chartAxesSettings.YAxis.Labels.Placement = StiLabelsPlacement.None;
                }
                if (this.cbLabelsY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLabelsPlacementOneLine"))
                {
                    this.chartAxesSettings.YAxis.Labels.Placement = StiLabelsPlacement.OneLine;
                }
                if (this.cbLabelsY.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLabelsPlacementTwoLines"))
                {
                    this.chartAxesSettings.YAxis.Labels.Placement = StiLabelsPlacement.TwoLines;
                }
                this.chartAxesSettings.YAxis.Labels.Angle = (System.Single)this.udAngleY.Value;

                this.tmpChartSettings.Area = this.chartAxesSettings;

                this.scAxes.Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds the settings and forces the preview legend visible after ApplySettings,
        /// whatever the Visible box says, until the next legend edit.
        /// </summary>
        private void wpLegend_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.wpLegend.Visible == true)
            {
                this.ApplySettings(sender, e);
                this.tmpChartSettings.Legend.Visible = true;
            }
        }

        /// <summary>
        /// Draws the settings chart, legend included, at zoom 1 into the legend preview.
        /// </summary>
        private void scLegend_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            double savedZoom = this.tmpChartSettings.Report.Info.Zoom;
            this.tmpChartSettings.Report.Info.Zoom = 1;
            this.tmpChartSettings.DrawChart(g, this.scLegends.ClientRectangle);
            this.tmpChartSettings.Report.Info.Zoom = savedZoom;
        }

        /// <summary>
        /// Shared handler for every legend control. It copies visibility, title, alignments,
        /// direction, marker and spacing into chartLegendSettings by mapping combo text back to
        /// enum values. Unlike the labels and axes handlers, it hands tmpChartSettings a clone, so
        /// every change must pass through here again to reach the settings.
        /// </summary>
        private void cbxLegendVisible_Click(object sender, System.EventArgs e)
        {
            if (this.chartLegendSettings != null)
            {
                this.chartLegendSettings.Visible = this.cbxLegendVisible.Checked;
                this.chartLegendSettings.Title = this.tbLegendTitle.Text;
                if (this.cbHorizontalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentLeftOutside"))
                {
                    this.chartLegendSettings.HorAlignment = StiLegendHorAlignment.LeftOutside;
                }
                if (this.cbHorizontalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentLeft"))
                {
                    this.chartLegendSettings.HorAlignment = StiLegendHorAlignment.Left;
                }
                if (this.cbHorizontalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentCenter"))
                {
                    this.chartLegendSettings.HorAlignment = StiLegendHorAlignment.Center;
                }
                if (this.cbHorizontalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentRight"))
                {
                    this.chartLegendSettings.HorAlignment = StiLegendHorAlignment.Right;
                }
                if (this.cbHorizontalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendHorAlignmentRightOutside"))
                {
                    this.chartLegendSettings.HorAlignment = StiLegendHorAlignment.RightOutside;
                }
                if (this.cbVerticalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentTopOutside"))
                {
                    this.chartLegendSettings.VertAlignment = StiLegendVertAlignment.TopOutside;
                }
                if (this.cbVerticalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentTop"))
                {
                    this.chartLegendSettings.VertAlignment = StiLegendVertAlignment.Top;
                }
                if (this.cbVerticalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentCenter"))
                {
                    this.chartLegendSettings.VertAlignment = StiLegendVertAlignment.Center;
                }
                if (this.cbVerticalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentBottom"))
                {
                    this.chartLegendSettings.VertAlignment = StiLegendVertAlignment.Bottom;
                }
                if (this.cbVerticalAligment.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendVertAlignmentBottomOutside"))
                {
                    this.chartLegendSettings.VertAlignment = StiLegendVertAlignment.BottomOutside;
                }
                if (this.cbDirection.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendDirectionLeftToRight"))
                {
                    this.chartLegendSettings.Direction = StiLegendDirection.LeftToRight;
                }
                if (this.cbDirection.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendDirectionRightToLeft"))
                {
                    this.chartLegendSettings.Direction = StiLegendDirection.RightToLeft;
                }
                if (this.cbDirection.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendDirectionTopToBottom"))
                {
                    this.chartLegendSettings.Direction = StiLegendDirection.TopToBottom;
                }
                if (this.cbDirection.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiLegendDirectionBottomToTop"))
                {
                    this.chartLegendSettings.Direction = StiLegendDirection.BottomToTop;
                }
                this.chartLegendSettings.MarkerVisible = this.cbxMarkerVisible.Checked;
                // Marker width and height come from two separate spinners, defaulting to 10 by 10.
                this.chartLegendSettings.MarkerSize = new Size((int)this.udWidth.Value, (int)this.udHeight.Value);
                this.chartLegendSettings.HorSpacing = (int)this.udHorizontalSpacing.Value;
                this.chartLegendSettings.VertSpacing = (int)this.udVerticalSpacing.Value;

                this.tmpChartSettings.Legend = this.chartLegendSettings.Clone() as StiLegend;
                this.scLegends.Invalidate();
            }
        }

        /// <summary>
        /// Copies the collected area, style, series, labels and legend objects onto the edited
        /// chart by reference.
        /// </summary>
        private void Wizard_FinishClick(object sender, System.EventArgs e)
        {
            this.chart.Area = this.tmpChartSettings.Area;
            this.chart.Style = this.tmpChartSettings.Style;
            // The constructor added copies of the chart's series to tmpChartSettings, so this
            // collection replaces the objects the chart held before.
            this.chart.Series = this.tmpChartSettings.Series;
            this.chart.SeriesLabels = this.tmpChartSettings.SeriesLabels;
            this.chart.Legend = this.tmpChartSettings.Legend;
            for (int index = 0; index < this.chart.Series.Count; index++)
            {
                // Each series gets the edited chart as its owner.
                this.chart.Series[index].Chart = this.chart;
                // Series bound to data columns lose their typed lists, so only the bound columns
                // supply their data.
                if (this.chart.Series[index].ArgumentDataColumn.Length > 0 ||
                    this.chart.Series[index].ValueDataColumn.Length > 0)
                {
                    this.chart.Series[index].ListOfArguments.Value = "";
                    this.chart.Series[index].ListOfValues.Value = "";
                }
            }
        }

        /// <summary>
        /// KeyPreview is on, so Escape reaches this handler even when a child control has focus. It
        /// closes without applying anything.
        /// </summary>
        private void StiChartEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
        #endregion

        #region AreaComparer
        /// <summary>
        /// Orders area services by their Position value.
        /// </summary>
        private class AreaComparer : IComparer
        {
            public int Compare(object x,object y)
            {
                StiArea first = x as StiArea;
                StiArea second = y as StiArea;

                return first.Position.CompareTo(second.Position);
            }
        }
        #endregion

        #region StylesComparer
        /// <summary>
        /// Orders styles by their ToString text, using String.CompareTo, which compares with the
        /// current culture.
        /// </summary>
        private class StylesComparer : IComparer
        {
            public int Compare(object x,object y)
            {
                StiChartStyle first = x as StiChartStyle;
                StiChartStyle second = y as StiChartStyle;

                return first.ToString().CompareTo(second.ToString());
            }
        }
        #endregion

        #region LabelsComparer
        /// <summary>
        /// Orders labels services by Position, which also sets the order of the labels gallery
        /// cells.
        /// </summary>
        private class LabelsComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                StiSeriesLabels first = x as StiSeriesLabels;
                StiSeriesLabels second = y as StiSeriesLabels;

                return first.Position.CompareTo(second.Position);
            }
        }
        #endregion

        #region class StiMouseScrollableControl
        /// <summary>
        /// Scroll control whose wheel handling moves one scroll step per wheel event. A positive
        /// delta scrolls up, and zero or negative scrolls down, regardless of how large the delta
        /// is.
        /// </summary>
        private class StiMouseScrollableControl : StiScrollableControl
        {
            protected override void OnMouseWheel(MouseEventArgs e)
            {
                if (e.Delta > 0)
                {
                    this.VScrollBar.DoUp();
                }
                else
                {
                    this.VScrollBar.DoDown();
                }
            }
        }
        #endregion
    }
}
