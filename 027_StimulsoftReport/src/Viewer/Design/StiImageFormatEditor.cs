/*
 * Offers nine GDI+ image formats in a drop-down list for a property grid value and returns the
 * ImageFormat picked. EditValue pairs each format with its name and fills the list with the names.
 * It sizes the list with MeasureAllItems, attaches the inherited list handlers, preselects the
 * current value and opens the list through the editor service. When the list closes, the selected
 * name is mapped back to its format. The same MeasureItem overloads supply the owner-draw row
 * heights, so the box size matches the sum of its rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Utilities;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Viewer.Design
{
    /// <summary>
    /// Specifies an editor for an image format. 
    /// </summary>
    public class StiImageFormatEditor : StiUITypeEditor
    {
        #region ListBox
        /// <summary>
        /// Occurs when a list box item need to measure.
        /// </summary>
        /// <param name="sender">The sender of event to measure.</param>
        /// <param name="e">The System.Windows.Forms.MeasureItemEventArgs that contains event data.</param>
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Index -1 has no item to measure.
            if (e.Index == -1) return;

            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];

            var measuredSize = MeasureItem(listBox, item);
            e.ItemHeight = measuredSize.Height;
        }
        #endregion

        #region Methods
        #region UITypeEditor
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            var component = this.GetComponent(context);
            if (component == null)
                return null;

            // Cancel is reset so that a cancel from an earlier edit is not carried into this one.
            this.Cancel = false;
            this.Editor = this.GetEditor(provider);

            var listBox = new DoubleBufferedListBox(this);

            // Each entry keeps the ImageFormat as Key and its name (for example "Png") as Value;
            // the list shows only the names.
            var imageFormats = new[]
            {
                ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Tiff,
                ImageFormat.Emf, ImageFormat.Wmf, ImageFormat.Icon, ImageFormat.MemoryBmp,
            }.Select(i => new DictionaryEntry(i, i.ToString()));

            listBox.Items.AddRange(imageFormats.Select(c => c.Value).ToArray());

            // Width is the widest item and height the sum of the item heights, so all nine rows
            // fit without scrolling.
            listBox.Size = MeasureAllItems(listBox);

            listBox.DoubleClick += ListBox_DoubleClick;
            
            // For OS, Linux
            listBox.Click += ListBox_DoubleClick;
            
            listBox.DrawItem += ListBox_DrawItem;
            listBox.MeasureItem += ListBox_MeasureItem;

            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            var selectedValue = value as ImageFormat;
            
            // Key is typed object, so == compares references: only the same ImageFormat instances
            // as those listed are matched, and a null or unmatched value leaves nothing
            // preselected.
            listBox.SelectedIndex = imageFormats.IndexOf(c => c.Key == selectedValue);

            this.Editor.DropDownControl(listBox);

            // When the drop-down closes with Cancel set, the incoming value is returned unchanged.
            if (this.Cancel)
                return value;

            var selectedItem = listBox.SelectedItem as string;
            // With no selection or an unmatched name, FirstOrDefault yields a default
            // DictionaryEntry whose Key is null, so null is returned.
            return imageFormats.FirstOrDefault(f => f.Value as string == selectedItem).Key;
        }

        /// <summary>
        /// Uses the fixed Arial 8 font, which the per-item overload also uses, so the total agrees
        /// with the heights reported by ListBox_MeasureItem.
        /// </summary>
        private Size MeasureAllItems(ListBox listBox)
        {
            int totalHeight = 0;
            int maxWidth = 0;

            using (var g = Graphics.FromHwnd(listBox.Handle))
            using (var font = new Font("Arial", 8f))
            {
                foreach (var item in listBox.Items)
                {
                    var measuredSize = MeasureItem(item, g, font);

                    totalHeight += measuredSize.Height;
                    maxWidth = Math.Max(maxWidth, measuredSize.Width);
                }
            }

            return new Size(maxWidth, totalHeight);
        }

        /// <summary>
        /// Creates its own Graphics and font for a single item, disposing both afterwards.
        /// </summary>
        private static Size MeasureItem(ListBox listBox, object item)
        {
            using (var g = Graphics.FromHwnd(listBox.Handle))
            using (var font = new Font("Arial", 8f))
            {
                return MeasureItem(item, g, font);
            }
        }

        private static Size MeasureItem(object item, Graphics g, Font font)
        {
            var text = item as string;
            var measuredSize = g.MeasureString(text, font).ToSize();

            // E.g. a name measured 14 px high with padding of 12 gives a 26 px row.
            measuredSize.Height += StiScaleUI.XXI(12d); // 2 rows x 6 px

            return measuredSize;
        }
        #endregion
        #endregion
    }
}
