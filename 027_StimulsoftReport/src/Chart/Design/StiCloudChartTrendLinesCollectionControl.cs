/*
 * Edits a chart's trend line collection in a designer panel by showing one zone control per trend
 * line in a scrollable container. Init keeps the collection and rebuilds the controls from it. The
 * Add button appends a control for a new linear trend line. GetTrendLinesCollection writes the
 * controls back into that same collection object and returns it, replacing whatever it held.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Chart.Design
{
    [ToolboxItem(false)]
    public class StiCloudChartTrendLinesCollectionControl : UserControl, IStiVisualThemeControl
    {
        #region Fields
        /// <summary>
        /// Set only by Init, so Init must run before AddTrendLines or GetTrendLinesCollection.
        /// </summary>
        private StiTrendLinesCollection trendLines;

        private IContainer components;

        private StiZoneContainerControl panelTrendLines;

        private StiButtonX buttonAdd;

        private StiToolBar toolBar;

        private StiPanelBox panelContainer;
        #endregion

        public StiCloudChartTrendLinesCollectionControl()
        {
            this.InitializeComponent();

            // In design mode the constructor stops after building the layout, so it skips
            // localization, theme colors and the empty-state image and text.
            if (this.DesignMode)
                return;

            this.Localize();
            this.RefreshThemeColors();

            this.panelTrendLines.EmptyImage = StiReportDesignImages.Tasks.ChartTrendLine(StiImageSize.Large, false);
            this.panelTrendLines.EmptyText = StiLocalization.Get("PropertyMain", "NoElements");
        }

        public virtual void RefreshThemeColors()
        {
            this.BackColor = StiUX.Background;
        }

        public void Localize()
        {
            this.buttonAdd.Text = StiLocalization.Get("Chart", "AddTrendLine");

            foreach (StiChartTrendLinesZoneControl control in this.panelTrendLines.Controls)
            {
                control.Localize();
            }
        }

        internal void Init(StiTrendLinesCollection trendLines, StiSeries series)
        {
            // The series argument is not used; only the collection is kept.
            this.trendLines = trendLines;
            this.Build();
        }

        internal void Clean()
        {
            // Removes the controls but leaves the stored collection unchanged.
            this.panelTrendLines.Controls.Clear();
        }

        private void AddLevel(StiTrendLine trendLine)
        {
            this.panelTrendLines.Controls.Add(new StiChartTrendLinesZoneControl(trendLine));
        }

        private void Build()
        {
            this.panelTrendLines.Controls.Clear();

            foreach (StiTrendLine item in this.trendLines)
            {
                this.AddLevel(item);
            }
        }

        internal StiTrendLinesCollection GetTrendLinesCollection()
        {
            this.AddTrendLines();
            return this.trendLines;
        }

        internal void AddTrendLines()
        {
            // The collection is emptied first, so it ends up holding only what the controls
            // currently show.
            this.trendLines.Clear();

            foreach (StiChartTrendLinesZoneControl control in this.panelTrendLines.Controls)
            {
                StiTrendLine trendLine = control.GetTrendLine();
                // Each line is inserted at index 0, so the result runs opposite to the control
                // order: controls A, B, C yield C, B, A.
                this.trendLines.Insert(0, trendLine);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The new line exists only as a control until AddTrendLines copies it into the
            // collection.
            this.AddLevel(new StiTrendLineLinear());
        }


        #region Methods.Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonAdd = new Report.Design.Controls.StiButtonX();
            this.panelTrendLines = new Report.Design.Controls.StiZoneContainerControl();
            this.toolBar = new Stimulsoft.Controls.StiToolBar();
            this.panelContainer = new StiPanelBox();
            this.toolBar.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAdd
            // 
            this.buttonAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.Graphic;
            this.buttonAdd.AutoWidth = true;
            this.buttonAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonAdd.FixedHeight = true;
            this.buttonAdd.Location = new System.Drawing.Point(24, 24);
            this.buttonAdd.LockClosePopup = false;
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonAdd.MinAutoWidth = 100;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(200, 52);
            this.buttonAdd.TabIndex = 76;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // panelTrendLines
            // 
            this.panelTrendLines.AllowDrop = true;
            this.panelTrendLines.AutoScroll = true;
            this.panelTrendLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTrendLines.Location = new System.Drawing.Point(12, 12);
            this.panelTrendLines.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelTrendLines.Name = "panelTrendLines";
            this.panelTrendLines.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelTrendLines.ShowBorder = false;
            this.panelTrendLines.Size = new System.Drawing.Size(930, 620);
            this.panelTrendLines.TabIndex = 62;
            // 
            // toolBar
            // 
            this.toolBar.BottomMargin = 12;
            this.toolBar.Controls.Add(this.buttonAdd);
            this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolBar.LeftMargin = 12;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(1000, 100);
            this.toolBar.TabIndex = 77;
            this.toolBar.Text = "stiToolBar1";
            this.toolBar.TopMargin = 12;
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.Controls.Add(this.panelTrendLines);
            this.panelContainer.Location = new System.Drawing.Point(24, 100);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(12, 12, 12, 12);
            this.panelContainer.Size = new System.Drawing.Size(954, 644);
            this.panelContainer.TabIndex = 80;
            // 
            // StiCloudChartTrendLinesCollectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.toolBar);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "StiCloudChartTrendLinesCollectionControl";
            this.Size = new System.Drawing.Size(1000, 769);
            this.toolBar.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
