using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Chart.Design
{
    public partial class StiChartEditorForm : StiForm
    {
        private Stimulsoft.Controls.StiWizard Wizard;
        private Stimulsoft.Controls.StiWizardPage wpChartType;
        private Stimulsoft.Controls.StiWizardPage wpLabels;
        private Stimulsoft.Controls.StiWizardPage wpStyle;
        private Stimulsoft.Controls.StiWizardPage wpAxes;
        private Stimulsoft.Controls.StiCheckBox cbxReverseX;
        private Stimulsoft.Controls.StiCheckBox cbxVisibleX;
        private Stimulsoft.Controls.StiCheckBox cbxReverseY;
        private Stimulsoft.Controls.StiCheckBox cbxVisibleY;
        private Stimulsoft.Controls.StiTabPage tpAxisX;
        private Stimulsoft.Controls.StiTabPage tpAxisY;
        private Stimulsoft.Controls.StiLabel lbAngleX;
        private Stimulsoft.Controls.StiComboBox cbLabelsX;
        private Stimulsoft.Controls.StiCheckBox cbxInterlacedX;
        private Stimulsoft.Controls.StiComboBox cbGridLinesX;
        private Stimulsoft.Controls.StiComboBox cbTicksX;
        private Stimulsoft.Controls.StiComboBox cbAligmentX;
        private Stimulsoft.Controls.StiLabel lbAligmentX;
        private Stimulsoft.Controls.StiHeaderPanel gbLabelsX;
        private Stimulsoft.Controls.StiHeaderPanel gbGridLinesX;
        private Stimulsoft.Controls.StiHeaderPanel gbTicksX;
        private Stimulsoft.Controls.StiLabel lbMinorCountX;
        private Stimulsoft.Controls.StiHeaderPanel gbTitleX;
        private Stimulsoft.Controls.StiHeaderPanel gbLabelsY;
        private Stimulsoft.Controls.StiLabel lbAngleY;
        private Stimulsoft.Controls.StiComboBox cbLabelsY;
        private Stimulsoft.Controls.StiHeaderPanel gbGridLinesY;
        private Stimulsoft.Controls.StiCheckBox cbxInterlacedY;
        private Stimulsoft.Controls.StiComboBox cbGridLinesY;
        private Stimulsoft.Controls.StiHeaderPanel gbTicksY;
        private Stimulsoft.Controls.StiLabel lbMinorCountY;
        private Stimulsoft.Controls.StiComboBox cbTicksY;
        private Stimulsoft.Controls.StiHeaderPanel gbTitleY;
        private Stimulsoft.Controls.StiComboBox cbAligmentY;
        private Stimulsoft.Controls.StiLabel lbAligmentY;
        private Stimulsoft.Controls.StiCheckBox cbxLegendVisible;
        private Stimulsoft.Controls.StiHeaderPanel gbAligment;
        private Stimulsoft.Controls.StiLabel lbHorizontalAligment;
        private Stimulsoft.Controls.StiLabel lbVerticalAligment;
        private Stimulsoft.Controls.StiComboBox cbHorizontalAligment;
        private Stimulsoft.Controls.StiComboBox cbVerticalAligment;
        private Stimulsoft.Controls.StiHeaderPanel gbDirection;
        private Stimulsoft.Controls.StiHeaderPanel gbMarker;
        private Stimulsoft.Controls.StiHeaderPanel gbSpacing;
        private Stimulsoft.Controls.StiComboBox cbDirection;
        private Stimulsoft.Controls.StiCheckBox cbxMarkerVisible;
        private Stimulsoft.Controls.StiLabel lbWidth;
        private Stimulsoft.Controls.StiLabel lbHeight;
        private Stimulsoft.Controls.StiLabel lbVerticalSpacing;
        private Stimulsoft.Controls.StiLabel lbHorizontalSpacing;
        private Stimulsoft.Controls.StiComboBox cbValueType;
        private Stimulsoft.Controls.StiLabel lbTextAfter;
        private Stimulsoft.Controls.StiLabel lbAngle;
        private Stimulsoft.Controls.StiCheckBox cbxAutoRotation;
        private Stimulsoft.Controls.StiHeaderPanel gbLabels;
        private Stimulsoft.Controls.StiTabPage gbLegends;
        private Stimulsoft.Controls.StiToolButton tbMoveDown;
        private Stimulsoft.Controls.StiToolButton tbMoveUp;
        private Stimulsoft.Controls.StiToolButton tbRemove;
        private Stimulsoft.Report.Design.Controls.StiButtonX tbAddSeries;
        private Stimulsoft.Controls.StiHeaderPanel groupBoxTitle;
        private Stimulsoft.Controls.StiLabel labelValueType;
        private Stimulsoft.Controls.StiWizardPage wpLegend;
        private Stimulsoft.Controls.StiWizardPage wpSeriesData;
        private Stimulsoft.Controls.StiTabPage tabPageDataColumns;
        private Stimulsoft.Controls.StiLabel labelValueDataColumn;
        private Stimulsoft.Controls.StiLabel labelEndValueDataColumn;
        private Stimulsoft.Controls.StiLabel labelOpenValueDataColumn;
        private Stimulsoft.Controls.StiLabel labelCloseValueDataColumn;
        private Stimulsoft.Controls.StiLabel labelHighValueDataColumn;
        private Stimulsoft.Controls.StiLabel labelLowValueDataColumn;
        private Stimulsoft.Controls.StiLabel labelArgumentDataColumn;
        private Stimulsoft.Controls.StiTabPage tabPageListOfValues;
        private Stimulsoft.Controls.StiLabel labelSeriesName;
        private System.Windows.Forms.ToolTip toolTip1;
        private Stimulsoft.Controls.StiLabel lbTextBefore;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Methods.Localize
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

            this.cbValueType.Items.Clear();
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitle"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgument"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeValueArgument"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeArgumentValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleValue"));
            this.cbValueType.Items.Add(StiLocalization.Get("PropertyEnum", "StiSeriesLabelsValueTypeSeriesTitleArgument"));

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
    }
}
