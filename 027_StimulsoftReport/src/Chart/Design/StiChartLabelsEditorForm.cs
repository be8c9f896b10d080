/*
 * Presents every enabled labels style that the chart's area accepts as a button holding a rendered
 * preview, so the user can pick a labels type for a series or for the whole chart. The preview
 * buttons are rendered from a stripped-down copy of the chart. Hovering a button applies a copy of
 * its labels to the live chart, and leaving restores the current selection. Clicking makes that
 * style the selection. The constructor records the original labels and the series'
 * ShowSeriesLabels; OK saves an undo step and commits, while any other close puts the saved labels
 * back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.PropertyGrid;
using StiControls = Stimulsoft.Controls;

namespace Stimulsoft.Report.Chart.Design
{
	public class StiChartLabelsEditorForm : StiInplaceToolForm
	{
		#region StiLabelPicture
		/// <summary>
		/// Radio button showing a preview image and a style name; its Tag holds the labels instance
		/// it stands for, and Editor must be set before any mouse event reaches it.
		/// </summary>
		private class StiLabelPicture : RadioButton, IStiVisualThemeControl
		{
			#region IStiVisualThemeControl
			public virtual void RefreshThemeColors()
			{

			}
			#endregion

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public StiChartLabelsEditorForm Editor { get; set; }

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public bool IsMouseOver { get; set; }

			protected override void OnPaint(PaintEventArgs e)
			{
                base.OnPaint(e);

                var g = e.Graphics;
                var rect = ClientRectangle;
				StiDrawing.FillRectangle(g, StiUX.BackgroundDark, rect);

                if (IsMouseOver)
                {
                    StiButtonHelper.DrawButtonBackground(g, rect, StiUX.ButtonBackgroundMouseOver);

                    if (Checked)
                        StiButtonHelper.DrawButtonBorder(g, rect, StiUX.ButtonBorderChecked);
                }
                else if (Checked)
                {
                    StiButtonHelper.DrawButtonBorder(g, rect, StiUX.ButtonBorderChecked);
                }

                rect = ClientRectangle;
                // The bitmap is rendered at twice ImageWidth and drawn at half size; x centres it
                // horizontally and also serves as the top margin, e.g. a 200-wide button with a
                // 376-wide bitmap gives x = (200 - 188) / 2 = 6.
                int x = (rect.Width - Image.Width / 2) / 2;
                var imageRect = new Rectangle(x, x, Image.Width / 2, Image.Height / 2);
                g.DrawImage(Image, imageRect);
                g.DrawRectangle(Pens.LightGray, imageRect);

                // The caption band starts 20 scaled pixels above the bottom and is 24 tall.
                var stringRect = new Rectangle(rect.X, rect.Bottom - StiScaleUI.I(20), rect.Width, StiScaleUI.I(24));
                using (SolidBrush brush = new SolidBrush(ForeColor))
                {
                    using (var format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        g.DrawString(Text, Font, brush, stringRect, format);
                    }
                }
            }
			
			protected override void OnClick(EventArgs e)
			{
				base.OnClick(e);
				Checked = true;

				// The Tag instance itself becomes the selection and is loaded and assigned to the
				// chart by ApplyLabels.
				Editor.SelectedLabels = Tag as StiSeriesLabels;
				Editor.ApplyLabels(Editor.SelectedLabels);
			}
			
			protected override void OnMouseEnter(EventArgs e)
			{
				base.OnMouseEnter(e);
				IsMouseOver = true;

				// Hover works on a clone so the preview does not change the Tag instance that a
				// later click would select.
				var labels = ((StiSeriesLabels)Tag).Clone() as StiSeriesLabels;
				Editor.ApplyLabels(labels);
				Invalidate();
			}
			
			protected override void OnMouseLeave(EventArgs e)
			{
				base.OnMouseLeave(e);
				IsMouseOver = false;
				Editor.ApplyLabels(Editor.SelectedLabels);
                Invalidate();
            }


		}
		#endregion

		#region Properties
		private StiChart Chart { get; set; }

		private StiSeries Series { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal StiSeriesLabels Labels
		{
			get
			{
				// When a series was given, the labels are read and written on that series;
				// otherwise they are read and written on the chart.
				return (Series != null ? Series.SeriesLabels : Chart.Labels) as StiSeriesLabels;
			}
			set
			{
				if (Series != null)
					Series.SeriesLabels = value;
				else
					Chart.Labels = value;
			}
		}

		private StiSeriesLabels SavedLabels { get; set; }

		private StiSeriesLabels SelectedLabels { get; set; }

		private StiShowSeriesLabels SavedShowSeriesLabels { get; set; }

		private StiReport Report => Chart?.Report;

		private StiDesignerControl Designer { get; set; }

		private StiReportPropertyGrid PropertyGrid => StiPropertiesPanelHelper.GetPropertyGrid(Designer);

		/// <summary>
		/// Button and image sizes all derive from the panel width, e.g. ButtonWidth 200 gives
		/// height 130 and a 188 by 105 image at scale 1.
		/// </summary>
		private int ButtonWidth => panelItems.Width - SystemInformation.VerticalScrollBarWidth - StiScaleUI.I8;

		private int ButtonHeight => ButtonWidth - StiScaleUI.I(70);

        private int ImageWidth => ButtonWidth - StiScaleUI.I12;

        private int ImageHeight => ButtonWidth - StiScaleUI.I(95);
        #endregion

        public override void RefreshThemeColors()
        {
            panelItems.Invalidate();
        }

        public override void Localize()
		{
            Text = Loc.GetMain("SeriesLabels");
			buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
			buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
			
			foreach (RadioButton button in panelItems.Controls)
			{
				button.Text = (button.Tag as StiSeriesLabels).ServiceName;
			}

			StiPropertiesPanelService.SetDisplayValue(Designer, Loc.Get("Chart", "Labels"));
		}

		/// <summary>
		/// The current labels are serialized before they are replaced, so shared settings carry
		/// over to the new style type. Label conditions are cleared only when a new selection is
		/// accepted with OK.
		/// </summary>
		private void ApplyLabels(StiSeriesLabels labels)
		{
			var jObject = Labels.SaveToJsonObject(StiJsonSaveMode.Report);
			labels.Chart = Chart;
			labels.LoadFromJsonObject(jObject);

			Labels = labels;
			// Style is reapplied to the series after the swap, then the designer redraws the
			// chart.
			Chart.Series.ApplyStyle(Chart.Style);
			UpdateSample();
		}

		#region Methods
		/// <summary>
		/// Renders previews from a clone with constant lines, strips, axes, legend, series labels,
		/// title, table and backgrounds removed and default series added, so the real chart is
		/// never altered here.
		/// </summary>
		internal void Build()
		{
			var chart = (StiChart)Chart.Clone();
			chart.ConstantLines.Clear();
			chart.Strips.Clear();
			var area = chart.Area as StiAxisArea;
			if (area != null)
			{
				area.XAxis.Visible = false;
				area.YAxis.Visible = false;
				area.YRightAxis.Visible = false;
				area.XTopAxis.Visible = false;
			}

			chart.Legend.Visible = false;
			chart.SeriesLabels.Visible = false;
			chart.Title.Visible = false;
			chart.Table.Visible = false;
			chart.Brush = new StiEmptyBrush();
			chart.Area.Brush = new StiEmptyBrush();

			AddDefaultSeries(chart);
						
			var list = new List<StiSeriesLabels>();
			// Only enabled labels services that the area's core accepts are offered.
			foreach (var service in StiOptions.Services.ChartSerieLabels.Where(s => s.ServiceEnabled))
			{
				if (chart.Area.Core.CheckInLabelsTypes(service.GetType()))
				{
					list.Add(service);
				}
			}

			int x = StiScaleUI.I4;
			int y = StiScaleUI.I2;
			StiLabelPicture selectedPicture = null;
			var selectedType = Labels.GetType();
			int indexer = 0;

			foreach (var service in list)
			{
				if (chart.Area.Core.CheckInLabelsTypes(service.GetType()))
				{
					// Each service is cloned onto the preview chart so the service instance itself
					// keeps its settings.
					chart.SeriesLabels = (StiSeriesLabels)service.Clone();
					chart.Core.ApplyStyle(chart.Style);
                    var rect = new RectangleF(0, 0, ImageWidth * 2, ImageHeight * 2);
					var imagePreview = new Bitmap(ImageWidth * 2, ImageHeight * 2);
                    
					using (var g = Graphics.FromImage(imagePreview))
					{
						// Zoom is forced to 1 while drawing so the bitmap is rendered unscaled,
						// and restored afterwards.
						var zoom = chart.Report.Info.Zoom;
						chart.Report.Info.Zoom = 1;

                        chart.DrawChart(g, rect, false, false);

                        chart.Report.Info.Zoom = zoom;
					}

                    var labelPicture = new StiLabelPicture
					{
						Editor = this,
						Tag = service.Clone(),
						Text = service.ServiceName,
						Left = x,
						Top = y,
						Width = ButtonWidth,
						Height = ButtonHeight,						
						Image = imagePreview
                    };

					panelItems.Controls.Add(labelPicture);

					// The button whose labels type equals the chart's current labels type starts
					// checked.
					if (selectedType == service.GetType())
					{
						selectedPicture = labelPicture;
					}
					
					y += ButtonHeight + StiScaleUI.I4;
					indexer++;
				}
			}

			if (selectedPicture != null)
				selectedPicture.Checked = true;

			panelItems.Invalidate();
		}

		/// <summary>
		/// Uses the type of the first existing series, or the area's default type when there are
		/// none, and adds two shadowless series of it, or one for a funnel series.
		/// </summary>
		private void AddDefaultSeries(StiChart chart)
		{
			var seriesType = chart.Series.Count > 0 ? chart.Series[0].GetType() : chart.Area.GetDefaultSeriesType();

			chart.Series.Clear();
			var series = (StiSeries) StiActivator.CreateObject(seriesType);
			series.ShowShadow = false;
			chart.Series.Add(series);

			if (!(series is StiFunnelSeries))
			{
				series = (StiSeries)StiActivator.CreateObject(seriesType);
				chart.Series.Add(series);
				series.ShowShadow = false;
			}

			chart.Series.ApplyStyle(chart.Style);
		}

		private void UpdateSample()
		{
			Report.Designer.Invalidate(Chart);
		}
		#endregion

		#region Handlers
		private void PanelItems_MouseLeave(object sender, EventArgs e)
		{
			ApplyLabels(this.SelectedLabels);
		}
		
		/// <summary>
		/// The shared lock and IsFormClosed guard let the restore run only once. Refresh unlocking
		/// and display reset happen before the guard, so they run on every call.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);

			lock (StiInplaceEditorForm.FormClosingObject)
			{
				StiPropertiesPanelService.SetDisplayValue(Designer, null);
				StiPropertiesPanelService.UnlockRefreshing(Designer);

				if (this.IsFormClosed) return;
				this.IsFormClosed = true;

				// Any close not marked OK, including Escape, restores the labels recorded at
				// construction.
				if (DialogResult != DialogResult.OK)
					Labels = SavedLabels;

				// ShowSeriesLabels is put back whether or not the edit was accepted, since the
				// constructor forced it to FromSeries.
				if (Series != null)
					Series.ShowSeriesLabels = SavedShowSeriesLabels;

				PropertyGrid.SelectedObject = (object)Series ?? Chart;
			}
		}

		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void This_OkClick(object sender, EventArgs e)
		{
			// Saved labels are put back first so the undo step records the state before the edit,
			// and then the selection is reapplied.
			Labels = SavedLabels;
            Designer.UndoRedoSave(Loc.GetMain("Labels"), true);

            Labels = SelectedLabels;
			// Reference comparison: if no button was clicked, SelectedLabels is still the original
			// object and the conditions are kept.
			if (SelectedLabels != SavedLabels)
				Chart.SeriesLabelsConditions.Clear();
			this.Close();
		}

		private void This_CancelClick(object sender, EventArgs e)
		{
			this.Close();
		}

		private void This_Load(object sender, EventArgs e)
		{
			// One-shot 200 ms timer that disposes itself and then scrolls the checked button into
			// view.
			var timer = new Timer { Interval = 200 };
			timer.Tick += (a, b) =>
			{
				timer.Stop();
				timer.Dispose();
				var control = panelItems.Controls.Cast<Control>().FirstOrDefault(c => c is StiLabelPicture && ((StiLabelPicture)c).Checked);
				if (control != null)
				{
					panelItems.ScrollControlIntoView(control);
				}
			};
			timer.Start();
		}
		#endregion

		#region Component Designer generated code
		#region Fields
		private System.ComponentModel.IContainer components;

		private StiControls.StiButtonPanel stiGroupLine1;
		private StiControls.StiButton buttonCancel;
		private StiControls.StiButton buttonOk;

		private StiControls.StiPanelBox panelContainer;
		private ScrollableControl panelItems;
		private StiControls.StiToolButton separatorButtons;
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Initialize
		private void InitializeComponent()
		{
            this.buttonOk = new StiControls.StiButton();
            this.buttonCancel = new StiControls.StiButton();
            this.stiGroupLine1 = new StiControls.StiButtonPanel();
            this.panelItems = new ScrollableControl();
            this.panelContainer = new StiControls.StiPanelBox();
            this.separatorButtons = new StiControls.StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(168, 24);
            this.buttonOk.Margin = new Padding(6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(150, 52);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(334, 24);
            this.buttonCancel.Margin = new Padding(6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(150, 52);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            this.stiGroupLine1.Controls.Add((Control) this.buttonOk);
            this.stiGroupLine1.Controls.Add((Control) this.separatorButtons);
            this.stiGroupLine1.Controls.Add((Control) this.buttonCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.Location = new Point(0, 756);
            this.stiGroupLine1.Margin = new Padding(6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(508, 100);
            this.stiGroupLine1.TabIndex = 1;
            this.panelItems.AllowDrop = true;
            this.panelItems.AutoScroll = true;
            this.panelItems.Dock = DockStyle.Fill;
            this.panelItems.Location = new Point(12, 12);
            this.panelItems.Margin = new Padding(6, 6, 6, 0);
            this.panelItems.Name = "panelItems";
            this.panelItems.Size = new Size(436, 684);
            this.panelItems.TabIndex = 1;
            this.panelContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelContainer.Controls.Add((Control) this.panelItems);
            this.panelContainer.Location = new Point(24, 23);
            this.panelContainer.Margin = new Padding(4);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new Padding(12);
            this.panelContainer.Size = new Size(460, 708);
            this.panelContainer.TabIndex = 0;
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(318, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(16, 52);
            this.separatorButtons.Style = StiControls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            this.AcceptButton = (IButtonControl) this.buttonOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(12f, 25f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = (IButtonControl) this.buttonCancel;
            this.ClientSize = new Size(508, 856);
            this.Controls.Add((Control) this.panelContainer);
            this.Controls.Add((Control) this.stiGroupLine1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(6);
            this.MinimumSize = new Size(396, 648);
            this.Name = "StiChartLabelsEditorForm";
            this.Text = "Labels";
            this.Load += new EventHandler(this.This_Load);
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion
		#endregion

		#region Constructors
		/// <summary>
		/// Chart and Series must be set before Designer and Build, because Report and Labels read
		/// them. LockRefreshing here is paired with UnlockRefreshing in OnFormClosed.
		/// </summary>
		public StiChartLabelsEditorForm(StiChart chart, StiSeries series)
		{
			StiFormExt.InitializeNetCoreFont(this);
			this.DoubleBuffered = true;
			InitializeComponent();

			if (DesignMode) return;

			Chart = chart;
			Series = series;
			Designer = Report?.Designer?.DesignerControl as StiDesignerControl;
			StiPropertiesPanelService.LockRefreshing(Designer);

			Build();
			Localize();

			// At this point SelectedLabels and SavedLabels are the same object, which OK relies on
			// to detect whether anything was picked.
			SelectedLabels = series != null ? (StiSeriesLabels)series.SeriesLabels : (StiSeriesLabels)chart.SeriesLabels;
			SavedLabels = Labels;

			if (Series != null)
			{
				SavedShowSeriesLabels = Series.ShowSeriesLabels;
				// FromSeries is set while editing so the series' own labels appear in the chart
				// being edited.
				series.ShowSeriesLabels = StiShowSeriesLabels.FromSeries;
			}

			ShowIcon = false;
		}
		#endregion
	}
}
