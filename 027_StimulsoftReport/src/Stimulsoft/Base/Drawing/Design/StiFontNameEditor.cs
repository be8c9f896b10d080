/*
 * Shows every installed font family in a drop-down list and returns the name of the family the
 * user clicks. EditValue treats the edited instance as a Font and preselects the list entry whose
 * family name matches. It then waits for the drop-down; a click clears the inherited Cancel flag
 * and closes the list. The result is the chosen family's culture-specific name, or the original
 * value when the list closes without a click.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using Stimulsoft.Base.Extensions;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Collections.Generic;

namespace Stimulsoft.Base.Drawing.Design
{
	public class StiFontNameEditor : StiUITypeEditor
	{
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var bounds = e.Bounds;
            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];
            var g = e.Graphics;

            var fontFamily = item as FontFamily;
            
            var foreground = this.GetItemForeground(e);
            var background = this.GetItemBackground(e);
            
            // The background is filled for every row. Text is drawn only for FontFamily items.
            StiDrawing.FillRectangle(g, background, bounds);

            if (fontFamily == null)
                return;

            using (var font = new Font("Arial", 8))
            {
                bounds.Inflate(-StiScaleUI.I4, 0);
                var flags = TextFormatFlags.EndEllipsis;

                TextRenderer.DrawText(g, fontFamily.GetNameByCultureSetting(), font, bounds, foreground, flags);
            }
        }

		protected override void ListBox_DoubleClick(object sender, EventArgs e)
		{
			Cancel = false;
			Editor.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null) 
				return null;

			// Only a click resets this flag, so closing the drop-down any other way keeps the
			// original value.
			Cancel = true;
			Editor = GetEditor(provider);

			object instance = context.Instance;

			var listBox = new DoubleBufferedListBox(this);

			var font = instance as Font;

            listBox.Items.AddRange(FontFamily.Families);
            var fontFamily = FontFamily.Families.FirstOrDefault(f => f.Name == font.FontFamily.Name);
			listBox.Width = GetTotalWidth(listBox);
			listBox.Height = GetTotalHeight(listBox);
            // When no family matches, FirstOrDefault yields null and IndexOf returns -1, which
            // leaves the list unselected.
            listBox.SelectedIndex = FontFamily.Families.ToList().IndexOf(fontFamily);
			
			listBox.DoubleClick += ListBox_DoubleClick;
			listBox.Click += ListBox_DoubleClick;
			listBox.MeasureItem += ListBox_MeasureItem;
			listBox.MouseMove += ListBox_MouseMove;
			listBox.MouseLeave += ListBox_MouseLeave;

			Editor.DropDownControl(listBox);

			if (Cancel)
				return value;

            var selected = listBox.SelectedItem as FontFamily;
			return selected.GetNameByCultureSetting();
		}

        private int GetTotalWidth(ListBox listBox)
		{
			// The width never drops below six cells plus gaps. If the widest entry is wider, the
			// scrollbar width and a 4-pixel margin are added to it.
			var minWidth = (CellSize + CellStep) * 6 + CellStep;

			// Widths are measured from each item's ToString text in the list's own font, not from
			// the culture-specific names that are drawn.
			var mostWidth = listBox.Items.Cast<object>()
                 .Select(i => i.ToString())
                 .Cast<string>()
                 .Select(i => TextRenderer.MeasureText(i, listBox.Font).Width)
                 .Max();

			if (mostWidth > minWidth)
				return mostWidth + SystemInformation.VerticalScrollBarWidth + StiScaleUI.I4;

			return minWidth;
		}

		private int GetTotalHeight(ListBox listBox)
		{
			// The list shows at most 15 rows before scrolling.
			return Math.Min(listBox.Items.Count, 15) * listBox.ItemHeight;
		}
	}
}
