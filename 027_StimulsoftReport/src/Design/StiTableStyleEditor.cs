/*
 * Draws table style previews for style pickers, a three-band swatch for the property grid and a
 * gridded sample for list items, and fills the picker with only the report's table styles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System.Drawing.Design;

namespace Stimulsoft.Report.Design
{
	public class StiTableStyleEditor : StiBaseStyleEditor
	{
		#region Methods
        public override void PaintValue(PaintValueEventArgs e)
        {
            // The value is a style name looked up in the component's report; nothing is drawn
            // without a component, a report or a matching style.
            if (e.Value == null) return;            
            string value = e.Value as string;

            var comp = e.Context.Instance as StiComponent;
            if (comp == null || comp.Report == null) return;

            StiBaseStyle style = comp.Report.Styles[value];

            if (style != null)
                DrawStyleAsPaintValue(e.Graphics, e.Bounds, style);
        }

		protected override void DrawStyleAsPaintValue(Graphics g, Rectangle rect, StiBaseStyle style)
		{
			StiTableStyle tableStyle = style as StiTableStyle;

            if (tableStyle != null)
            {
				// Header and footer each take a fifth of the height and data the rest: a 16-pixel
				// rect gives 3, 10 and 3.
				int height = rect.Height / 5;
				Rectangle headerRect = new Rectangle(rect.X, rect.Y, rect.Width, height);
				Rectangle footerRect = new Rectangle(rect.X, rect.Bottom - height, rect.Width, height);
				Rectangle dataRect = new Rectangle(rect.X, headerRect.Bottom, rect.Width, footerRect.Top - headerRect.Bottom);

				StiDrawing.FillRectangle(g, tableStyle.HeaderColor, headerRect);
				StiDrawing.FillRectangle(g, tableStyle.DataColor, dataRect);
				StiDrawing.FillRectangle(g, tableStyle.FooterColor, footerRect);
            }
		}

		protected override void DrawStyleAsItem(Graphics g, Rectangle rect, StiBaseStyle baseStyle)
		{
			StiTableStyle tableStyle = baseStyle as StiTableStyle;

			// gr is the cell size. Height is cut to 5 cells and width to whole cells: a 43 by 22
			// rect gives gr 4, height 20, gw 10 and width 40.
			int gr = rect.Height / 5;
			if (gr * 5 > rect.Height) gr--;
			rect.Height = gr * 5;		
			int gw = rect.Width / gr;
			rect.Width = gr * gw;

			StiDrawing.FillRectangle(g, GetColor(tableStyle.DataColor), rect);
			
			using (Pen pen = new Pen(GetColor(tableStyle.GridColor), (float)(1 * Stimulsoft.Base.StiScaleUI.Factor)))
			{
				// Six horizontal lines bound the five rows, and gw + 1 vertical lines bound the
				// columns.
				for (int index = 0; index < 6; index++)
					g.DrawLine(pen, rect.X, rect.Y + gr * index, rect.Right, rect.Y + gr * index);

				for (int index = 0; index <= gw; index++)
					g.DrawLine(pen, rect.X + gr * index, rect.Y, rect.X + gr * index, rect.Bottom);
			}

			// Header and footer rows are filled after the grid, covering its lines in the top and
			// bottom rows.
			StiDrawing.FillRectangle(g, GetColor(tableStyle.HeaderColor), new Rectangle(rect.X, rect.Y, rect.Width, gr));
			StiDrawing.FillRectangle(g, GetColor(tableStyle.FooterColor), new Rectangle(rect.X, rect.Bottom - gr, rect.Width, gr));
		}
		
		private Color GetColor(Color color)
		{
			// Pure white becomes white at alpha 180, letting what lies beneath show through.
			return color == Color.White ? Color.FromArgb(180, 255, 255, 255) : color;
		}

		/// <summary>
		/// Keeps only table styles, in report order.
		/// </summary>
		protected override void FillStyles()
		{
			Styles = new List<StiBaseStyle>();
            
			foreach (StiBaseStyle style in Component.Report.Styles)
			{
				if (style is StiTableStyle)
					Styles.Add(style);
			}
		}
		#endregion
	}
}
