/*
 * Dialog that edits one series' trend lines through a StiCloudChartTrendLinesCollectionControl,
 * which is created in code and fills the area above the OK/Cancel panel. The constructor resolves
 * the designer from the chart's report, localizes, adds the control, and only then calls Build to
 * pass it the series' TrendLines. OK saves an undo step and lets the control write the lines back.
 * Cancel or Escape closes without writing anything.
 */
using System;
using Stimulsoft.Report.Design;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.PropertyGrid;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Chart.Design
{
    public partial class StiChartTrendLinesEditorForm : StiInplaceToolForm
    {
        #region Properties
        public override bool AllowResize => false;

        private StiReport Report => chart?.Report;

        private StiDesignerControl Designer { get; set; }
        #endregion

        #region Methods
        private void Build()
        {
            // A null collection leaves the control uninitialized.
            if (series.TrendLines != null)
            {
                this.trendLinesControl.Init(series.TrendLines, series);
            }
        }

        public override void Localize()
        {
            this.Text = StiLocalization.Get("Chart", "TrendLinesEditorForm");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            // The null check is needed because the constructor calls Localize before
            // trendLinesControl exists.
            this.trendLinesControl?.Localize();
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The undo snapshot is saved before AddTrendLines changes the series.
            Designer.UndoRedoSave(Base.Localization.Loc.Get("PropertyMain", "ConstantLines"), true);

            this.trendLinesControl.AddTrendLines();

            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Fields
        private StiCloudChartTrendLinesCollectionControl trendLinesControl;

        private StiChart chart;
        private StiSeries series;
        #endregion

        public StiChartTrendLinesEditorForm(StiChart chart, StiSeries series)
        {
            Stimulsoft.Controls.StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            InitializeComponent();

            if (this.DesignMode)
                return;

            this.chart = chart;
            this.series = series;
            this.Designer = this.Report?.Designer?.DesignerControl as StiDesignerControl;
            Localize();
            this.ShowIcon = false;

            this.trendLinesControl = new StiCloudChartTrendLinesCollectionControl
            {
                Dock = DockStyle.Fill
            };
            this.Controls.Add(trendLinesControl);
            // Bringing the Fill control to the front makes it dock after the bottom button panel,
            // so it takes only the space left above it.
            this.trendLinesControl.BringToFront();

            Build();
        }
    }
}
