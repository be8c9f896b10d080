/*
 * Lets a designer user choose a chart style from a drop-down of live previews, one per registered
 * style service. StiChartStyleEditor.EditValue clones the edited chart and shows
 * StiChartStyleSelectionControl through the editor service. The control builds one ChartButton per
 * style, each holding its own chart clone with two default series and that style. Clicking a
 * pushed button copies its style into the control's chart. Ok or Cancel sets DialogResult and
 * closes the drop-down, and EditValue then writes the chosen style back to the real chart.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Chart
{
	#region StiChartStyleSelectionControl
	[ToolboxItem(false)]
	public class StiChartStyleSelectionControl : UserControl
	{

		#region Class ChartButton
		/// <summary>
		/// Paints a preview of the StiChart held in Tag, with the style's name in a 24-pixel strip
		/// along the bottom.
		/// </summary>
		private class ChartButton : StiToolButton
		{
			public string TextToShow;

			protected override void OnPaintBackground(PaintEventArgs e)
			{
			}


			/// <summary>
			/// A pressed button gets a darker selection fill and a pushed one the plain selection
			/// fill; both get an outline and return, so hover shading only shows on buttons that
			/// are neither.
			/// </summary>
			private void DrawSelectionBackground(Graphics g, Rectangle rect)
			{
				if (Enabled)
				{					
					if (Pushed || IsPressed)
					{
						if (IsPressed)
						{							
							using (SolidBrush br = new SolidBrush(StiColorUtils.Dark(StiColors.Selected, 50)))
							{
								g.FillRectangle(br, rect);
							}
						}
						else
						{
							g.FillRectangle(StiBrushes.Selected, rect);
						}

						g.DrawRectangle(StiPens.SelectedText, rect);
						return;
					}					
				}

				if (IsMouseOver)
				{
					g.FillRectangle(StiBrushes.Focus,rect);
				}
			}


			/// <summary>
			/// Runs after the chart is drawn so the border sits on top of it: highlighted while
			/// hovered and not pressed, otherwise a plain dark outline.
			/// </summary>
			private void DrawSelectionForeground(Graphics g, Rectangle rect)
			{
				if (!IsPressed && IsMouseOver)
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
				base.OnPaint (e);

				if (this.DesignMode)return;

				// Tag must hold a StiChart with a Report, as Build sets it, because its zoom is
				// read below.
				StiChart chart = Tag as StiChart;
				Rectangle rect = ClientRectangle;
				
				e.Graphics.FillRectangle(Brushes.White, rect);
				
				Rectangle textRect = rect;
				// Example: a 115-pixel-high button keeps 91 pixels for the preview after the
				// caption, and 87 after the 4-pixel trim below.
				textRect.Y = rect.Bottom - 24;
				textRect.Height = 24;
				
				using (StringFormat sf = new StringFormat())
				{
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Near;
					sf.Trimming = StringTrimming.EllipsisCharacter;
					e.Graphics.DrawString(this.TextToShow, Font, SystemBrushes.ControlDarkDark, textRect, sf);
				}
				rect.Height -= 24;				

				rect.Width -= 4;
				rect.Height -= 4;				

				StiShadow.DrawShadow(e.Graphics, rect);
				DrawSelectionBackground(e.Graphics, rect);
				
				// Zoom is forced to 1 so the preview fills its rectangle whatever the report's
				// zoom is, then restored so the report is left as it was.
				double zoom = chart.Report.Info.Zoom;
				chart.Report.Info.Zoom = 1;
				chart.DrawChart(e.Graphics, rect, false);
				chart.Report.Info.Zoom = zoom;

				DrawSelectionForeground(e.Graphics, rect);				
			}

			public ChartButton()
			{				
				SetStyle(ControlStyles.AllPaintingInWmPaint |
							ControlStyles.DoubleBuffer |
							ControlStyles.ResizeRedraw |
							ControlStyles.UserPaint, true);

				// A push button with AllowAllUp can show a pushed state without forcing one button
				// in the group to stay down.
				Style = ToolBarButtonStyle.PushButton;
				AllowAllUp = true;
			}
		}
		#endregion

		#region Class ChartControl
		/// <summary>
		/// Background panel for the buttons; when form and its chart are set it draws that chart in
		/// the largest centred square, e.g. a 512 by 232 area gives a 232 square starting at x 140.
		/// </summary>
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

				if (this.DesignMode)return;
				
				if (form != null && form.chart != null)
				{
					int minSize = Math.Min(rect.Width, rect.Height);
					rect = new Rectangle((rect.Width - minSize) / 2, (rect.Height - minSize) / 2, minSize, minSize);

					double zoom = form.chart.Report.Info.Zoom;
					form.chart.Report.Info.Zoom = 1;
					form.chart.DrawChart(e.Graphics, rect, true);
					form.chart.Report.Info.Zoom = zoom;
				}
			}

			public ChartControl()
			{
				SetStyle
					(
						ControlStyles.AllPaintingInWmPaint |
						ControlStyles.DoubleBuffer |
						ControlStyles.ResizeRedraw |
						ControlStyles.UserPaint, true
					);
			}
		}
		#endregion

		internal StiChart chart;
		internal IWindowsFormsEditorService edSvc;
		/// <summary>
		/// Starts as Cancel, so a drop-down closed without the Ok button reads as cancelled.
		/// </summary>
		internal DialogResult DialogResult = DialogResult.Cancel;

		#region Class StylesComparer
		/// <summary>
		/// Orders style services by their ToString text, the same text shown as each button's
		/// caption.
		/// </summary>
		private class StylesComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				StiChartStyle styleX = x as StiChartStyle;
				StiChartStyle styleY = y as StiChartStyle;

				return styleX.ToString().CompareTo(styleY.ToString());
			}
		}
		#endregion
		
		
		public StiChartStyleSelectionControl()
			: this(null, null)
		{
		}
		
		/// <summary>
		/// Outside design mode Build clones chart, so chart must be non-null here.
		/// </summary>
		public StiChartStyleSelectionControl(StiChart chart, IWindowsFormsEditorService edSvc)
		{
			InitializeComponent();
			this.chart = chart;
			this.edSvc = edSvc;			
			Build();
			if (!DesignMode)Localize();
		}

		#region Components Designer
		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		private void Localize()
		{
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");			
		}

		#region InitializeComponent

		private Button btCancel;
		private Button btOk;
		private ChartControl pnChart;
		private StiGroupLine glButtons;
		
		private void InitializeComponent()
		{
			this.btCancel = new Button();
			this.btOk = new Button();			
			this.glButtons = new StiGroupLine();
			this.pnChart = new ChartControl();
			((Control)this.glButtons).SuspendLayout();
			this.SuspendLayout();
			this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btCancel.DialogResult = DialogResult.Cancel;
			this.btCancel.Location = new Point(432, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new EventHandler(this.btCancel_Click);
			this.btOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btOk.DialogResult = DialogResult.OK;
			this.btOk.Location = new Point(352, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			this.btOk.Click += new EventHandler(this.btOk_Click);			
			((Control)this.glButtons).BackColor = SystemColors.Control;
			Control.ControlCollection controls = ((Control)this.glButtons).Controls;
			Control[] c = new Control[2]
			{
				this.btOk,
				this.btCancel
			};
			controls.AddRange(c);
			((Control)this.glButtons).Dock = DockStyle.Bottom;
			((Control)this.glButtons).Location = new Point(0, 232);
			((Control)this.glButtons).Name = "glButtons";
			((Control)this.glButtons).Size = new Size(512, 40);
			((Control)this.glButtons).TabIndex = 1;
			this.pnChart.AutoScroll = true;
			((Control)this.pnChart).BackColor = SystemColors.Window;
			((Control)this.pnChart).Dock = DockStyle.Fill;
			((Control)this.pnChart).Name = "pnChart";
			((Control)this.pnChart).Size = new Size(512, 232);
			((Control)this.pnChart).TabIndex = 0;
			Control.ControlCollection c2 = this.Controls;
			Control[] c3 = new Control[2]
			{
				this.pnChart,
				this.glButtons
			};
			c2.AddRange(c3);
			this.Name = "StiChartStyleSelectionControl";
			this.Size = new Size(512, 272);
			((Control)this.glButtons).ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Returns false as soon as any series has exactly the area's default series type, and true
		/// for an empty collection.
		/// </summary>
		private bool IsEmptySeries(StiChart chart)
		{
			foreach (StiSeries series in chart.Series)
			{
				if (series.GetType() == chart.Area.GetDefaultSeriesType())return false;
			}
			return true;
		}

		/// <summary>
		/// A click on an already pushed button copies a clone of its preview chart's style into
		/// chart; otherwise the button is only pushed.
		/// </summary>
		private void OnClick(object sender, EventArgs e)
		{
			StiToolButton button = sender as StiToolButton;
			
			if (button == null)return;
			if (button.Tag == null)return;

			if (button.Pushed)
				chart.Style = ((StiChart)button.Tag).Style.Clone() as StiChartStyle;
			else
				button.Pushed = true;
				
		}

		/// <summary>
		/// Replaces all series with two of the area's default type, shadows off, so every preview
		/// shows the same data shape; the styles are then applied from chart.Style.
		/// </summary>
		private void AddDefaultSeries(StiChart chart)
		{
			chart.Series.Clear();
			Type type = chart.Area.GetDefaultSeriesType();

			StiSeries serAdd = StiActivator.CreateObject(type) as StiSeries;
			serAdd.ShowShadow = false;
			chart.Series.Add(serAdd);

			serAdd = StiActivator.CreateObject(type) as StiSeries;
			chart.Series.Add(serAdd);
			serAdd.ShowShadow = false;
			
			chart.ApplyStyleToSeries(chart.Style);
		}

		private void Build()
		{
			if (DesignMode)return;

			StiServiceContainer chartStyleServices = StiConfig.Services.GetServices(typeof(StiChartStyle));
			StiService[] services = chartStyleServices.ToArray();
			Array.Sort(services, new StylesComparer());


			this.pnChart.Controls.Clear();

			int y = 5;
			int x = 0;
			int width = 120;
			int height = width;

			// Columns that fit beside a scrollbar, e.g. (512 - 17 - 10) / 120 = 3; if this is 0, x
			// never returns to 0 and every button stays on one row.
			int countHor = (this.pnChart.Width - SystemInformation.VerticalScrollBarWidth - 10) / width;

			int left = 5;
			foreach (StiService service in services)
			{
				#region Create button
				StiChartStyle style = (StiChartStyle) service;

                // Each button gets its own clone with legend, labels and axes hidden, so previews
                // differ only in style.
                StiChart localChart = this.chart.Clone() as StiChart;
				localChart.Legend.Visible = false;
				localChart.SeriesLabels.Visible = false;
				if (localChart.Area is StiAxisArea)((StiAxisArea)localChart.Area).SwitchOff();

				AddDefaultSeries(localChart);
				
				// The style is assigned as a clone, so the preview does not share the registered
				// service object.
				localChart.Style = style.Clone() as StiChartStyle;
				localChart.ApplyStyle(style);
				
				// Empty brushes let the button's white fill show through the preview.
				localChart.Brush = new StiEmptyBrush();
				localChart.Area.Brush = new StiEmptyBrush();
				
				ChartButton button = new ChartButton();
				button.Left = left;
				button.Top = y;
				// Buttons are 5 pixels smaller than the 120-pixel grid step, leaving a gap between
				// them.
				button.Width = width - 5;
				button.Height = height - 5;
				button.Tag = localChart;
				button.TextToShow = style.ToString();
				// The button for the chart's current style type starts pushed.
				button.Pushed = chart.Style.GetType() == style.GetType();
				button.Click += new EventHandler(OnClick);
				this.pnChart.Controls.Add(button);
				#endregion

				left += width;
				x++;
				if (x == countHor)
				{
					x = 0;
					left = 5;
					y += height;					
				}
			}
		}

		/// <summary>
		/// edSvc must be set, which EditValue does before building this control.
		/// </summary>
		private void btOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			edSvc.CloseDropDown();
		}

		private void btCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			edSvc.CloseDropDown();
		}
	}
	#endregion
	
	public class StiChartStyleEditor : UITypeEditor
	{
		private IWindowsFormsEditorService edSvc;

		/// <summary>
		/// The drop-down is offered only when an instance is being edited, since EditValue reads it
		/// as a StiChart.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;
			
			return base.GetEditStyle(context);
		}

		internal void OnDoubleClick(object sender, EventArgs e)
		{
			edSvc.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			// Value must be a StiChartStyle and context.Instance the StiChart that owns it.
			StiChartStyle currStyle = (StiChartStyle) Value;

			StiChart chart = context.Instance as StiChart;


			edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
			StiServiceContainer chartStyleServices = StiConfig.Services.GetServices(typeof(StiChartStyle));
			// With no registered styles there is nothing to choose, so the value is returned
			// unchanged.
			if (chartStyleServices.Count > 0)
			{
				// The control edits a clone, so previews and clicks leave the real chart untouched
				// until Ok.
				StiChart cloneChart = chart.Clone() as StiChart;
				using (StiChartStyleSelectionControl selectionForm = new StiChartStyleSelectionControl(cloneChart, edSvc))
				{
					// Returns once the drop-down is closed, e.g. by the Ok or Cancel handlers
					// calling CloseDropDown.
					edSvc.DropDownControl(selectionForm);
					if (selectionForm.DialogResult == DialogResult.OK)
					{
						// Only a change of style type is written back and applied to the chart's
						// elements; picking the same type keeps the current style object.
						if (currStyle.GetType() != selectionForm.chart.Style.GetType())
						{
							chart.Style = selectionForm.chart.Style;
							chart.ApplyStyle(chart.Style);
							return chart.Style;
						}
						return chart.Style;
					}
					else
					{
						return chart.Style;
					}
				}
			}
			else
			{
				return Value;
			}
		}
	}
}
