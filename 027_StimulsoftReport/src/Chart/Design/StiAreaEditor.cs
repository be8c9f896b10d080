/*
 * Lets the user pick a chart's area type from a drop-down in the property grid. EditValue clones
 * the chart and hands the clone to StiAreaSelectionControl, which shows one preview button for
 * each registered area service. Clicking a button that reports Pushed writes a clone of that
 * preview's area into the cloned chart. OK and Cancel record the result and close the drop-down
 * through the editor service. If OK was chosen and the area type changed, EditValue swaps fresh,
 * styled instances into the real chart.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;

#endregion

namespace Stimulsoft.Report.Chart.Design
{
	#region StiAreaEditor
	public class StiAreaEditor : UITypeEditor
	{
		#region Fields
		private IWindowsFormsEditorService edSvc = null;
		#endregion

		#region Methods.override

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// A drop-down is offered only when a real instance is being edited; otherwise the base
			// style applies.
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiArea area = (StiArea)Value;
			StiChart chart = area.Chart as StiChart;

			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			// If no area services are registered, the drop-down is never shown and Value comes
			// back unchanged.
			StiServiceContainer container = StiConfig.Services.GetServices(typeof(StiArea));

			if (container.Count > 0)
			{
				// The selection control works on a clone, so the edited chart is untouched until
				// OK is confirmed below.
				StiChart chart1 = chart.Clone() as StiChart;
				using (StiAreaSelectionControl panel = new StiAreaSelectionControl(chart1, edSvc))
				{
					edSvc.DropDownControl(panel);
					// The chart changes only on OK with a different area type; picking the same
					// type or cancelling returns the current area.
					if (panel.DialogResult == DialogResult.OK && area.GetType() != panel.Chart.Area.GetType())
					{
                        // The label types are compared by name; the labels are recreated only when
                        // the new area's default label type differs, otherwise the existing labels
                        // are kept.
                        if (area.GetDefaultSeriesLabelsType().ToString() != panel.Chart.Area.GetDefaultSeriesLabelsType().ToString())
                        {
                            chart.SeriesLabels = StiActivator.CreateObject(panel.Chart.Area.GetDefaultSeriesLabelsType()) as StiSeriesLabels;
                            chart.SeriesLabels.Core.ApplyStyle(chart.Style);
                        }

						// Only the type of the chosen area is used. The preview's area carries an
						// empty brush and switched-off axes from Build, so a new instance is
						// created and styled instead.
						chart.Area = StiActivator.CreateObject(panel.Chart.Area.GetType()) as StiArea;
						chart.Area.Core.ApplyStyle(chart.Style);												
						return chart.Area;
					}
					return chart.Area;
				}
			}
			else
			{
				return Value;
			}	
		}
		#endregion
	}
	#endregion
}


namespace Stimulsoft.Report.Chart.Design
{
	#region StiAreaSelectionControl
	[ToolboxItem(false)]
	public class StiAreaSelectionControl : UserControl
	{			
		#region class ChartButton
		/// <summary>
		/// A push button that paints the preview chart stored in its Tag, with TextToShow as a
		/// caption in a 24-pixel strip along the bottom.
		/// </summary>
		private class ChartButton : StiToolButton
		{
			public string TextToShow;

			/// <summary>
			/// Left empty because OnPaint fills the whole client area itself.
			/// </summary>
			protected override void OnPaintBackground(PaintEventArgs e)
			{
			}

			/// <summary>
			/// Pressed buttons get a fill darkened by 50 and pushed buttons the selected fill, both
			/// outlined and returned early; otherwise the button gets a focus fill only while
			/// hovered.
			/// </summary>
			private void DrawSelectionBackground(Graphics g, Rectangle rect)
			{
				if (Enabled)
				{
					if (Pushed || IsPressed)
					{
						if (IsPressed)
						{
							using (SolidBrush brush = new SolidBrush(StiColorUtils.Dark(StiColors.Selected, 50)))
							{
								g.FillRectangle(brush, rect);
							}
						}
						else g.FillRectangle(StiBrushes.Selected, rect);

						g.DrawRectangle(StiPens.SelectedText, rect);
						return;
					}
				}

				if (this.IsMouseOver)
					g.FillRectangle(StiBrushes.Focus, rect);
			}

			private void DrawSelectionForeground(Graphics g, Rectangle rect)
			{				
				if (!this.IsPressed && this.IsMouseOver)
				{
					g.DrawRectangle(StiPens.SelectedText, rect);
				}
				else
				{
					g.DrawRectangle(SystemPens.ControlDark, rect);
				}			
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);

				if (DesignMode) return;

				StiChart chart = Tag as StiChart;
				Rectangle rect = this.ClientRectangle;

				e.Graphics.FillRectangle(Brushes.White, rect);

				// For a 115x115 button the caption band spans y 91 to 115, and the chart gets
				// 111x87 after removing 24 and then 4 pixels.
				Rectangle textRect = rect;
				textRect.Y = rect.Bottom - 24;
				textRect.Height = 24;
				using (StringFormat stringFormat = new StringFormat())
				{
					stringFormat.Alignment = StringAlignment.Center;
					stringFormat.LineAlignment = StringAlignment.Near;
					stringFormat.Trimming = StringTrimming.EllipsisCharacter;

					e.Graphics.DrawString(TextToShow, this.Font, SystemBrushes.ControlDarkDark, textRect, stringFormat);
				}
				rect.Height -= 24;

				rect.Width -= 4;
				rect.Height -= 4;
				
				StiShadow.DrawShadow(e.Graphics, rect); 
				DrawSelectionBackground(e.Graphics, rect);

				// The report zoom is forced to 1 so the preview draws at native scale whatever the
				// designer zoom, then restored.
				double zoom = chart.Report.Info.Zoom; chart.Report.Info.Zoom = 1;
				chart.DrawChart(e.Graphics, rect, false, false); chart.Report.Info.Zoom = zoom;

				DrawSelectionForeground(e.Graphics, rect);
                
			}

			public ChartButton()
			{
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.DoubleBuffer, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
				SetStyle(ControlStyles.UserPaint, true);

				// PushButton with AllowAllUp lets the button stay pushed, and also allows every
				// button to be released.
				Style = StiToolBarButtonStyle.PushButton;
				AllowAllUp = true;
			}
		}
		#endregion

		#region class ChartControl
		/// <summary>
		/// A white panel that hosts the preview buttons; when form and its chart are set, it also
		/// draws that chart in a centred square.
		/// </summary>
		private class ChartControl : Panel
		{
			internal StiAreaSelectionControl form;

			protected override void OnPaintBackground(PaintEventArgs e)
			{
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				Graphics g = e.Graphics;
				Rectangle rect = this.ClientRectangle;

				g.FillRectangle(Brushes.White, rect);
				if (DesignMode) return;

				if (form != null && form.chart != null)
				{
					// A 512x232 client area gives a 232-pixel square at x 140, y 0.
					int size = Math.Min(rect.Width, rect.Height);
					rect = new Rectangle((rect.Width - size) / 2, (rect.Height - size) / 2, size, size);

					double zoom = form.chart.Report.Info.Zoom; form.chart.Report.Info.Zoom = 1;
					form.chart.DrawChart(e.Graphics, rect, true, false); form.chart.Report.Info.Zoom = zoom;
				} 
			}

			public ChartControl()
			{
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.DoubleBuffer, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
				SetStyle(ControlStyles.UserPaint, true);
			}
		}
		#endregion

		#region Fields
		internal IWindowsFormsEditorService edSvc;
		/// <summary>
		/// Starts as Cancel, so the result is Cancel unless btOk_Click sets OK.
		/// </summary>
		private DialogResult dialogResult = DialogResult.Cancel;
		/// <summary>
		/// The cloned chart from EditValue; OnClick replaces its Area, and EditValue reads it back
		/// through Chart.
		/// </summary>
		private StiChart chart;
		private System.ComponentModel.Container components = null;
		private Button btCancel;
		private Button btOk;
		private ChartControl pnChart;
		private StiGroupLine glButtons;
		#endregion        

		#region Properties

		public DialogResult DialogResult
		{
			get
			{
				return this.dialogResult;
			}
		}

		public StiChart Chart
		{
			get
			{
				return chart;
			}
		}
		#endregion

		#region Methods.Static class
		/// <summary>
		/// Orders area services by Core.Position so the buttons appear in that order.
		/// </summary>
		private class AreaComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				StiArea area1 = x as StiArea;
				StiArea area2 = y as StiArea;
				return area1.Core.Position.CompareTo(area2.Core.Position);
			}
		}
		#endregion

		#region Methods

		public StiAreaSelectionControl() : this(null, null)
		{
		}

		/// <summary>
		/// chart must be set before Build runs, because Build clones it for every preview.
		/// </summary>
		public StiAreaSelectionControl(StiChart chart, IWindowsFormsEditorService edSvc)
		{
			InitializeComponent();

			if (DesignMode) return;
			this.chart = chart;
			this.edSvc = edSvc;
			Build();
			Localize();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.btCancel = new Button();
			this.btOk = new Button();
			this.glButtons = new StiGroupLine();
			this.pnChart = new ChartControl();
			this.glButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btCancel.DialogResult = DialogResult.Cancel;
			this.btCancel.Location = new Point(432, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new EventHandler(this.btCancel_Click);
			// 
			// btOk
			// 
			this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btOk.DialogResult = DialogResult.OK;
			this.btOk.Location = new Point(352, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new EventHandler(this.btOk_Click);
			// 
			// glButtons
			// 
			this.glButtons.BackColor = SystemColors.Control;
			this.glButtons.Controls.AddRange(new Control[] { this.btOk, this.btCancel });
			this.glButtons.Dock = DockStyle.Bottom;
			this.glButtons.Location = new Point(0, 232);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new Size(512, 40);
			this.glButtons.TabIndex = 1;
			// 
			// pnChart
			// 
			this.pnChart.AutoScroll = true;
			this.pnChart.BackColor = SystemColors.Window;
			this.pnChart.Dock = DockStyle.Fill;
			this.pnChart.Name = "pnChart";
			this.pnChart.Size = new Size(512, 232);
			this.pnChart.TabIndex = 0;
			// 
			// StiAreaSelectionControl
			// 
			this.Controls.AddRange(new Control[] { this.pnChart, this.glButtons });
			this.Name = "StiAreaSelectionControl";
			this.Size = new Size(512, 272);
			this.glButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void Localize()
		{
			btOk.Text = StiLocalization.Get("Buttons", "Ok");
			btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		/// <summary>
		/// Replaces the series with two instances of the area's default series type, with shadows
		/// off, then applies the chart style.
		/// </summary>
		private void AddDefaultSeries(StiChart chart)
		{
			Type typeSeries = chart.Area.GetDefaultSeriesType();

			chart.Series.Clear();

			StiSeries series = StiActivator.CreateObject(typeSeries) as StiSeries;
            series.ShowShadow = false;
			chart.Series.Add(series);

			series = StiActivator.CreateObject(typeSeries) as StiSeries;
			chart.Series.Add(series);
            series.ShowShadow = false;

			chart.Series.ApplyStyle(chart.Style);
		}

		private void Build()
		{
			if (DesignMode) return;

			StiServiceContainer container = StiConfig.Services.GetServices(typeof(StiArea));
			StiService[] areas = container.ToArray();
			Array.Sort(areas, new StiAreaSelectionControl.AreaComparer());

			pnChart.Controls.Clear();
		
			int top = 5;
			int left = 5;
			int counter = 0;
			int width = 120;
			int height = width;
			// With the designer width of 512 and a 17-pixel scroll bar, (512 - 17 - 10) / 120
			// gives 4 buttons per row. If this is 0, counter never matches after incrementing, so
			// every button lands in one row.
			int buttonsInLine = (pnChart.Width - SystemInformation.VerticalScrollBarWidth - 10) / width;									

            foreach (StiArea area in areas)
			{
				// Each preview gets its own clone, so previews never share an area or series list.
				StiChart chart1 = this.chart.Clone() as StiChart;

                chart1.Area = (area.Clone() as StiArea);
				AddDefaultSeries(chart1);

				chart1.Legend.Visible = false;
				chart1.SeriesLabels.Visible = false;

				// Axes are switched off so the small preview shows only the plot.
				if (chart1.Area is StiAxisArea)
				{
					((StiAxisArea)chart1.Area).AxisCore.SwitchOff();							
				}

				// Empty brushes let the white button background show through.
				chart1.Brush = new StiEmptyBrush(); 
				chart1.Area.Brush = new StiEmptyBrush();
				

				ChartButton button = new StiAreaSelectionControl.ChartButton();
				button.Left = left;
				button.Top = top;
				button.Width = width - 5;
				button.Height = height - 5;
				button.Tag = chart1;
				button.TextToShow = area.ToString();
                // Pushes the button whose area type matches the chart's current area.
                button.Pushed = this.chart.Area.GetType() == area.GetType();
								
				button.Click += new EventHandler(this.OnClick);
				pnChart.Controls.Add(button);

				left += width;
				counter++;

				// Wraps to the next row after buttonsInLine buttons, moving down by one button
				// height.
				if (counter == buttonsInLine)
				{
					counter = 0;
					left = 5;
					top += height;
				}
			}
		}

		private void OnClick(object sender, EventArgs e)
		{
			StiToolButton toolButton = sender as StiToolButton;
            // Senders without a chart preview in Tag are ignored.
            if ((toolButton == null) || (toolButton.Tag == null)) return;

			if (toolButton.Pushed)
			{
                chart.Area = (((StiChart)toolButton.Tag).Area.Clone() as StiArea);
				chart.Area.Core.ApplyStyle(chart.Style);
				return;
			}
			toolButton.Pushed = true;			
		}

		#endregion

		private void btOk_Click(object sender, EventArgs e)
		{
			// edSvc must be the service passed to the constructor, or closing the drop-down fails.
			dialogResult = DialogResult.OK;
			edSvc.CloseDropDown();
		}

		private void btCancel_Click(object sender, EventArgs e)
		{
			dialogResult = DialogResult.Cancel;
			edSvc.CloseDropDown();
		}
	}
	#endregion
}
