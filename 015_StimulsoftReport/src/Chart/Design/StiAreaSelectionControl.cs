/*
 * Shows a drop-down picker of every registered chart area type as a grid of preview buttons, and
 * swaps the edited chart's area when one is chosen. Build fetches the area services and sorts them
 * by Position. It gives each ChartButton its own clone of the edited chart, fitted with that area
 * and two default series, and each button paints that clone as its preview. Clicking a pushed
 * button replaces the shared chart's Area with a styled clone, and OK or Cancel records
 * DialogResult and closes the editor service's drop-down. InitializeComponent must run before
 * Build, because Build fills pnChart.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Export;
using Stimulsoft.Controls;


namespace Stimulsoft.Report.Chart.Design
{
    [ToolboxItem(false)]
    public class StiAreaSelectionControl : System.Windows.Forms.UserControl
    {
        #region class ChartButton
        /// <summary>
        /// Tile button whose Tag holds a preview StiChart; it paints that chart above a caption and
        /// highlights itself by hover and pushed state.
        /// </summary>
        private class ChartButton : StiToolButton
        {
            #region fields
            public string TextToShow;
            #endregion

            #region override
            /// <summary>
            /// Left empty so no background is painted here; OnPaint fills the whole client area
            /// white itself.
            /// </summary>
            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

            private void DrawSelectionBackground(Graphics g, Rectangle rect)
            {
                // A pressed button gets a darker selected tint and a pushed one the plain selected
                // brush, both with a border; otherwise hovering only fills the focus brush.
                if (Enabled && (Pushed || IsPressed))
                {
                    if (IsPressed)
                    {
                        using (SolidBrush brush = new SolidBrush(StiColorUtils.Dark(StiColors.Selected, 50)))
                        {
                            g.FillRectangle(brush, rect);
                        }
                    }
                    else
                        g.FillRectangle(StiBrushes.Selected, rect);

                    g.DrawRectangle(StiPens.SelectedText, rect);
                }
                else if (IsMouseOver)
                    g.FillRectangle(StiBrushes.Focus, rect);
            }

            private void DrawSelectionForeground(Graphics g, Rectangle rect)
            {
                // The border is drawn after the chart so it stays on top: the selected-text pen
                // while hovered but not pressed, else the dark control pen.
                if (!IsPressed && IsMouseOver)
                    g.DrawRectangle(StiPens.SelectedText, rect);
                else
                    g.DrawRectangle(SystemPens.ControlDark, rect);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                // Stops in design mode, before Tag is read as a chart.
                if (DesignMode) return;

                StiChart chart = this.Tag as StiChart;

                Rectangle rect = ClientRectangle;

                e.Graphics.FillRectangle(Brushes.White, rect);

                Rectangle r = rect;
                // The bottom 24 pixels form the caption strip, so for a 115-pixel-high button the
                // text starts at Y 91.
                r.Y = rect.Bottom - 24;
                r.Height = 24;

                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    e.Graphics.DrawString(TextToShow, Font, SystemBrushes.ControlDarkDark, r, stringFormat);
                }

                // The chart gets what remains above the caption, shrunk by 4 on each axis to leave
                // room for the shadow.
                rect.Height -= 24;

                rect.Width -= 4;
                rect.Height -= 4;
                StiShadow.DrawShadow(e.Graphics, rect);
                
                DrawSelectionBackground(e.Graphics, rect);

                // Zoom is forced to 1 while drawing so the preview ignores the designer's zoom,
                // then the previous value is put back on the shared report.
                double zoom = chart.Report.Info.Zoom;
                chart.Report.Info.Zoom = 1;
                chart.DrawChart(e.Graphics, rect, false);
                chart.Report.Info.Zoom = zoom;

                DrawSelectionForeground(e.Graphics, rect);
            }
            #endregion

            public ChartButton()
            {
                // Double-buffered user painting with redraw on resize keeps repainting the preview
                // chart from flickering.
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.UserPaint, true);

                // A push button with AllowAllUp set, so its pushed state can mark the current area
                // choice.
                this.Style = ToolBarButtonStyle.PushButton;
                this.AllowAllUp = true;
            }
        }
        #endregion

        #region ChartControl class
        /// <summary>
        /// Panel that hosts the grid of ChartButtons and paints the owning control's chart, when
        /// one is set, as a square centered in its client area.
        /// </summary>
        private class ChartControl : Panel
        {
            #region fields
            /// <summary>
            /// Owner whose chart field is drawn; chart painting is skipped while this or its chart
            /// is null.
            /// </summary>
            internal StiAreaSelectionControl form;
            #endregion

            #region override
            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics g = e.Graphics;
                Rectangle rect = this.ClientRectangle;

                g.FillRectangle(Brushes.White, rect);

                if (DesignMode) return;

                if (this.form != null && this.form.chart != null)
                {
                    // Takes the largest centered square: in a 512 by 232 client, gSize is 232 and
                    // the square starts at X 140, Y 0.
                    int gSize = Math.Min(rect.Width, rect.Height);
                    rect = new Rectangle((rect.Width - gSize) / 2, (rect.Height - gSize) / 2, gSize, gSize);

                    double zoom = this.form.chart.Report.Info.Zoom;
                    this.form.chart.Report.Info.Zoom = 1;
                    this.form.chart.DrawChart(e.Graphics, rect, true);     
                    this.form.chart.Report.Info.Zoom = zoom;                    
                }
            }
            #endregion

            public ChartControl()
            {
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.UserPaint, true);
            }
        }
        #endregion
        public StiAreaSelectionControl()
            : this(null, null)
        {
        }
        /// <summary>
        /// Starts as Cancel and is set by the OK and Cancel handlers before the drop-down closes,
        /// so closing it any other way leaves Cancel.
        /// </summary>
        internal DialogResult DialogResult = DialogResult.Cancel;

        #region class AreaComparer
        /// <summary>
        /// Orders area services by their Position value, which sets the order of the preview
        /// buttons.
        /// </summary>
        private class AreaComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                StiArea a = x as StiArea;
                StiArea b = y as StiArea;

                return a.Position.CompareTo(b.Position);
            }

            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// The chart being edited; Build clones it for each preview and OnClick replaces its Area.
        /// </summary>
        internal StiChart chart;
        /// <summary>
        /// Editor service whose drop-down hosts this control; both button handlers close it.
        /// </summary>
        internal IWindowsFormsEditorService edSvc;
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        private StiAreaSelectionControl.ChartControl pnChart;
        private Stimulsoft.Controls.StiGroupLine glButtons;
        #endregion

        /// <summary>
        /// InitializeComponent runs first so that pnChart and the buttons exist before Build fills
        /// the panel and Localize sets the captions.
        /// </summary>
        public StiAreaSelectionControl(StiChart chart, IWindowsFormsEditorService edSvc)
        {
            InitializeComponent();

            this.chart = chart;
            this.edSvc = edSvc;

            Build();

            if (!this.DesignMode)
            {
                Localize();
            }
        }

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void Localize()
        {
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
       
        private void InitializeComponent()
        {
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.pnChart = new StiAreaSelectionControl.ChartControl();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(432, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(352, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // glButtons
            // 
            this.glButtons.BackColor = System.Drawing.SystemColors.Control;
            this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.btOk,
                        this.btCancel});
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 232);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(512, 40);
            this.glButtons.TabIndex = 1;
            // 
            // pnChart
            // 
            this.pnChart.AutoScroll = true;
            this.pnChart.BackColor = System.Drawing.SystemColors.Window;
            this.pnChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnChart.Name = "pnChart";
            this.pnChart.Size = new System.Drawing.Size(512, 232);
            this.pnChart.TabIndex = 0;
            // 
            // StiAreaSelectionControl
            //             
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.pnChart,
                        this.glButtons});
            this.Name = "StiAreaSelectionControl";
            this.Size = new System.Drawing.Size(512, 272);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private bool IsEmptySeries(StiChart chart)
        {
            foreach (StiSeries series in chart.Series)
            {
                // Returns false as soon as any series has exactly the area's default series type;
                // subclasses of that type do not match.
                if (series.GetType() == chart.Area.GetDefaultSeriesType())return false;
            }
            return true;
        }

        /// <summary>
        /// Only buttons carrying a preview chart in Tag are handled. When the button is pushed, the
        /// edited chart gets a clone of that preview's area, restyled with the edited chart's own
        /// style, and the preview keeps its own area.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            StiToolButton button = sender as StiToolButton;

            if (button == null || button.Tag == null) return;

            if (button.Pushed)
            {
                this.chart.Area = (((StiChart)button.Tag).Area.Clone() as StiArea);
                this.chart.Area.ApplyStyle(this.chart.Style);
            }
            else
            {
                // Otherwise the button is set back to pushed instead of being left released.
                button.Pushed = true;
            }
        }

        /// <summary>
        /// Replaces every series with two fresh instances of the area's default series type, both
        /// without shadows, then applies the chart's style to them.
        /// </summary>
        private void AddDefaultSeries(StiChart chart)
        {
            chart.Series.Clear();

            Type t = chart.Area.GetDefaultSeriesType();
            StiSeries series = StiActivator.CreateObject(t) as StiSeries;

            series.ShowShadow = false; 
            chart.Series.Add(series);

            series = StiActivator.CreateObject(t) as StiSeries;
            chart.Series.Add(series);

            series.ShowShadow = false;

            chart.ApplyStyleToSeries(chart.Style);
        }

        private void Build()
        {
            // Nothing is built in design mode, so the designer shows an empty panel.
            if (DesignMode) return;

            StiServiceContainer container = StiConfig.Services.GetServices(typeof(StiArea));

            StiService[] services = container.ToArray();
            Array.Sort(services, new AreaComparer());

            this.pnChart.Controls.Clear();
            

            int currTop = 5;
            int currLeft = 5;
            int count = 0;
            int width = 120;
            int height = width;
            // Buttons per row come from the panel width at this moment, less a scrollbar and
            // margins: with width 512 and a 17-pixel scrollbar, (512 - 17 - 10) / 120 = 4, giving
            // 115-pixel buttons at X 5, 125, 245 and 365.
            int countInLine = (this.pnChart.Width - SystemInformation.VerticalScrollBarWidth - 10) / width;

            foreach (StiArea area in services)
            {
                // Each preview clones the edited chart, hides legend and labels, puts in a clone
                // of the candidate area, switches axes off for axis areas, and adds two default
                // series and empty brushes, so mainly the area's shape shows.
                StiChart chart = this.chart.Clone() as StiChart;
                chart.Legend.Visible = false;
                chart.SeriesLabels.Visible = false;
                chart.Area = area.Clone() as StiArea;

                if (chart.Area is StiAxisArea)
                {
                    ((StiAxisArea)chart.Area).SwitchOff();
                }

                this.AddDefaultSeries(chart);
                chart.Brush = new StiEmptyBrush();
                chart.Area.Brush = new StiEmptyBrush();

                ChartButton button = new ChartButton();

                button.Left = currLeft;
                button.Top = currTop;
                button.Width = width - 5;
                button.Height = height - 5;
                button.Tag = chart;
                
                button.TextToShow = area.ToString();
                
                // Pushed marks the area whose type equals the edited chart's current area type.
                button.Pushed = this.chart.Area.GetType() == area.GetType();

                button.Click += new EventHandler(this.OnClick);
                this.pnChart.Controls.Add(button);

                currLeft += width;
                count++;

                // After countInLine buttons the next row starts 120 pixels lower; if countInLine
                // is 0 the count never matches and all buttons stay on one row.
                if (count == countInLine)
                {
                    count = 0;
                    currLeft = 5;
                    currTop += height;
                }
            }
        }
        #endregion

        /// <summary>
        /// Records OK before closing, so the result is already set once the drop-down is gone.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.edSvc.CloseDropDown();
        }

        /// <summary>
        /// Records Cancel before closing the drop-down.
        /// </summary>
        private void btCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.edSvc.CloseDropDown();
        }
    }
}
