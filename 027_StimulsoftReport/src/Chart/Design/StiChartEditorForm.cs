using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Data;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Chart.Design
{
    public partial class StiChartEditorForm : StiForm
    {
        #region Variables
        private Hashtable menuItemsSeries;
        private StiChart chart;
        private StiChart tmpChartStyle;
        private StiChart tmpChartSettings;
        private StiChart tmpChartLabels;
        private StiService[] chartAreas;
        private List<StiChartStyle> chartStyles;
        private StiService[] chartLabelsTypes;
        private StiAxisSeriesLabels chartAxisLabelsSettings;
        private StiCenterPieLabels chartPieLabelsSettings;
        private StiAxisArea chartAxesSettings;
        private StiLegend chartLegendSettings;
        private int chartTypeId = 0;
        private StiChartStyleId chartStyleId;
        private int chartLabelTypeId = 0;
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
        DataColumn dcArgument;
        DataColumn dcValue;
        DataColumn dcEndValue;
        DataColumn dcOpenValue;
        DataColumn dcCloseValue;
        DataColumn dcHighValue;
        DataColumn dcLowValue;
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
        /// Builds the chart wizard state from the given chart. The parameterless overload passes
        /// null, which fails when chart.Area is read below, so it is only usable by the designer,
        /// which returns at the DesignMode check before that point.
        /// </summary>
        public StiChartEditorForm(StiChart chart)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            InitializeComponent();
            // In design mode the form stops here, before any access to the chart, so the designer
            // can open the form without a chart.
            if (this.DesignMode) return;

            ShowIcon = false;
            if (StiOptions.Appearance.ShowFormsHelp)
                base.HelpButton = true;

            #region Init chart
            this.chart = chart;
            // Keeps the area the chart had on entry; the wizard works on clones and this reference
            // stays on the original chart.
            this.copyArea = chart.Area;
            // Separate clone used only for style previews, so trying styles never touches the
            // edited chart.
            this.tmpChartStyle = chart.Clone() as StiChart;
            // Clone that collects the edited settings. Its series are cleared and refilled below
            // with the original series objects, not copies.
            this.tmpChartSettings = chart.Clone() as StiChart;
            this.tmpChartSettings.Series.Clear();
            #endregion

            this.chartAreas = this.GetChartAreas();
            this.chartStyles = this.GetChartStyles();

            this.chartLabelsTypes = this.GetLabelTypes();

            Localize();

            // The default values that follow are set in code, not in the designer file, so every
            // opening of the wizard starts from the same state whatever the chart holds. Combo
            // indexes refer to the item order filled by the form's localization, so they must
            // follow Localize().
            cbValueType.SelectedIndex = 0;

            tbTextBefore.Text = "";
            tbTextAfter.Text = "";
            udLabelsAngle.Value = 0;
            cbxAutoRotation.Checked = false;

            cbxVisibleX.Checked = true;
            cbxReverseX.Checked = false;
            tbTitleX.Text = "";
            cbAligmentX.SelectedIndex = 1;
            cbTicksX.SelectedIndex = 1;
            udMinorCountX.Value = 4;
            cbGridLinesX.SelectedIndex = 1;
            cbxInterlacedX.Checked = true;
            cbLabelsX.SelectedIndex = 1;
            udAngleX.Value = 0;

            cbxVisibleY.Checked = true;
            cbxReverseY.Checked = false;
            tbTitleY.Text = "";
            cbAligmentY.SelectedIndex = 1;
            cbTicksY.SelectedIndex = 1;
            udMinorCountY.Value = 4;
            cbGridLinesY.SelectedIndex = 1;
            cbxInterlacedY.Checked = true;
            cbLabelsY.SelectedIndex = 1;
            udAngleY.Value = 0;

            cbxLegendVisible.Checked = true;
            tbLegendTitle.Text = "";
            cbHorizontalAligment.SelectedIndex = 1;
            cbVerticalAligment.SelectedIndex = 1;
            // Index 2 chooses the third direction entry; the other combos default to their second
            // entry.
            cbDirection.SelectedIndex = 2;
            cbxMarkerVisible.Checked = true;
            udWidth.Value = 10;
            udHeight.Value = 10;
            udHorizontalSpacing.Value = 4;
            udVerticalSpacing.Value = 2;

            twBoxArguments.Text = "";
            twBoxValues.Text = "";
            twBoxEndValues.Text = "";
            twBoxOpenValues.Text = "";
            twBoxCloseValues.Text = "";
            twBoxHighValues.Text = "";
            twBoxLowValues.Text = "";

            // The point table is built from the settings clone's area before any series is added
            // to the list.
            FillDateTablePoints(tmpChartSettings.Area);
            foreach (StiSeries serie in chart.Series)
            {
                // The same series instance is shared by the original chart and the settings clone,
                // so the ApplyStyle call below changes the original chart's series as well.
                tmpChartSettings.Series.Add(serie);
                // Series without a core pass null colors to GetColorBySeries because of the
                // null-conditional; ApplyStyle itself still uses Core unguarded.
                serie.Core.ApplyStyle(chart.Style, chart.Style.Core.GetColorBySeries(serie, serie.Core?.SeriesColors));

                var seriesTitle = new StiSeriesTitle(serie);
                lbSeries.Items.Add(seriesTitle);
                // Selecting each added item leaves the last series selected once the loop ends;
                // with no series the selection stays unset.
                lbSeries.SelectedIndex = lbSeries.Items.Count - 1;
            }

            // Point entry and the argument and value bindings stay disabled until at least one
            // series exists. The other value boxes are not switched here.
            dgPoints.Enabled = lbSeries.Items.Count > 0;
            twBoxArguments.Enabled = lbSeries.Items.Count > 0;
            twBoxValues.Enabled = lbSeries.Items.Count > 0;

            tbNewDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            // Picks the highest StyleId among enabled chart style services. If none is enabled,
            // FirstOrDefault returns null and reading Core throws, so at least one enabled style
            // service is required.
            this.chartStyleId = StiOptions.Services.ChartStyles.Where(s => s.ServiceEnabled).ToList().OrderByDescending(s => s.Core.StyleId).FirstOrDefault().Core.StyleId;

            DoScaling();

            // An empty sub-item is added after scaling so the add-series button shows its
            // drop-down part; the real entries are expected to replace it later.
            tbAddSeries.SubItems.Add(new StiButtonItemX());
        }

        /// <summary>
        /// -1 means no series has been handled as selected yet, which is distinct from index 0.
        /// </summary>
        int lastSelectedSeries = -1;

        StiDataBuilder dataBuilder = new StiDataBuilder();
    }
}
