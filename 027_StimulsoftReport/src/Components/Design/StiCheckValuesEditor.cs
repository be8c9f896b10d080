/*
 * Offers a property-grid drop-down for picking a check box's value pair from four fixed strings.
 * EditValue finds the edited component, builds a borderless list sized to the items, preselects
 * the current Values and shows it through the editor service. A click or double-click closes the
 * drop-down and sets the selected flag. If that flag is set, the chosen string is returned;
 * otherwise the component's existing Values is. The edSvc and selected fields carry this state
 * between EditValue and the click handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Components.Design
{
	public class StiCheckValuesEditor : UITypeEditor
	{
		#region Fields
		private IWindowsFormsEditorService edSvc;
		private bool selected;
        private string[] values = new []
        {
                "true/false",
                "yes/no",
                "on/off",
                "1/0"
            };
		#endregion

		#region Methods.Override
		/// <summary>
		/// A drop-down is offered only when there is an instance to edit; otherwise the base style
		/// applies.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;
			else
				return base.GetEditStyle(context);
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Each string's measured width is truncated to whole pixels before comparing, so 41.7
		/// counts as 41.
		/// </summary>
		private int GetMaxWidth(Graphics g, Font font)
		{
			int maxWidth = 0;
			foreach (string value in this.values)
			{
				int width = (int)g.MeasureString(value, font).Width;
				maxWidth = Math.Max(maxWidth, width);
			}
			return maxWidth;
		}
		#endregion

		#region EventHandlers
		protected void ListBox_DoubleClick(object sender, EventArgs e)
		{
			this.edSvc.CloseDropDown();
			this.selected = true; 
		}
		#endregion

		#region Methods.Override
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null)
				return null;

			StiComponent component;
			// With several objects selected the grid passes an array; only its first element is
			// read and used.
			if (context.Instance is Array)
			{
				Array array = context.Instance as Array;
				component = array.GetValue(0) as StiComponent;
			}
			else
                component = context.Instance as StiComponent;

			if (component == null)
				return null;

			this.edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            using (StiListBox listBox = new StiListBox { BorderStyle = BorderStyle.None })
            {
                // Four items at an item height of 13 give 52, under the cap of the scaled value of
                // 300.
                listBox.Height = listBox.ItemHeight * this.values.Length;
                if (listBox.Height > StiScaleUI.YYI(300d))
                {
                    listBox.Height = StiScaleUI.YYI(300d);
                }

                listBox.Items.AddRange(this.values);

                // Width is measured with an Arial 8 font, not the list's own font.
                using (Graphics g = Graphics.FromHwnd(listBox.Handle))
                using (Font defaultFont = new Font("Arial", 8))
                {
                    listBox.Width = GetMaxWidth(g, defaultFont);
                }

                listBox.SelectedItem = ((StiCheckBox) component).Values;
                listBox.DoubleClick += new EventHandler(this.ListBox_DoubleClick);
                listBox.Click += new EventHandler(this.ListBox_DoubleClick);

                // This call blocks until the drop-down closes, so the selected flag is read only
                // after the user acts.
                this.edSvc.DropDownControl(listBox);

                if (this.selected)
                    return listBox.SelectedItem as string;
                else
                    return ((StiCheckBox) component).Values;
            }
		}
		#endregion
	}
}
