/*
 * Provides a drop-down picker that shows a grid of preview buttons, one per chart style: the
 * report's own chart styles come first, then the registered style services sorted by display text.
 * Each button holds a clone of the edited chart with default series, no legend, labels or axes,
 * and the candidate style applied, and paints that clone at zoom 1.0. Clicking a button that ends
 * up pushed copies its preview's style onto the edited chart. Ok and Cancel record a DialogResult
 * and close the drop-down through the editor service given to the constructor, so a caller reads
 * DialogResult after the drop-down closes.
 */
#region Using
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System.Collections.Generic;
using Stimulsoft.Controls.Win;
#endregion

namespace Stimulsoft.Report.Chart
{
	/// <summary>
	/// Summary description for StiChartStyleSelectionControl.
	/// </summary>
    [ToolboxItem(false)]
	public class StiChartStyleSelectionControl : UserControl
	{
		#region Class ChartButton
		/// <summary>
		/// Preview tile; its Tag must hold the StiChart built for it in Build, and TextToShow is
		/// drawn as the caption.
		/// </summary>
		private class ChartButton : StiToolButton
		{
			public string TextToShow;

			protected override void OnPaintBackground(PaintEventArgs e)
			{
			}

		    /// <summary>
		    /// Pressed fills with the selected color darkened by 50 and pushed with the plain
		    /// selected color, both outlined in the selected-text pen; a mouse-over on an unpushed
		    /// or disabled button fills with the focus color.
		    /// </summary>
		    private void DrawSelectionBackground(Graphics g, Rectangle rect)
			{
				if (Enabled)
				{
					if (Pushed || IsPressed)
					{
						if (IsPressed)
						{
                            using (var brush = new SolidBrush(StiColorUtils.Dark(StiColors.Selected, 50)))
                                g.FillRectangle(brush, rect);
                        }
						else g.FillRectangle(StiBrushes.Selected, rect);
						g.DrawRectangle(StiPens.SelectedText, rect);		
					}
					else 
					{
						if (IsMouseOver)
						{
							g.FillRectangle(StiBrushes.Focus, rect);
						}
					}
				}
				else
				{
					if (IsMouseOver)
					{
						g.FillRectangle(StiBrushes.Focus, rect);
					}
				}
			}

            /// <summary>
            /// Drawn after the chart so the border stays visible on top of the preview: the
            /// selected-text pen on hover, otherwise the dark control pen.
            /// </summary>
            private void DrawSelectionForeground(Graphics g, Rectangle rect)
			{
				if (IsPressed)
				{ 
					g.DrawRectangle(SystemPens.ControlDark, rect);
				}
				else
				{
					if (IsMouseOver)	
					{
						g.DrawRectangle(StiPens.SelectedText, rect);
					}
					else
					{
						g.DrawRectangle(SystemPens.ControlDark, rect);
					}
				}
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint (e);
                if (DesignMode) return;

				StiChart chart = Tag as StiChart;

				Rectangle rect = ClientRectangle;
                e.Graphics.FillRectangle(Brushes.White, rect);

				Rectangle textRect = rect;
				// The bottom 24 pixels hold the caption; the chart area is then shrunk by that
				// strip plus 4 pixels each way to leave room for the shadow.
				textRect.Y = rect.Bottom - 24;
				textRect.Height = 24;
				using (StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment= StringAlignment.Near;
					format.Trimming = StringTrimming.EllipsisCharacter;
				
					e.Graphics.DrawString(
						TextToShow, Font, SystemBrushes.ControlDarkDark, textRect, format);
				}

				rect.Height -= 24;
				rect.Width -= 4;
				rect.Height -= 4;

				StiShadow.DrawShadow(e.Graphics, rect);

				DrawSelectionBackground(e.Graphics, rect);
				
				// The preview is drawn at 100% whatever the report zoom is, and the report's zoom
				// is restored afterwards so the report is left unchanged.
				double savedZoom = chart.Report.Info.Zoom;
				chart.Report.Info.Zoom = 1.0;
				chart.DrawChart(e.Graphics, rect, false, false);
				chart.Report.Info.Zoom = savedZoom;

				DrawSelectionForeground(e.Graphics, rect);
			}

