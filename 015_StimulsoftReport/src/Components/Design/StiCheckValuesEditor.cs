/*
 * A drop-down property editor that offers four fixed value pairs in a borderless list box and
 * returns the one the user clicks. EditValue builds the list, sizes it from the item height and
 * the widest measured string, and preselects the StiCheckBox's current Values. It then hands the
 * list to the editor service. Click and DoubleClick both go to OnDoubleClick, which closes the
 * drop-down and sets the selected flag that EditValue reads once DropDownControl returns.
 */
#region Using
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiCheckValuesEditor : UITypeEditor
	{
		#region Fields
		string[] values = new string[] {"true/false", "yes/no", "on/off", "1/0"};
		IWindowsFormsEditorService edSvc = null;
		private bool selected = false;
		#endregion

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null) 
				return UITypeEditorEditStyle.DropDown;

			return base.GetEditStyle(context);
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return false;
		}

		/// <summary>
		/// Measures each value string with the given graphics and font and keeps the largest width,
		/// truncated to whole pixels, for use as the list width.
		/// </summary>
		private int GetMaxWidth(Graphics g, Font font)
		{
			int result = 0;
			int curSize;
			foreach (string s in values)
			{
				curSize = (int)g.MeasureString(s, font).Width;
				result = Math.Max(result, curSize);
			}
			return result;
		}
		
		/// <summary>
		/// Closing the drop-down is what makes DropDownControl return in EditValue, and the flag
		/// tells EditValue that an item was chosen rather than the list being dismissed.
		/// </summary>
		protected void OnDoubleClick(object sender, EventArgs e)
		{
			edSvc.CloseDropDown();
			selected = true;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			if (context != null && context.Instance != null && provider != null) 
			{
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				int curHeight;

				using (ListBox lb = new ListBox())
				{
					lb.BorderStyle = BorderStyle.None;
					lb.ItemHeight = 19;

					// With four values this is 19 * 4 = 76 pixels, so every item shows without
					// scrolling.
					curHeight = lb.ItemHeight * values.Length;
					lb.Height = curHeight;
					lb.Items.AddRange(values);

					using (Graphics g = Graphics.FromHwnd(lb.Handle))
					{
						using (Font f = new Font("Arial", 8))
						{
							lb.Width = GetMaxWidth(g, f);
						}
					}

					// If Values matches none of the four strings, nothing is preselected.
					lb.SelectedItem = ((StiCheckBox)context.Instance).Values;
					
					lb.DoubleClick += new EventHandler(OnDoubleClick);
					lb.Click += new EventHandler(OnDoubleClick);
					edSvc.DropDownControl(lb);
					if (selected)
						return lb.SelectedItem as string;
		
					// Reached when the list closed without a click, so the current value is kept.
					return ((StiCheckBox)context.Instance).Values;

				}
			}

			return null;
		}
	}
}
