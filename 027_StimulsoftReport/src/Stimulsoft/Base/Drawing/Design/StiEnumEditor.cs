/*
 * Shows an enum-typed property as a drop-down list of member names, localized when the property
 * grid is localizable, and parses the chosen row back into an enum value. EditValue builds the
 * rows from GetNames, preselects the current value, sizes the list and opens it through the
 * editor. The click handler clears Cancel and closes the list. Row positions must follow
 * Enum.GetNames order, because the selected position indexes the raw names when parsing.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace Stimulsoft.Base.Drawing.Design
{
    public class StiEnumEditor : StiUITypeEditor
    {
		#region Listbox Draw Item
        /// <summary>
        /// Fills the background before the null check, so non-string items still get a background;
        /// text is drawn in Arial 8, inset by StiScaleUI.I4 on each side.
        /// </summary>
        protected override void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            var r = e.Bounds;
            var listBox = sender as ListBox;
            object val = listBox.Items[e.Index];
            var brush = e.Graphics;
            var str = val as string;

            var foreColor = this.GetItemForeground(e);
            var backColor = this.GetItemBackground(e);
			
			StiDrawing.FillRectangle(brush, backColor, r.X, r.Y, r.Width, r.Height);

            if (str == null) return;

            using (var font = new Font("Arial", 8))
            {
                r.Inflate(-StiScaleUI.I4, 0);
                var flags = TextFormatFlags.VerticalCenter;

                TextRenderer.DrawText(brush, str, font, r, foreColor, flags);
            }
        }
        #endregion

        #region Listbox DoubleClickBase
        /// <summary>
        /// Also wired to Click, so a single click commits; clearing Cancel tells EditValue to apply
        /// the selection once the drop-down has closed.
        /// </summary>
        protected override void ListBox_DoubleClick(object sender, EventArgs e)
        {
            this.Cancel = false;
            this.Editor.CloseDropDown();
        }
        #endregion

        #region EditValue
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
                return null;

            // Cancel starts true, so closing the drop-down without a click returns the original
            // value.
            this.Cancel = true;
            this.Editor = this.GetEditor(provider);

            var propName = context.PropertyDescriptor.Name;
            var component = context.Instance;
            
            var listBox = new DoubleBufferedListBox(this);
            var index = -1;

            var type = context.PropertyDescriptor.PropertyType;
            var values = Enum.GetValues(type);
            var names = GetNames(type);

            listBox.Items.AddRange(names);
            // Enum.GetValues and Enum.GetNames share one order, so the counter is also the row
            // position; matching by name means the first of several members sharing one underlying
            // value is selected.
            var i = 0;
            if (value != null)
            {
                foreach (var v in values)
                {
                    if (Enum.GetName(type, v) == Enum.GetName(type, value))
                    {
                        index = i;
                        break;
                    }
                    i++;
                }
            }

            listBox.Width = this.GetTotalWidth(listBox);
            listBox.Height = this.GetTotalHeight(listBox);
            listBox.SelectedIndex = index;

            listBox.DoubleClick += this.ListBox_DoubleClick;
            listBox.Click += this.ListBox_DoubleClick;
            listBox.MeasureItem += this.ListBox_MeasureItem;
            listBox.MouseMove += this.ListBox_MouseMove;
            listBox.MouseLeave += this.ListBox_MouseLeave;

            this.Editor.DropDownControl(listBox);

            if (this.Cancel)
                return value;

            if (listBox.SelectedIndex >= 0 && listBox.SelectedIndex < names.Count())
            {
                // Rows hold display text, so the raw identifiers are reloaded at the same
                // positions before Enum.Parse; a localized row at position 2 parses as the third
                // name from Enum.GetNames.
                if (StiPropertyGridOptions.Localizable)
                {
                    names = Enum.GetNames(type);
                }

                var str = names[listBox.SelectedIndex];
                return Enum.Parse(type, str);
            }

            return value;
        }
        #endregion

        #region GetNames
        /// <summary>
        /// Each mapped name keeps its position from Enum.GetNames, which EditValue depends on when
        /// parsing.
        /// </summary>
        protected static string[] GetNames(Type type)
        {
            if (StiPropertyGridOptions.Localizable)
            {
                var locNames = Enum.GetNames(type)
                    .Select(n => GetLocName(type.Name, n))
                    .ToArray();

                if (locNames.All(n => n != null))
                    return locNames;
            }

            return Enum.GetNames(type);
        }

        /// <summary>
        /// Tries the PropertyEnum section keyed by type name plus value name, e.g. Orientation and
        /// Horizontal give OrientationHorizontal, then the Export and PropertyMain sections keyed
        /// by the value name alone.
        /// </summary>
        private static string GetLocName(string typeName, string valueName)
        {
            var locName = Base.Localization.StiLocalization.Get("PropertyEnum", typeName + valueName, false);

            if (string.IsNullOrEmpty(locName))
                locName = Base.Localization.StiLocalization.Get("Export", valueName, false);

            if (string.IsNullOrEmpty(locName))
                locName = Base.Localization.StiLocalization.Get("PropertyMain", valueName, false);

            // No localization found, so split the value name at capital letters
            if (string.IsNullOrEmpty(locName))
                locName = string.Concat(valueName.Select((c, i) => i > 0 && char.IsUpper(c) ? " " + c : c.ToString()));

            // For a value named TopLeft the fallback yields "Top Left"; ABC yields "A B C".
            return locName;
        }
        #endregion

        #region GetTotalSize
        /// <summary>
        /// Minimum is six cells plus one step, e.g. CellSize 20 and CellStep 2 give 22 * 6 + 2 =
        /// 134; a wider measured name uses its own width plus the scroll bar width and
        /// StiScaleUI.I4.
        /// </summary>
        protected int GetTotalWidth(ListBox listBox)
        {
            int minWidth = (this.CellSize + CellStep) * 6 + CellStep;
            var textWidth = listBox.Items.Cast<object>().Select(i => i.ToString())
                .Cast<string>()
                .Select(i => TextRenderer.MeasureText(i, listBox.Font).Width).Max();

            if (textWidth > minWidth)
                return textWidth + SystemInformation.VerticalScrollBarWidth + StiScaleUI.I4;
            return minWidth;
        }

        protected int GetTotalHeight(ListBox listBox)
        {
            // At most 12 rows are visible: 20 names at ItemHeight 16 give 12 * 16 = 192 pixels.
            return Math.Min(listBox.Items.Count, 12) * listBox.ItemHeight;
        }
        #endregion
    }
}
