/*
 * A drop-down property editor for bool values that lists two localized entries, True at index 0
 * and False at index 1. EditValue opens a DoubleBufferedListBox with the current value
 * preselected. A click or double-click clears Cancel and closes the list, and the selected index
 * is then mapped back to true or false. Closing without a click returns the original value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiBoolEditor : StiUITypeEditor
    {
        #region Consts
        private const int IndexTrueValue = 0;

        private const int IndexFalseValue = 1;
        #endregion

        #region Loc
        private string LocTrue => StiPropertyGridOptions.Localizable ? Loc.Get("PropertyEnum", "boolTrue") : "True";

        private string LocFalse => StiPropertyGridOptions.Localizable ? Loc.Get("PropertyEnum", "boolFalse") : "False";
        #endregion

        #region Methods.override
        /// <summary>
        /// Fills the full item width, then draws the text inset by I4 on each side and vertically
        /// centered with TextRenderer; items that are not strings get only the background.
        /// </summary>
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var rect = e.Bounds;
            rect.Width--;

            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];
            var g = e.Graphics;
            var text = item as string;

            var colorText = GetItemForeground(e);
            var colorBackground = GetItemBackground(e);

            StiDrawing.FillRectangle(g, colorBackground, rect.X, rect.Y, rect.Width + 1, rect.Height);

            if (text == null) return;

            using (var font = new Font("Arial", 8))
            {
                rect.Inflate(-StiScaleUI.I4, 0);

                var flags = TextFormatFlags.VerticalCenter;

                TextRenderer.DrawText(g, text, font, rect, colorText, flags);
            }
        }

        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            // Marks the choice as committed before closing, which EditValue checks after the
            // drop-down returns.
            Cancel = false;
            Editor.CloseDropDown();
        }

        #endregion

        #region Method.override
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Returns null, not the original value, when the context, instance or provider is
            // missing.
            if (context == null || context.Instance == null || provider == null) return null;
            // Stays true unless a click handler runs, so closing the drop-down any other way
            // leaves the value unchanged.
            Cancel = true;
            Editor = GetEditor(provider);

            var name = context.PropertyDescriptor.Name;
            var comp = context.Instance;

            var listBox = new DoubleBufferedListBox(this);
            listBox.Items.Add(LocTrue);
            listBox.Items.Add(LocFalse);
            // Exactly two rows tall; 2 items with 2 visible rows means UpdateScrollBar keeps the
            // custom bar hidden.
            listBox.Height = listBox.ItemHeight * 2;

            // A non-bool value, such as null, preselects True.
            listBox.SelectedIndex = value is bool ? ((bool)value ? IndexTrueValue : IndexFalseValue) : IndexTrueValue;

            listBox.DoubleClick += ListBox_DoubleClick;
            listBox.Click += ListBox_DoubleClick;

            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            Editor.DropDownControl(listBox);
            if (Cancel) return value;
            var result = listBox.SelectedItem?.ToString();
            if (listBox.SelectedIndex == IndexTrueValue) return true;
            if (listBox.SelectedIndex == IndexFalseValue) return false;

            return value;
        }
        #endregion
    }
}
