/*
 * Offers the three button kinds (push button, radio button and check box) as a drop-down list and
 * maps the chosen row back to a StiButtonType. EditValue fills the list with localized or literal
 * captions according to StiPropertyGridOptions.Localizable. It sizes the box from the measured
 * captions, preselects the row for the incoming value and shows it through the inherited editor
 * service. ListBox_MeasureItem repeats the same measurement per row, so row heights add up to the
 * box height.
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
    public class StiButtonTypeEditor : StiUITypeEditor
    {
        #region Properties
        private string LocButton => Loc.Get("Dialogs", "StiButtonControl");

        private string LocRadioButton => Loc.Get("Dialogs", "StiRadioButtonControl");

        /// <summary>
        /// Shown only in localized mode; EditValue never compares against it, because CheckBox is
        /// the fallback result.
        /// </summary>
        private string LocCheckBox => Loc.Get("Dialogs", "StiCheckBoxControl");
        #endregion

        #region Methods
        protected override void ListBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // A negative index means there is no item to measure, so the default height stays.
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
            // Returns null rather than a value when there is no instance or no service provider.
            if (context == null ||
                context.Instance == null ||
                provider == null) return null;

            if (GetComponent(context) == null) return null;

            // Reset so that only a cancel raised during this drop-down discards the edit.
            Cancel = false;
            Editor = GetEditor(provider);

            var listBox = new DoubleBufferedListBox(this);
            if (StiPropertyGridOptions.Localizable)
            {
                listBox.Items.Add(LocButton);
                listBox.Items.Add(LocRadioButton);
                listBox.Items.Add(LocCheckBox);
            }
            else
            {
                listBox.Items.Add("Button");
                listBox.Items.Add("Radio Button");
                listBox.Items.Add("Check Box");
            }

            // Must follow the Add calls, since the size is built from the added captions.
            listBox.Size = MeasureAllItems(listBox);

            listBox.DoubleClick += ListBox_DoubleClick;
            listBox.Click += ListBox_DoubleClick;
            listBox.DrawItem += ListBox_DrawItem;
            listBox.MeasureItem += ListBox_MeasureItem;
            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            // The SelectedIndex values follow the order the captions were added in: 0, 1, 2.
            switch ((StiButtonType)value)
            {
                case StiButtonType.Button:
                    listBox.SelectedIndex = 0;
                    break;

                case StiButtonType.RadioButton:
                    listBox.SelectedIndex = 1;
                    break;

                case StiButtonType.CheckBox:
                    listBox.SelectedIndex = 2;
                    break;
            }


            Editor.DropDownControl(listBox);
            // When the drop-down was cancelled, the incoming value is kept.
            if (Cancel) return value;

            var selectedItem = listBox.SelectedItem as string;
            // Each check accepts the localized and the literal caption, so the result is right in
            // either mode.
            if (selectedItem == LocButton || selectedItem == "Button")
                return StiButtonType.Button;

            if (selectedItem == LocRadioButton || selectedItem == "Radio Button")
                return StiButtonType.RadioButton;

            // Any selection that matched neither earlier check, including none at all, becomes
            // CheckBox.
            return StiButtonType.CheckBox;
        }

        /// <summary>
        /// Sums the three row heights and keeps the widest width; rows of 70x14, 90x14 and 75x14
        /// with 12 added give 90x78.
        /// </summary>
        private Size MeasureAllItems(ListBox listBox)
        {
            int height = 0;
            int width = 0;

            // Reading Handle creates the window if needed, which Graphics.FromHwnd relies on.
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
            var size = g.MeasureString(text, font).ToSize();
            // The truncated text height is increased by StiScaleUI.XXI(12) to give the row height.
            size.Height += StiScaleUI.XXI(12);

            return size;
        }
        #endregion
    }
}
