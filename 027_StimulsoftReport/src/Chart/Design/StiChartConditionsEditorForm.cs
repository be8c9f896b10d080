/*
 * Shows a fixed-size dialog for editing the condition collection of a chart series or of chart
 * series labels, built around a conditions control docked above an Ok/Cancel button strip. The
 * constructor stores the chart, series and labels, looks up the designer control through the
 * chart's report, localizes the texts and then calls Build to load the conditions into the
 * control. Ok saves an undo point in the designer before asking the control to add its conditions,
 * then closes. Cancel and Escape close without changes.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Chart.Editor;
using Color = System.Drawing.Color;

namespace Stimulsoft.Report.Chart.Design
{
    public class StiChartConditionsEditorForm : StiInplaceToolForm
    {
        #region Properties
        public override bool AllowResize => false;
        /// <summary>
        /// Null when no chart was passed, which leaves Designer null as well.
        /// </summary>
        private StiReport Report => this.chart?.Report;
        private Stimulsoft.Report.Design.StiDesignerControl Designer { get; set; }
        #endregion

        #region Fields
        private StiCloudChartConditionsCollectionControl conditionsControl;

        private StiChart chart;
        private StiSeries series;
        private StiSeriesLabels labels;
        #endregion

        #region Methods.virtual
        public override void Localize()
        {
            Text = StiLocalization.Get("Chart", "ChartConditionsCollectionForm");

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            // The null check is needed because the constructor calls Localize before
            // conditionsControl is created.
            this.conditionsControl?.Localize();
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Labels are loaded with the chart's first series (null if the chart has none), and series
        /// are loaded with that same series. If both labels and series are set, the control is
        /// initialized twice, with the series call last.
        /// </summary>
        private void Build()
        {
            if (this.labels != null)
            {
                this.conditionsControl.Init(this.labels.Conditions, this.chart.Series.ToList().FirstOrDefault());
            }

            if (this.series != null)
            {
                this.conditionsControl.Init(this.series.Conditions, this.series);
            }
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
            // The undo point is taken before AddConditions so that the state before the edit can
            // be restored.
            this.Designer.UndoRedoSave(Loc.Get("PropertyMain", "ConstantLines"), true);
            this.conditionsControl.AddConditions();
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Constructors
        public StiChartConditionsEditorForm(StiChart chart, StiSeries series, StiSeriesLabels labels)
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;

            InitializeComponent();

            // At design time nothing is stored and no conditions control is created.
            if (DesignMode) return;

            #region fields
            this.chart = chart;
            this.series = series;
            this.labels = labels;

            Designer = this.Report?.Designer?.DesignerControl as Stimulsoft.Report.Design.StiDesignerControl;

            Localize();
            #endregion            

            ShowIcon = false;

            this.conditionsControl = new StiCloudChartConditionsCollectionControl
            {
                Dock = DockStyle.Fill
            };

            Controls.Add(this.conditionsControl);
            // WinForms docks controls in reverse z-order, so bringing the Fill control to the
            // front makes it take only the space above the bottom-docked button panel.
            this.conditionsControl.BringToFront();
            Build();
        }

        private IContainer components = null;         
        private Stimulsoft.Controls.StiButtonPanel stiGroupLine1;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiToolButton separatorButtons;

        private void InitializeComponent()
        {
            this.stiGroupLine1 = new StiButtonPanel();
            this.buttonCancel = new StiButton();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            SuspendLayout();
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.Location = new Point(0, 804);
            this.stiGroupLine1.Margin = new Padding(6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(1104, 100);
            this.stiGroupLine1.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(930, 24);
            this.buttonCancel.Margin = new Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += This_CancelClick;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(764, 24);
            this.buttonOk.Margin = new Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += This_OkClick;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(914, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiChartConditionsEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(1104, 904);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(6);
            this.MinimumSize = new Size(990, 656);
            this.Name = "StiChartConditionsEditorForm";
            this.Text = "Conditions";
            this.KeyDown += This_KeyDown;
            this.stiGroupLine1.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
