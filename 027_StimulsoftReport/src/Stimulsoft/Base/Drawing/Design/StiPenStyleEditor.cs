/*
 * Lets the user pick a StiPenStyle from a drop-down list and paints a sample of the current style
 * in the property grid. Every enum value becomes one list row, drawn by DrawPenStyle as a line
 * sample in a framed box followed by the localized name. GetMaxWidthOfPenStyles sizes the list
 * from the widest localized name. The same line rules hold in the list and in the property grid:
 * Double draws two thin lines, one pixel above and one below center, and None draws no line.
 */
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Extensions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Stimulsoft.Base.Drawing.Design
{
	public class StiPenStyleEditor : StiUITypeEditor
	{
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var foreground = GetItemForeground(e);
            var background = GetItemBackground(e);

            DrawPenStyle(e, foreground, background);
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            var g = e.Graphics;
            var r = e.Bounds;
            using (var pen = new Pen(StiUX.Foreground, 2))
            {
                var style = StiPenStyle.Solid;

                // A null value is painted as Solid.
                if (e.Value != null)
                    style = (StiPenStyle)e.Value;

                pen.DashStyle = (DashStyle)StiPenUtils.GetPenStyle(style);

                StiDrawing.FillRectangle(g, StiUX.PropertyGridViewBackground, r);

                var y = r.Top + r.Height / 2;
                if (style == StiPenStyle.Double)
                {
                    pen.Width = 1;
                    // Double is drawn as two 1-width lines offset one scaled pixel above and below
                    // the center line.
                    g.DrawLine(pen, 2, y - StiScaleUI.I1, r.Width, y - StiScaleUI.I1);
                    g.DrawLine(pen, 2, y + StiScaleUI.I1, r.Width, y + StiScaleUI.I1);
                }
                else if(style != StiPenStyle.None)
                {
                    g.DrawLine(pen, 2, y, r.Width, y);
                }
            }

        }

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null) 
				return null;

			// Cancel is not used here. EditValue returns whatever row is selected when the
			// drop-down closes, and the row starts on the current value.
			Editor = GetEditor(provider);

            var values = Enum.GetValues(typeof(StiPenStyle));

			var currentValue = StiPenStyle.Solid;

			if (value != null)
				currentValue = (StiPenStyle)value;

            using (var listBox = new DoubleBufferedListBox(this))
            {
                using (var g1 = Graphics.FromHwnd(listBox.Handle))
                {
                    using (var font1 = new Font("Arial", 8))
                    {
                        listBox.Width = this.GetMaxWidthOfPenStyles(g1, font1);
                        
                        for (int index = 0; index < values.Length; index++)
                        {
                            listBox.Items.Add(((StiPenStyle)values.GetValue(index)).ToString());
                        }

                        // Height is capped at 300 scaled pixels, so a long enum list scrolls.
                        listBox.Height = Math.Min(StiScaleUI.YYI(300), listBox.ItemHeight * values.Length);
                        // The enum's numeric value is used as the row position. This relies on the
                        // StiPenStyle values running 0, 1, 2 in declared order, the same order
                        // Enum.GetValues lists them.
                        listBox.SelectedIndex = (int)currentValue;

                        listBox.DrawItem += this.ListBox_DrawItem;
                        listBox.DoubleClick += ListBox_DoubleClick;
                        listBox.Click += ListBox_DoubleClick;
                        listBox.MouseMove += ListBox_MouseMove;
                        listBox.MouseLeave += ListBox_MouseLeave;

                        Editor.DropDownControl(listBox);

                        // The list box, graphics and font are disposed after this value is read,
                        // because the return leaves each using block.
                        return (StiPenStyle)values.GetValue(listBox.SelectedIndex);
                    }
                }
            }
        }

	    private int GetMaxWidthOfPenStyles(Graphics g, Font font)
	    {
	        var values = Enum.GetValues(typeof(StiPenStyle));
	        
            var maxWidth = 0;

	        for (int index = 0; index < values.Length; index++)
	        {
	            var valueName = ((StiPenStyle)values.GetValue(index)).ToString();

	            // A localized name is used when one exists under "StiPenStyle" plus the enum name;
	            // otherwise the enum name itself is measured.
	            var localizedString = StiLocalization.Get("PropertyEnum", "StiPenStyle" + valueName);
	            if (localizedString != null)
	                valueName = localizedString;
	            
	            var weight = (int)g.MeasureString(valueName, font).Width;
	            maxWidth = Math.Max(maxWidth, weight);
            }

	        // Extra room is left for the line sample: 60 pixels times the horizontal scale. For
	        // example, a widest name of 40 at scale 1.5 gives 40 + 90 = 130.
	        return maxWidth + (int)Math.Ceiling(60 * StiScaleUI.X);
	    }

        private void DrawPenStyle(DrawItemEventArgs e, Color foreground, Color background)
        {
            if (e.Index < 0) return;

            var g = e.Graphics;
            var r = e.Bounds;

            // The frame around the line sample is 52 scaled pixels wide, inset 2 from the left and
            // 4 from the top and bottom. It is computed before the width is trimmed below.
            var lineRect = new Rectangle(r.X + StiScaleUI.I2, r.Y + StiScaleUI.I4, StiScaleUI.I(52), r.Height - StiScaleUI.I8);
		    // Trims one pixel off the right edge of the filled background.
		    r.Width -= 1;

            StiDrawing.FillRectangle(g, background, r);
            
            var values = Enum.GetValues(typeof(StiPenStyle));
            using (var pen = new Pen(foreground, 2))
            {
                var style = StiPenStyle.Solid;

                if (e.Index != -1)
                    style = (StiPenStyle)values.GetValue(e.Index);

                pen.DashStyle = (DashStyle)StiPenUtils.GetPenStyle(style);
                var y = r.Top + r.Height / 2;
                if (style == StiPenStyle.Double)
                {
                    pen.Width = StiScaleUI.I1;
                    g.DrawLine(pen, StiScaleUI.I2, y - StiScaleUI.I1, StiScaleUI.I(54), y - StiScaleUI.I1);
                    g.DrawLine(pen, StiScaleUI.I2, y + StiScaleUI.I1, StiScaleUI.I(54), y + StiScaleUI.I1);
                }
                else if (style != StiPenStyle.None)
                {
                    g.DrawLine(pen, (int)Math.Ceiling(2 * StiScaleUI.X), y, (int)Math.Ceiling(54 * StiScaleUI.X), y);
                }
            }
            
            // The frame is drawn after the line, so it sits on top of the sample.
            StiButtonHelper.DrawButtonBorder(g, lineRect, foreground, false);

            using (var font = new Font("Arial", 8))
            {
                using (var sf = new StringFormat())
                {
                    using (var brush = new SolidBrush(foreground))
                    {
                        sf.LineAlignment = StringAlignment.Center;
                        sf.FormatFlags = StringFormatFlags.NoWrap;
                        sf.Trimming = StringTrimming.EllipsisWord;

                        var valueName = ((StiPenStyle)values.GetValue(e.Index)).ToString();

                        var localizedString = StiLocalization.Get("PropertyEnum", "StiPenStyle" + valueName);
                        if (localizedString != null)
                            valueName = localizedString;

                        // Text starts at 55 scaled pixels, just right of the sample. It is
                        // centered vertically and trimmed at a word with an ellipsis if too long.
                        var rect = new Rectangle(StiScaleUI.I(55), r.Top + StiScaleUI.I4, r.Width - StiScaleUI.I18, r.Height - StiScaleUI.I8);
                        g.DrawString(valueName, font, brush, rect, sf);
                    }
                }
            }
        }
    }
}
