/*
 * Shows an enum property as a drop-down list in the property grid and returns the member the user
 * picks. The list holds the enum's display names. The AutoRotation entry is kept only when the
 * edited object is the labels of a bottom X axis. Cancel is set before the drop-down opens, and if
 * it is still set when DropDownControl returns, the incoming value comes back unchanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Chart;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Chart.Design
{
    public class StiAxisLabelsPlacementEditor : StiEnumEditor
    {
        #region Methods
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no context, instance or service provider there is nothing to edit, so null is
            // returned instead of the current value.
            if (context == null || context.Instance == null || provider == null) return null;
            // Only labels whose owning axis is a StiXBottomAxis may offer AutoRotation; any other
            // instance type leaves this false.
            bool isAxisLabels = context.Instance is StiAxisLabels axisLabels && axisLabels.Axis is StiXBottomAxis;

            Cancel = true;
            Editor = GetEditor(provider);
            var propName = context.PropertyDescriptor.Name;
            var objHelper = context.Instance;

            var listBox = new StiUITypeEditor.DoubleBufferedListBox(this);
            Type type = context.PropertyDescriptor.PropertyType;
            Array values = Enum.GetValues(type);
            string[] names = GetNames(type);

            int selectIndex = -1;

            foreach (string name in names)
            {
                if (isAxisLabels || name != "AutoRotation")
                    listBox.Items.Add(name);
            }

            int index = 0;
            if (value != null)
            {
                // Finds the position of the current value in the enum's value order by comparing
                // member names; the third value gives selectIndex 2, and no match leaves it at -1.
                foreach (object val in values)
                {
                    if (Enum.GetName(type, val) == Enum.GetName(type, value))
                    {
                        selectIndex = index;
                        break;
                    }
                    index++;
                }
            }

            listBox.Width = this.GetTotalWidth(listBox);
            listBox.Height = this.GetTotalHeight(listBox);
            if (selectIndex < listBox.Items.Count)
                listBox.SelectedIndex = selectIndex;

            listBox.DoubleClick += new EventHandler(ListBox_DoubleClick);
            listBox.Click += new EventHandler(ListBox_DoubleClick);
            listBox.MeasureItem += ListBox_MeasureItem;
            listBox.MouseMove += ListBox_MouseMove;
            listBox.MouseLeave += ListBox_MouseLeave;

            // Blocks until the drop-down closes.
            Editor.DropDownControl(listBox);

            if (Cancel) return value;

            // The selected text is matched back to the names array, whose positions line up with
            // the values array, so the value at the matching position is returned; an unmatched
            // name falls through to the original value.
            if (listBox.SelectedIndex >= 0)
            {
                string tag = listBox.SelectedItem?.ToString();
                for (int iIndex = 0; iIndex < names.Length; iIndex++)
                {
                    if (names[iIndex] == tag)
                    {
                        return values.GetValue(iIndex);
                    }
                }
            }

            return value;
        }
        #endregion
    }
}
