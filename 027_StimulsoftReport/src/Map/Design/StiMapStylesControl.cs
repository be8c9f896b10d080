/*
 * A WinForms user control shows the map styles that a map can use as a scrollable grid of preview
 * tiles, and applies the tile the user clicks to the map. Build collects the report's own map
 * styles and then those in StiOptions.Services.MapStyles. It renders each style's preview with
 * GetIcon and records the tile whose style the map already uses. The panel's paint and mouse
 * handlers share the styles list and the SelectedStyle and MouseOverStyle fields with the nested
 * tile class, which draws each tile. A click writes MapStyle or ComponentStyle onto the map and
 * refreshes the designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Map.Design
{
	[ToolboxItem(false)]
	public class StiMapStylesControl : UserControl
	{
		#region Fields
		private StiMapDesignerForm designerWindow;
		private StiMap map;
		private MapStyleID currentMapStyle;
		/// <summary>
		/// The tile under the pointer, or null when there is none; StiStyleInfo.Draw compares it by
		/// reference to choose the hover look.
		/// </summary>
		private StiStyleInfo MouseOverStyle;
		/// <summary>
		/// The tile whose style the map uses; Draw gives it precedence over the hover tile.
		/// </summary>
		private StiStyleInfo SelectedStyle;

		private List<StiStyleInfo> styles = new List<StiStyleInfo>();
        #endregion
        
		#region Constructor
		public StiMapStylesControl(StiMapDesignerForm designerWindow, StiMap map)
        {
            this.InitializeComponent();

            // In design mode the constructor returns before the map is stored, so Build never runs
            // and the tile list stays empty.
            if (this.DesignMode) return;
			
            this.designerWindow = designerWindow;
            this.map = map;
            this.Localize();
			this.Build();
        }

        private void Localize()
        {
        }
        #endregion

		#region Methods		
		public void UpdateInfo()
		{
            // Heatmap maps get Heatmap and every other map type gets Grouped, then the control
            // repaints.
            this.currentMapStyle = map.MapType == StiMapType.Heatmap ? MapStyleID.Heatmap : MapStyleID.Grouped;

			this.Invalidate();
        }

        private Image GetIcon(StiMapStyle style)
        {
			// The local map shadows the field, so previews are drawn on a sample map and the
			// edited map is left untouched. Its 200 by 100 hundredths of an inch at zoom 1 match
			// the 200 by 100 pixel bitmap.
			var map = Report.Maps.StiMapHelper.GetMapSample();
			map.ClientRectangle = map.Report.Unit.ConvertFromHInches(new RectangleD(0, 0, 200, 100));

			map.Report.Info.Zoom = 1D;
			// FX styles are applied by id through MapStyle; any other style is applied by name
			// through ComponentStyle.
			if (style is StiMapStyleFX) 
				map.MapStyle =((StiMapStyleFX)style).StyleId;
			
			else map.ComponentStyle = style.Name;
			
			var bitmap = new Bitmap(200, 100);
			using (var g = Graphics.FromImage(bitmap))
			{
				var rect = map.GetPaintRectangle(true, true);
				// A named component style is looked up among the report styles. Without one, the
				// built-in style for MapStyle is used. If neither yields a StiMapStyle, the
				// transparent-brush branch or the style background fills the rectangle.
				var mapStyle = !string.IsNullOrEmpty(map.ComponentStyle)
				? map.Report.Styles[map.ComponentStyle] as StiMapStyle : StiMap.GetMapStyle(map.MapStyle);

                if (mapStyle != null)
								    StiDrawing.FillRectangle(g, mapStyle.BackColor, rect.Left, rect.Top, rect.Width, rect.Height);
                else if (map.Brush is StiSolidBrush && ((StiSolidBrush)map.Brush).Color == Color.Transparent &&
					map.Report.Info.FillComponent && map.IsDesigning)
				{
					// Semi-transparent white with alpha 150.
					var color = Color.FromArgb(150, Color.White);
					StiDrawing.FillRectangle(g, color, rect.Left, rect.Top, rect.Width, rect.Height);
				}
				else StiDrawing.FillRectangle(g, map.GetStyleBackground(), rect);
									
				// The engine draws a map through its gdi painter (it named a context painter, which no part holds).
				new StiMapGdiPainter().PaintMap(map, g, rect.ToRectangleF());
			}

			return bitmap;
        }

		private void Build()
		{
			// The tile list is cleared so Build can run again after the style designer adds
			// styles.
			this.styles.Clear();
			var styles = new List<StiMapStyle>();

			styles.AddRange(map.Report.Styles
				.Cast<StiBaseStyle>()
				.OfType<StiMapStyle>());

			styles.AddRange(StiOptions.Services.MapStyles);

			// Layout trace: the first tile sits at (4,4) and x becomes 4+211+2=217. The second
			// sits at (217,4), then x resets to 4 and y becomes 4+130+2=136. This gives two
			// columns.
			int x = 4;
			int y = 4;

			foreach (StiMapStyle style in styles)
            {
                var styleInfo = new StiStyleInfo(this, GetIcon(style), style, x, y);

                if (x == 4)
					        x += styleInfo.Width + 2;
				else
				{
					x = 4;
					y += styleInfo.Height + 2;
				}

				// With a component style set, tiles match it by name; otherwise an FX tile matches
				// by its id. If several match, the last one wins.
				if (!string.IsNullOrEmpty(map.ComponentStyle))
				{
					if (map.ComponentStyle == style.Name)
						this.SelectedStyle = styleInfo;
				}
                else if (style is StiMapStyleFX && ((StiMapStyleFX)style).StyleId == map.MapStyle)
					this.SelectedStyle = styleInfo;
				
				this.styles.Add(styleInfo);
			}
		}

		private void OnAddChartStyleClick(object sender, EventArgs e)
		{
			var designer = map.Report.Designer.DesignerControl as StiDesignerControl;

			// The style designer edits the report's style collection; the tiles are rebuilt only
			// when it closes with OK. Owning it by the designer control keeps the dialog above the
			// designer.
			using (var form = new StiStyleDesigner(map.Report, map.Report.Styles))
			{
				if (designer != null) 
					designer.AddOwnedForm(form);

				if (form.ShowDialog() == DialogResult.OK)
					this.Build();
			}
		}

		private void OnStylesControlPaint(object sender, PaintEventArgs e)
		{
			using (var pen = new Pen(Color.FromArgb(170, 170, 170)))
			{
				pen.DashPattern = new[] {1f, 2f};
				// Dotted vertical line along the control's right edge.
				e.Graphics.DrawLine(pen, this.Width - 1, 0, this.Width - 1, this.Height - 1);
			}
		}

		private void OnStylesPaint(object sender, PaintEventArgs e)
		{
			if (styles == null || styles.Count == 0) return;
			
			Graphics g = e.Graphics;

			using (var font = new Font("Arial", 8))
			{
				foreach (StiStyleInfo info in this.styles) info.Draw(g, font);
			}
		}
        #endregion

		#region Methods.StylesControl
		private void OnStylesMouseDown(object sender, MouseEventArgs e)
		{
			// Only the left button selects a tile.
			if (e.Button != MouseButtons.Left) return;

			foreach (StiStyleInfo style in this.styles)
			{
				// Hit testing shifts the stored unscrolled Y by the vertical scroll value, as Draw
				// does, so these two must be kept in step if either changes.
				var rect = new Rectangle(style.X, style.Y - this.panelStyles.VScrollBar.Value, style.Width, style.Height);
				if (rect.Contains(e.X, e.Y))
				{
					// Clicking the tile that is already selected changes nothing, but the return
					// still ends the search.
					if (this.SelectedStyle != style)
					{
						this.SelectedStyle = style;
						this.panelStyles.Invalidate();
                        if (style.Style is StiMapStyleFX)
                        {
                            // ComponentStyle is cleared because GetIcon and Build check it before
                            // MapStyle, so a leftover name would hide the chosen id.
                            this.map.ComponentStyle = string.Empty;
                            this.map.MapStyle = ((StiMapStyleFX)style.Style).StyleId;
                        }
                        else this.map.ComponentStyle = style.Style.Name;

						// The edited map is repainted so the new style shows at once: the form
						// edits the map in the designer, which shows it (it named a preview
						// control of the form, which the form does not have).
						this.designerWindow.DesignerControl.Refresh();
					}
					
					return;
				}
			}
		}


		/// <summary>
		/// Repaints happen only when the hovered tile changes, not on every move.
		/// </summary>
		private void OnStylesMouseMove(object sender, MouseEventArgs e)
		{
			foreach (StiStyleInfo style in this.styles)
			{
				var rect = new Rectangle(style.X, style.Y - this.panelStyles.VScrollBar.Value, style.Width, style.Height);

				if (rect.Contains(e.X, e.Y))
				{
					if (this.MouseOverStyle != style)
					{
						this.MouseOverStyle = style;
						this.panelStyles.Invalidate();
					}

					return;
				}
			}

			if (this.MouseOverStyle != null)
			{
				this.MouseOverStyle = null;
				this.panelStyles.Invalidate();
			}
		}

		/// <summary>
		/// The pointer leaving the panel clears the hover highlight.
		/// </summary>
		private void OnStylesMouseLeave(object sender, EventArgs e)
		{
			if (this.MouseOverStyle != null)
			{
				this.MouseOverStyle = null;
				this.panelStyles.Invalidate();
			}
		}
		#endregion

		#region Methods.override
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
        }
        #endregion


		#region StiStyleInfo
		/// <summary>
		/// One tile: its position in unscrolled panel coordinates, a fixed 211 by 130 size, the
		/// preview icon and a caption.
		/// </summary>
		class StiStyleInfo
		{
			private StiMapStylesControl Control;

			public Image Icon;
            public StiMapStyle Style;
			public int X;
			public int Y;
			public int Width = 211;
			public int Height = 130;
			private string Text;

			public StiStyleInfo(StiMapStylesControl control, Image icon, StiMapStyle style, int x, int y)
			{
				this.Control = control;
				this.Icon = icon;
                this.Style = style;
				this.X = x;
				this.Y = y;

                // FX styles show their localized name; other styles show their style name.
                if (style is StiMapStyleFX)
                    this.Text = ((StiMapStyleFX)style).LocalizeName;
                else this.Text = style.Name;
			}

			public void Draw(Graphics g, Font font)
			{
				var rect = new Rectangle(this.X, this.Y - this.Control.panelStyles.VScrollBar.Value, this.Width, this.Height);

				if (this == Control.SelectedStyle)
				{
					using (var brush = new SolidBrush(Color.FromArgb(212, 224, 241)))
					{
						g.FillRectangle(brush, rect);
					}

					using (var pen = new Pen(Color.FromArgb(43, 87, 154)))
					{
						g.DrawRectangle(pen, rect);
					}
				}
				else if (this == Control.MouseOverStyle)
				{
					using (var brush = new SolidBrush(Color.FromArgb(212, 224, 241)))
					{
						g.FillRectangle(brush, rect);
					}
				}

				// The icon is drawn at a 6 pixel offset. The light grey frame starts at 5 and
				// measures 211-10=201 by 130-30=100 around it, which leaves the bottom strip for
				// the caption.
				g.DrawImageUnscaled(this.Icon, rect.X + 6, rect.Y + 6);

				using (var pen = new Pen(Color.LightGray))
				{
					g.DrawRectangle(pen, rect.X + 5, rect.Y + 5, rect.Width - 10, rect.Height - 30);
				}

				// The caption box starts 19 pixels above the tile bottom and is 14 high. Text is
				// centred across its 274 pixel width.
				var textRect = new RectangleF(this.X + 3, rect.Bottom - 19, 274, 14);
				using (var format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					g.DrawString(this.Text, font, Brushes.Black, textRect, format);
				}
			}
		}
		#endregion


		#region MapStyleType

		/// <summary>
		/// Kinds of map style that UpdateInfo chooses between by map type.
		/// </summary>
		private enum MapStyleID
        {
            None,
            Heatmap,
            Grouped
        }
		#endregion

		#region Components
		private IContainer components;
		private Stimulsoft.Report.Design.Controls.StiMouseScrollableControl panelStyles;
        #endregion

		#region InitializeComponent
		/// <summary>
		/// This creates panelStyles and wires its handlers. The constructor calls it first because
		/// the handlers and tile drawing read the panel's vertical scroll value.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiMapStylesControl));
			this.panelStyles = new Stimulsoft.Report.Design.Controls.StiMouseScrollableControl();
			this.SuspendLayout();
			// panelStyles
			this.panelStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panelStyles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelStyles.AutoScroll = true;
			this.panelStyles.BackColor = System.Drawing.Color.White;
			this.panelStyles.Font = new System.Drawing.Font("Arial", 8F);
			this.panelStyles.ForeColor = System.Drawing.Color.Black;
			this.panelStyles.Location = new System.Drawing.Point(0, 30);
			this.panelStyles.Name = "panelStyles";
			this.panelStyles.ScrollHeight = 0;
			this.panelStyles.ScrollWidth = 0;
			this.panelStyles.Size = new System.Drawing.Size(576, 468);
			this.panelStyles.TabIndex = 7;
			this.panelStyles.Paint += new System.Windows.Forms.PaintEventHandler(this.OnStylesPaint);
			this.panelStyles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnStylesMouseDown);
			this.panelStyles.MouseLeave += new System.EventHandler(this.OnStylesMouseLeave);
			this.panelStyles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnStylesMouseMove);
			// StiMapStylesControl
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelStyles);
			this.Name = "StiMapStylesControl";
			this.Size = new System.Drawing.Size(580, 500);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnStylesControlPaint);
			this.ResumeLayout(false);

        }
        #endregion
    }
}
