/*
 * Offers PNG and JPEG, preceded by a localized Auto entry, in a drop-down list for an image format
 * property and returns the chosen format. The Auto entry stands for a null value. EditValue builds
 * ImageFormat/name pairs and sizes the list with MeasureAllItems. It preselects the row for the
 * current value, opens the list through the editor service and maps the chosen text back to a
 * format. Row heights for owner drawing come from the same MeasureItem overloads, so the box
 * height equals the sum of its rows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Stimulsoft.Base;
using Newtonsoft.Json.Utilities;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using System.Linq;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Viewer.Design
{
    /// <summary>
    /// Specifies an editor for an image format of office exports. 
    /// </summary>
    public class StiOfficeImageFormatEditor : StiUITypeEditor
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

            var imageFormats = new[]
            {
                ImageFormat.Png, ImageFormat.Jpeg,
            }.Select(i => new DictionaryEntry(i, i.ToString()));

            // Auto takes index 0, so every format row sits one place after its position in
            // imageFormats.
            listBox.Items.Add(StiLocalization.Get("PropertyMain", "Auto"));
            listBox.Items.AddRange(imageFormats.Select(c => c.Value).ToArray());

            listBox.Size = MeasureAllItems(listBox);

            listBox.DoubleClick += ListBox_DoubleClick;
            
            // For OS, Linux
            listBox.Click += ListBox_DoubleClick;

            listBox.DrawItem += ListBox_DrawItem;
            listBox.MeasureItem += ListBox_MeasureItem;

            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            var selectedValue = value as ImageFormat;
            // Key is typed object, so == matches by reference.
            var idx = imageFormats.IndexOf(c => c.Key == selectedValue);
            var selIdx = -1;
            // Shifts past the Auto row: Jpeg at idx 1 becomes row 2, a null value selects Auto at
            // row 0, and any other unmatched value leaves -1, meaning no selection.
            if (idx >= 0)
                selIdx = idx + 1;
            if (selectedValue == null)
                selIdx = 0;

            listBox.SelectedIndex = selIdx;

            this.Editor.DropDownControl(listBox);

            // When the drop-down closes with Cancel set, the incoming value is returned unchanged.
            if (this.Cancel)
                return value;

            var selectedItem = listBox.SelectedItem as string;
            // The Auto text matches no entry's Value, so FirstOrDefault yields a default
            // DictionaryEntry whose Key is null; choosing Auto therefore returns null.
            return imageFormats.FirstOrDefault(f => f.Value as string == selectedItem).Key;
        }

        /// <summary>
        /// Width is the widest of the three items and height their sum, measured with the same
        /// Arial 8 font that ListBox_MeasureItem uses.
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
