/*
 * Offers the two stretch modes of a button as a drop-down list and turns the chosen row back into
 * a StiButtonStretch. EditValue picks localized or literal captions from
 * StiPropertyGridOptions.Localizable and sizes the list from their measured text. It preselects
 * the current value and opens the list through the inherited editor service. ListBox_MeasureItem
 * uses the same font and height addition as MeasureAllItems, so each row's height agrees with the
 * summed box height.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Dashboard.Design.Components
{
    public class StiButtonStretchEditor : StiUITypeEditor
    {
        #region Properties
        private string LocStretchXY => Loc.GetEnum("StiDashboardContentAlignmentStretchXY");

        /// <summary>
        /// Shown only in localized mode; EditValue never compares against it, because every
        /// non-StretchXY selection already maps to StretchX.
        /// </summary>
        private string LocStretchX => Loc.GetEnum("StiDashboardContentAlignmentStretchX");
        #endregion

        #region Methods
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // A negative index refers to no item, so the row keeps its default height.
            if (e.Index == -1) return;

            var listBox = sender as ListBox;
            var item = listBox.Items[e.Index];

            if (item != null)
            {
                var itemSize = MeasureItem(listBox, item);
                e.ItemHeight = itemSize.Height;
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A missing instance or provider means there is nothing to edit, so null is returned.
            if (context == null ||
                context.Instance == null ||
                provider == null) return null;

            if (GetComponent(context) == null) return null;

            // Cleared first, so a cancel from an earlier drop-down does not discard this edit.
            Cancel = false;
            Editor = GetEditor(provider);

            var listBox = new DoubleBufferedListBox(this);
            if (StiPropertyGridOptions.Localizable)
            {
                listBox.Items.Add(LocStretchXY);
                listBox.Items.Add(LocStretchX);
            }
            else
            {
                listBox.Items.Add("Stretch XY");
                listBox.Items.Add("Stretch X");
            }

            // Computed after the items are added, because the size comes from measuring them.
            listBox.Size = MeasureAllItems(listBox);

            listBox.DoubleClick += ListBox_DoubleClick;
            listBox.Click += ListBox_DoubleClick;
            listBox.DrawItem += ListBox_DrawItem;
            listBox.MeasureItem += ListBox_MeasureItem;
            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            // Any other value leaves the list without a selection.
            switch ((StiButtonStretch)value)
            {
                case StiButtonStretch.StretchXY:
                    listBox.SelectedIndex = 0;
                    break;

                case StiButtonStretch.StretchX:
                    listBox.SelectedIndex = 1;
                    break;
            }


            Editor.DropDownControl(listBox);
            // A cancelled drop-down returns the original value unchanged.
            if (Cancel) return value;

            var selectedItem = listBox.SelectedItem as string;
            // Matching both caption forms keeps the mapping correct whichever mode filled the
            // list; a null or unknown selection falls through to StretchX.
            if (selectedItem == LocStretchXY || selectedItem == "Stretch XY")
                return StiButtonStretch.StretchXY;

            return StiButtonStretch.StretchX;
        }

        /// <summary>
        /// The height is the sum of all row heights and the width is the widest row; for example,
        /// rows of 80x14 and 50x14 with 12 added give 80x52.
        /// </summary>
        private Size MeasureAllItems(ListBox listBox)
        {
            int height = 0;
            int width = 0;

            // Accessing Handle forces the list's window to exist, so a Graphics can be created for
            // it before it is shown.
            using (var g = Graphics.FromHwnd(listBox.Handle))
            using (var font = new Font("Arial", 8f))
            {
                foreach (var item in listBox.Items)
                {
                    var size = MeasureItem(item, g, font);
                    height += size.Height;
                    width = Math.Max(width, size.Width);
                }
            }

            return new Size(width, height);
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
            // The measured SizeF is truncated to whole pixels, then the height is increased by
            // StiScaleUI.XXI(12).
            var size = g.MeasureString(text, font).ToSize();
            size.Height += StiScaleUI.XXI(12);

            return size;
        }
        #endregion
    }
}