			public ChartButton()
			{
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.DoubleBuffer, true);
				SetStyle(ControlStyles.ResizeRedraw, true);
				SetStyle(ControlStyles.UserPaint, true);

				this.Style = StiToolBarButtonStyle.PushButton;
				this.AllowAllUp = true;
			}
		}
		#endregion

		#region Class ChartControl
		private class ChartControl : Panel
		{
			internal StiChartStyleSelectionControl form;

			protected override void OnPaintBackground(PaintEventArgs e)
			{
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				Graphics g = e.Graphics;
				Rectangle rect = this.ClientRectangle;
                g.FillRectangle(Brushes.White, rect);

				if (DesignMode)return;

				if (form != null && form.chart != null)
				{
					// Draws the form's chart in a square of the smaller client side, centered,
					// e.g. a 512x232 area gives a 232x232 square at x 140.
					int size = Math.Min(rect.Width, rect.Height);
					rect = new Rectangle((rect.Width - size) / 2, (rect.Height - size)/2, size, size);
					double savedZoom = form.chart.Report.Info.Zoom;
					form.chart.Report.Info.Zoom = 1.0;
					form.chart.DrawChart(e.Graphics, rect, true, false);
					form.chart.Report.Info.Zoom = savedZoom;
				}
			}

			public ChartControl()
			{
				this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				this.SetStyle(ControlStyles.DoubleBuffer, true);
				this.SetStyle(ControlStyles.ResizeRedraw, true);
				this.SetStyle(ControlStyles.UserPaint, true);
			}
		}
		#endregion

		#region class StylesComparer
		/// <summary>
		/// Orders styles by display text, using culture-sensitive string comparison.
		/// </summary>
		private class StylesComparer : IComparer
		{
            public int Compare(object x, object y)
			{
                var chart1 = x as StiChartStyle;
                var chart2 = y as StiChartStyle;

				return chart1.ToString().CompareTo(chart2.ToString());
			}
		}
		#endregion

		#region Properties
		private StiChart chart;
		public StiChart Chart
		{
			get
			{
				return chart;
			}
		}
		#endregion

