/*
 * Offers a drop-down for a string property that names another text component on the same parent,
 * with an empty first entry. EditValue takes the edited component from context.Instance, or the
 * first element when several components are edited as an array. It lists every StiText sibling
 * that is not itself being edited and preselects the one whose name matches the current value.
 * Clicking closes the list, and the selected name is returned however the list was closed.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Components.Design
{
	public class StiRenderToEditor : UITypeEditor
    {

		#region Fields
        private IWindowsFormsEditorService edSvc;
		#endregion

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			else
			{
				return base.GetEditStyle (context);
			}
		}

        /// <summary>
        /// Wired to both Click and DoubleClick, so one click closes the list; no flag is kept, so
        /// the current selection is returned even when the drop-down closes another way.
        /// </summary>
        internal void ListBox_DoubleClick(object sender, EventArgs e)
        {
            this.edSvc.CloseDropDown();
        }

        private bool InstanceContensComponent(object obj, StiComponent component)
        {
            // With an array every element is compared by reference; otherwise the single instance
            // is.
            if (obj is Array)
            {
                Array arr = obj as Array;
                foreach (object item in arr)
                {
                    StiComponent comp = item as StiComponent;
                    if (comp == component) return true;
                }
            }
            else
            {
                StiComponent comp = obj as StiComponent;
                if (comp == component) return true;
            }
            return false;
        }

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
                var renderTo = value as string;

                StiComponent component;

                if (context.Instance is Array)
                {
                    var arr = context.Instance as Array;
                    // With several components edited at once, the first one's parent supplies the
                    // sibling list.
                    component = arr.GetValue(0) as StiComponent;
                }
                else
                {
                    component = context.Instance as StiComponent;
                }

                // Without a component there is no parent to list, so editing ends with null.
                if (component == null)
                    return null;

                edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                StiListBox lb = new StiListBox { BorderStyle = System.Windows.Forms.BorderStyle.None };
                lb.ItemHeight = StiScaleUI.YYI(20);

				// The empty entry at position 0 is the default selection; if renderTo matches no
				// sibling, it stays selected.
				lb.Items.Add(string.Empty);
				lb.SelectedIndex = 0;
                foreach (StiComponent comp in component.Parent.Components)
				{
                    // Excluding the edited components keeps a component from being offered as its
                    // own target.
                    if (comp is StiText && !this.InstanceContensComponent(context.Instance, comp))
					{
						lb.Items.Add(comp.Name);
						if (renderTo == comp.Name) lb.SelectedIndex = lb.Items.Count - 1;
					}
				}
                lb.DoubleClick += new EventHandler(ListBox_DoubleClick);
                lb.Click += new EventHandler(ListBox_DoubleClick);

                lb.Height = lb.ItemHeight * lb.Items.Count;
				if (lb.Height > StiScaleUI.YYI(300)) lb.Height = StiScaleUI.YYI(300);
				edSvc.DropDownControl(lb);

				// Choosing the empty entry yields an empty string, not null.
				return (string)lb.SelectedItem;
			}
			return null;
		}
	}
}
