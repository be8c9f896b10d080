/*
 * Property-grid drop-down editor for picking a legend column count, either Auto (stored as 0) or 1
 * to 5. EditValue builds a list box, preselects the current value, shows the list through the
 * editor service and returns the selected row index as the new value. The service is kept in a
 * field so the click handler can close the drop-down.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Stimulsoft.Report.Design.Components
{
    public class StiLegendColumnsEditor : UITypeEditor
    {
        /// <summary>
        /// Set on every EditValue call before the drop-down opens, so ListBox_DoubleClick always
        /// closes the current drop-down.
        /// </summary>
        private IWindowsFormsEditorService edSvc;

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without a component instance, no drop-down is offered and the base style is used.
            if (context == null || context.Instance == null) return base.GetEditStyle(context);
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            StiListBox listBox = new StiListBox { ItemHeight = StiScaleUI.YYI(19), Width = StiScaleUI.XXI(100), BorderStyle = System.Windows.Forms.BorderStyle.None };
            // Six rows are tall enough to show all six items without scrolling.
            listBox.Height = listBox.ItemHeight * 6;

            #region Items
            listBox.Items.Add(Loc.Get("PropertyMain", "Auto"));
            listBox.Items.Add("1");
            listBox.Items.Add("2");
            listBox.Items.Add("3");
            listBox.Items.Add("4");
            listBox.Items.Add("5");
            #endregion

            // The row index equals the column count, so 0 selects Auto and 3 selects "3". The cast
            // requires a boxed int, and values outside 0 to 5 leave no row preselected.
            if ((int)value == 0)
                listBox.SelectedIndex = 0;

            else if ((int)value == 1)
                listBox.SelectedIndex = 1;

            else if ((int)value == 2)
                listBox.SelectedIndex = 2;

            else if ((int)value == 3)
                listBox.SelectedIndex = 3;

            else if ((int)value == 4)
                listBox.SelectedIndex = 4;

            else if ((int)value == 5)
                listBox.SelectedIndex = 5;

            listBox.DoubleClick += ListBox_DoubleClick;
            // A single click also closes the list, so one click both picks and confirms.
            listBox.Click += ListBox_DoubleClick;

            // DropDownControl blocks until the drop-down closes, so clicking "4" makes this method
            // return 4.
            edSvc.DropDownControl(listBox);

            return listBox.SelectedIndex;
        }

        private void ListBox_DoubleClick(object sender, EventArgs e)
        {
            edSvc.CloseDropDown();
        }
    }
}
