/*
 * Property-grid drop-down that lets the user choose whether a font comes from the default state or
 * the current state. EditValue fills a two-entry list, preselects the entry that matches the
 * incoming value, and shows the list through the editor service; the click handlers commit the
 * choice and close the drop-down. Cancel is set to true before the drop-down opens and is cleared
 * only by those handlers, so dismissing the list any other way returns the original value. The
 * default-state entry yields null, while the current-state entry keeps an existing Font or
 * supplies a copy of a default Arial 10 font.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Design;
using System.Drawing.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiStateFontEditor : StiUITypeEditor
    {
        #region Methods.UIEditor
        /// <summary>
        /// Paints the background for the item's state. For string items only, it then draws the
        /// text in Arial 8, inset by StiScaleUI.I4 on each side and centered vertically.
        /// </summary>
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var bounds = e.Bounds;
            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];
            var g = e.Graphics;

            var textItem = item as string;

            var foreColor = GetItemForeground(e);
            var backColor = GetItemBackground(e);

            StiDrawing.FillRectangle(g, backColor, bounds.X, bounds.Y, bounds.Width, bounds.Height);

            if (textItem != null)
            {
                using (var textFont = new Font("Arial", 8))
                {
                    bounds.Inflate(-StiScaleUI.I4, 0);
                    var flags = TextFormatFlags.VerticalCenter;

                    TextRenderer.DrawText(g, textItem, textFont, bounds, foreColor, flags);
                }
            }
        }

        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == -1) return;

            e.ItemWidth = GetTotalWidth();
        }

        /// <summary>
        /// This handler is wired to both Click and DoubleClick, so a single click already commits
        /// the highlighted entry.
        /// </summary>
        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            this.Cancel = false;
            this.Editor.CloseDropDown();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            this.Cancel = true;
            this.Editor = GetEditor(provider);
            var selector = context.PropertyDescriptor.Name;
            var component = context.Instance;

            #region ListBox
            var listBox = new DoubleBufferedListBox(this);

            #region List Fill
            // Preselects the current-state entry when the property already holds a Font. A null or
            // any other value selects the default-state entry.
            var index = value is Font ? 1 : 0;

            listBox.Items.Add(LocFromDefaultState);
            listBox.Items.Add(LocFromCurrentState);
            #endregion

            #region ListBox Props
            listBox.Width = GetTotalWidth();
            listBox.Height = GetTotalHeight(listBox);
            listBox.SelectedIndex = index;
            listBox.DoubleClick += new EventHandler(this.ListBox_DoubleClick);
            listBox.Click += new EventHandler(this.ListBox_DoubleClick);
            listBox.MeasureItem += new MeasureItemEventHandler(this.ListBox_MeasureItem);
            listBox.MouseMove += new MouseEventHandler(this.ListBox_MouseMove);
            listBox.MouseLeave += new EventHandler(this.ListBox_MouseLeave);
            #endregion

            this.Editor.DropDownControl(listBox);
            #endregion

            #region Analyse Result
            if (this.Cancel) return value;

            var result = listBox.SelectedItem?.ToString();

            if (listBox.SelectedIndex == 0)
                return null;

            // Cloning gives the property its own Font instead of the one cached in DefaultFont.
            if (listBox.SelectedIndex == 1)
                return value is Font 
                    ? value 
                    : DefaultFont.Clone() as Font;

            return value;
            #endregion
        }
        #endregion
        #region Methods
        /// <summary>
        /// Six cells plus the gaps between them. With a CellSize of 20 and a CellStep of 2, the
        /// width would be (20 + 2) * 6 + 2 = 134.
        /// </summary>
        private int GetTotalWidth()
        {
            return (CellSize + CellStep) * 6 + CellStep;
        }

        /// <summary>
        /// The list is at most 12 rows tall. With the two entries here, the height is exactly two
        /// item heights.
        /// </summary>
        private int GetTotalHeight(ListBox listBox)
        {
            return Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
        }
        #endregion


        #region Properties
        private Font defaultFont;
        private Font DefaultFont
        {
            get
            {
                if (this.defaultFont == null)
                    this.defaultFont = new Font("Arial", 10);

                return this.defaultFont;
            }
        }
        #endregion

        #region Constants
        private const int IndexFromDefaultState = 0;
        private const int IndexFromCurrentState = 1;
        #endregion
    }
}
