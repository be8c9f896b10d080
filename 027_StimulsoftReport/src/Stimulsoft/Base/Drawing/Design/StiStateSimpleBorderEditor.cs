/*
 * Drop-down editor for choosing whether a simple border comes from the default state or the
 * current state, built the same way as the font-state editor. EditValue lists the two localized
 * entries, preselects one based on the incoming value, and waits for a click. Cancel stays true
 * unless a click handler runs, and while it is true the original value comes back unchanged.
 * Picking the default-state entry yields null; picking the current-state entry keeps an existing
 * StiSimpleBorder or creates a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Design;
using System.Drawing.Design;
using Stimulsoft.Base.Localization;
using System.Drawing;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiStateSimpleBorderEditor : StiUITypeEditor
    {
        #region Methods.UIEditor
        /// <summary>
        /// Fills the state-dependent background, then draws string items in Arial 8, vertically
        /// centered and inset horizontally by StiScaleUI.I4.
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

        /// <summary>
        /// Index -1 is skipped; every real item gets the full drop-down width.
        /// </summary>
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (e.Index == -1) return;

            e.ItemWidth = GetTotalWidth();
        }

        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            this.Cancel = false;
            this.Editor.CloseDropDown();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, an instance or a service provider, no drop-down is shown and null
            // is returned.
            if (context == null || context.Instance == null || provider == null)
                return null;

            this.Cancel = true;
            this.Editor = GetEditor(provider);
            var selector = context.PropertyDescriptor.Name;
            var component = context.Instance;

            #region ListBox
            var listBox = new DoubleBufferedListBox(this);

            #region List Fill
            // A value that is already a StiSimpleBorder selects the current-state entry. Anything
            // else, null included, selects the default-state entry.
            var index = value is StiSimpleBorder ? 1 : 0;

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
            // Cancel is still true here when the drop-down was closed without a click.
            if (this.Cancel) return value;

            var result = listBox.SelectedItem?.ToString();

            if (listBox.SelectedIndex == 0)
                return null;

            // A new StiSimpleBorder is created only when the property had none.
            if (listBox.SelectedIndex == 1)
                return value is StiSimpleBorder 
                    ? value 
                    : new StiSimpleBorder();

            return value;
            #endregion
        }
        #endregion

        #region Methods
        private int GetTotalWidth()
        {
            return (CellSize + CellStep) * 6 + CellStep;
        }

        private int GetTotalHeight(ListBox listBox)
        {
            // The height is capped at 12 item rows.
            return Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
        }
        #endregion

        #region Constants
        private const int IndexFromDefaultState = 0;
        private const int IndexFromCurrentState = 1;
        #endregion
    }
}
