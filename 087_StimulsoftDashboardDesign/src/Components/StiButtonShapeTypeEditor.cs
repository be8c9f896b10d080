/*
 * Offers a button shape as a two-row drop-down and turns the chosen row back into a
 * StiButtonShapeType. EditValue fills the list with localized or literal captions, depending on
 * StiPropertyGridOptions.Localizable. It sizes the list with MeasureAllItems, preselects the
 * current value and opens it through the inherited editor service. ListBox_MeasureItem reuses the
 * same text measurement, so each row's height matches what was summed for the whole box.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Dashboard.Design.Components
{
    public class StiButtonShapeTypeEditor : StiUITypeEditor
    {
        #region Properties
        private string LocRectangle => Loc.Get("Components", "StiRectanglePrimitive");

        /// <summary>
        /// EditValue matches the selection against this caption and against the literal "Circle",
        /// so both caption modes map back.
        /// </summary>
        private string LocCircle => Loc.GetEnum("StiArrowStyleCircle");
        #endregion

        #region Methods
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // A negative index has no item behind it, so the default row height is kept.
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
            // Without an instance or a service provider there is nothing to edit, and null is
            // returned instead of a value.
            if (context == null ||
                context.Instance == null ||
                provider == null) return null;

            if (GetComponent(context) == null) return null;

            // Cancel is reset before each drop-down, so a flag left over from an earlier edit
            // cannot discard this one.
            Cancel = false;
            Editor = GetEditor(provider);

            var listBox = new DoubleBufferedListBox(this);
            if (StiPropertyGridOptions.Localizable)
            {
                listBox.Items.Add(LocRectangle);
                listBox.Items.Add(LocCircle);
            }
            else
            {
                listBox.Items.Add("Rectangle");
                listBox.Items.Add("Circle");
            }

            // Sizing must follow the Add calls, because the size is built from the captions'
            // measured heights and widths.
            listBox.Size = MeasureAllItems(listBox);

            listBox.DoubleClick += ListBox_DoubleClick;
            listBox.Click += ListBox_DoubleClick;
            listBox.DrawItem += ListBox_DrawItem;
            listBox.MeasureItem += ListBox_MeasureItem;
            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            // A value outside these two cases leaves no row selected.
            switch ((StiButtonShapeType)value)
            {
                case StiButtonShapeType.Rectangle:
                    listBox.SelectedIndex = 0;
                    break;

                case StiButtonShapeType.Circle:
                    listBox.SelectedIndex = 1;
                    break;
            }


            Editor.DropDownControl(listBox);
            // If Cancel was set while the list was open, the incoming value is returned unchanged.
            if (Cancel) return value;

            var selectedItem = listBox.SelectedItem as string;
            // Only the Circle captions map to Circle; any other text, including a null selection,
            // yields Rectangle.
            if (selectedItem == LocCircle || selectedItem == "Circle")
                return StiButtonShapeType.Circle;

            return StiButtonShapeType.Rectangle;
        }

        /// <summary>
        /// Adds up the row heights and keeps the largest width; for example, rows of 60x14 and
        /// 40x14 with 12 added to each height give a 60x52 box.
        /// </summary>
        private Size MeasureAllItems(ListBox listBox)
        {
            int height = 0;
            int width = 0;

            // Reading Handle creates the list's window if it does not exist yet, which
            // Graphics.FromHwnd needs.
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
            // ToSize truncates the SizeF to whole pixels before StiScaleUI.XXI(12) is added to the
            // height.
            var size = g.MeasureString(text, font).ToSize();
            size.Height += StiScaleUI.XXI(12);

            return size;
        }
        #endregion
    }
}
