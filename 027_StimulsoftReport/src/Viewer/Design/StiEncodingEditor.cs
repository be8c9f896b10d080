/*
 * Drop-down editor for an Encoding property in the property grid. EditValue lists six standard
 * encodings and appends the current one when its code page is not among them. It then sizes the
 * list from the measured item text, selects the current encoding and shows the list. Each entry is
 * drawn and measured by its EncodingName, with scaled vertical padding added to every row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Utilities;
using System.Drawing.Design;
using System.Drawing;

namespace Stimulsoft.Report.Viewer.Design
{
    public class StiEncodingEditor : StiUITypeEditor
    {
        #region Methods.UIEditor
        protected override string GetItemText(object sender, DrawItemEventArgs e)
        {
            return (sender as ListBox)?.Items[e.Index] is Encoding encoding
                ? encoding.EncodingName
                : null;
        }

        /// <summary>
        /// Only the height is set per item; the width comes from MeasureAllItems.
        /// </summary>
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == -1) return;

            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];

            var itemSize = MeasureItem(listBox, item);
            e.ItemHeight = itemSize.Height;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            if (GetComponent(context) == null)
                return null;

            // Cancel starts false here, so the selected entry is returned unless Cancel is set
            // while the drop-down is open.
            this.Cancel = false;
            this.Editor = GetEditor(provider);

            var encoding = value as Encoding;

            #region listBox
            var listBox = new DoubleBufferedListBox(this);
            listBox.BeginUpdate();

            #region FillInDefaultItems
            listBox.Items.AddRange(new object[] {
                Encoding.Unicode,
                Encoding.UTF8,
                Encoding.UTF7,
                Encoding.UTF32,
                Encoding.ASCII,
                Encoding.BigEndianUnicode});

            // Entries are matched by CodePage, not by instance. An encoding with code page 65001
            // therefore counts as the UTF8 entry already present and is not added a second time.
            if (!listBox.Items.Cast<Encoding>().Any(e => e.CodePage == encoding.CodePage))
                listBox.Items.Add(encoding);
            #endregion

            #region listBox.Props
            // Reading listBox.Handle inside the measuring code creates the window handle before
            // the list is shown.
            listBox.Size = this.MeasureAllItems(listBox);
            listBox.DoubleClick += new EventHandler(this.ListBox_DoubleClick);
            listBox.Click += new EventHandler(this.ListBox_DoubleClick);
            listBox.DrawItem += new DrawItemEventHandler(this.ListBox_DrawItem);
            listBox.MeasureItem += new MeasureItemEventHandler(this.ListBox_MeasureItem);
            listBox.MouseMove += new MouseEventHandler(this.ListBox_MouseMove);
            listBox.MouseLeave += new EventHandler(this.ListBox_MouseLeave);

            // The check above guarantees that some entry shares the current code page, so a match
            // is found here.
            listBox.SelectedIndex = listBox.Items.Cast<Encoding>().IndexOf(e => e.CodePage == encoding.CodePage);

            listBox.EndUpdate();
            #endregion

            Editor.DropDownControl(listBox);
            #endregion

            #region AnalyzeResult
            return this.Cancel ? value : listBox.SelectedItem as Encoding;
            #endregion
        }

        /// <summary>
        /// Sums the item heights, keeps the widest item and caps the height at StiScaleUI.I(400).
        /// For example, seven rows of 20 pixels give 140, well under the cap.
        /// </summary>
        private Size MeasureAllItems(ListBox listBox)
        {
            int width = 0;
            int height = 0;

            using (var g = Graphics.FromHwnd(listBox.Handle))
            {
                using (var font = new Font("Arial", 8))
                {
                    foreach (var item in listBox.Items)
                    {
                        var itemSize = MeasureItem(item, g, font);

                        height += itemSize.Height;
                        width = Math.Max(width, itemSize.Width);
                    }
                }
            }

            return new Size(width, Math.Min(height, StiScaleUI.I(400)));
        }

        /// <summary>
        /// Creates its own Graphics and Arial 8 font on each call, so every MeasureItem event
        /// allocates and disposes both.
        /// </summary>
        private static Size MeasureItem(ListBox listBox, object item)
        {
            using (var g = Graphics.FromHwnd(listBox.Handle))
            {
                using (var font = new Font("Arial", 8))
                {
                    return MeasureItem(item, g, font);
                }
            }
        }

        private static Size MeasureItem(object item, Graphics g, Font font)
        {
            var locName = (item as Encoding).EncodingName;

            var size = g.MeasureString(locName, font).ToSize();
            // Adds StiScaleUI.YYI(12) of vertical padding to the measured text height, so each row
            // is taller than its text.
            size.Height += StiScaleUI.YYI(12);

            return size;
        }
        #endregion
    }
}