        internal System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;
		/// <summary>
		/// Starts as Cancel, so the result reads as cancelled unless Ok was clicked.
		/// </summary>
		private DialogResult dialogResult = DialogResult.Cancel;	
		public DialogResult DialogResult
		{
			get
			{
				return dialogResult;
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private Button btCancel;
        private Button btOk;
        private ChartControl pnChart;
        private StiGroupLine glButtons;

        public StiChartStyleSelectionControl()
            : this(null, null)
		{
		}
			
		public StiChartStyleSelectionControl(StiChart chart, System.Windows.Forms.Design.IWindowsFormsEditorService edSvc)
		{
			InitializeComponent();
            if (this.DesignMode)return;

			this.chart = chart;
			this.edSvc = edSvc;
			this.Build();
			this.Localize();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            btCancel = new System.Windows.Forms.Button();
            btOk = new System.Windows.Forms.Button();
            glButtons = new Stimulsoft.Controls.StiGroupLine();
            pnChart = new Stimulsoft.Report.Chart.StiChartStyleSelectionControl.ChartControl();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(432, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOk
            // 
            this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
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
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.btCancel);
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
            // StiChartStyleSelectionControl
            // 
            this.Controls.Add(this.pnChart);
            this.Controls.Add(this.glButtons);
            this.Name = "StiChartStyleSelectionControl";
            this.Size = new System.Drawing.Size(512, 272);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#region Localize
		private void Localize()
		{
			btOk.Text = StiLocalization.Get("Buttons", "Ok");
			btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}
		#endregion

		#region AddDefaultSeries
		/// <summary>
		/// Replaces all series with ones of the area's default type and no shadow: a funnel chart
		/// gets one series, other types get two, with the chart style applied to the series.
		/// </summary>
		private void AddDefaultSeries(StiChart chart)
		{
            var type = chart.Area.GetDefaultSeriesType();

			((CollectionBase)chart.Series).Clear();

            var series1 = StiActivator.CreateObject(type) as StiSeries;
			series1.ShowShadow = false;
            chart.Series.Add(series1);

			if (!(series1 is StiFunnelSeries))
			{
                var series2 = StiActivator.CreateObject(type) as StiSeries;
                chart.Series.Add(series2);
				series2.ShowShadow = false;

				chart.Series.ApplyStyle(chart.Style);
			}
		}
		#endregion

		#region Build
		/// <summary>
		/// Each preview button is 115x115 on a 120-pixel grid starting at (5,5). With a 512-pixel
		/// panel and a 17-pixel scroll bar, cols is (512-17-10)/120 = 4, so buttons sit at x 5,
		/// 125, 245, 365, and the fifth wraps to x 5, y 125.
		/// </summary>
		private void Build()
		{
            if (DesignMode)return;

			StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiChartStyle));
			StiService[] services1 = services.ToArray();

			Array.Sort(services1, new StylesComparer());

			pnChart.Controls.Clear();

			int x = 5;
			int rows = 0;

			int width = 120;
			int height = width;

			int cols = (pnChart.Width - SystemInformation.VerticalScrollBarWidth - 10) / width;

			int y = 5;

            var chartStyles = new List<StiChartStyle>();
			foreach (StiBaseStyle baseStyle in this.chart.Report.Styles)
			{
				if (baseStyle is Stimulsoft.Report.StiChartStyle)
				{
					// A report style is wrapped in a custom style of the same name so it can be
					// listed and applied like the service styles; these come before the sorted
					// services.
					StiCustomStyle style = new StiCustomStyle(baseStyle.Name);
					style.CustomCore.ReportChartStyle = baseStyle as Stimulsoft.Report.StiChartStyle;
					chartStyles.Add(style);
				}
			}

            foreach (StiChartStyle style in services1)
				chartStyles.Add(style);

			foreach (StiChartStyle style in chartStyles)
			{ 
                // Every style gets its own clone of the edited chart, so the previews never change
                // the chart being edited.
                var chart1 = (this.chart.Clone() as StiChart);

				this.AddDefaultSeries(chart1);
				chart1.Legend.Visible = false;

                chart1.SeriesLabels.Visible = false;

			    var area = chart1.Area as StiAxisArea;
				if (area != null)(area).AxisCore.SwitchOff();

			    // The preview gets its own clone of the style, and a report style also sets
			    // CustomStyleName so the preview uses that named style.
			    chart1.Style = style.Clone() as StiChartStyle;

				if (style is StiCustomStyle)
				{
					chart1.CustomStyleName = ((StiCustomStyle)style).CustomCore.ReportChartStyle.Name;
				}

				chart1.Core.ApplyStyle(chart1.Style);

				// Empty brushes clear the chart and area backgrounds, so the tile shows mainly the
				// series.
				chart1.Brush = new StiEmptyBrush();
				chart1.Area.Brush = new StiEmptyBrush();


                var button = new ChartButton
                                 {
                                     Left = x,
                                     Top = y,
                                     Width = width - 5,
                                     Height = height - 5,
                                     Tag = chart1,
                                     TextToShow = style.ToString(),
                                     Pushed = this.chart.Style != null && style != null &&
                                              ((StiChartStyle) this.chart.Style).CompareChartStyle(style)
                                 };

			    button.Click += this.OnClick;
                this.pnChart.Controls.Add(button);

				x += width;
				rows ++;

				// rows starts at 1 after the first increment, so if cols is 0 (a very narrow
				// panel) this never matches and every button stays in one row.
				if (rows == cols)
				{
					rows = 0;
					x = 5;
					y += height;
				}
			}
		}
		#endregion

		#region OnClick
		private void OnClick(object sender, EventArgs e)
		{
			StiToolButton button = sender as StiToolButton;

			if (button == null || button.Tag == null)	return;

			// If the button is pushed after the click, the edited chart takes a clone of the
			// preview's style; otherwise the button is set pushed and the chart's style is left as
			// it was.
			if(button.Pushed)
			{
				this.chart.Style = (((ICloneable)((StiChart)button.Tag).Style).Clone() as StiChartStyle);
			}
			else
			{
				button.Pushed = true;
			}
		}
		#endregion

		private void btOk_Click(object sender, System.EventArgs e)
		{
			this.dialogResult = DialogResult.OK;
			// The result is set before closing so it is already in place when the drop-down
			// returns control to the caller.
			this.edSvc.CloseDropDown();
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			this.dialogResult = DialogResult.Cancel;
            this.edSvc.CloseDropDown();
		}
	}
}
