/*
 * Provides a drop-down property-grid editor for a data parameter's type. When the parameter's data
 * source is an SQL source, it lists that source's parameter-type enum values in a sorted list box,
 * preselects the current value and returns the chosen one as an int. The editor service is kept in
 * a field so the list box click handlers can close the drop-down.
 */
using System;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dictionary.Design
{
	public class StiDataParameterTypeEditor : UITypeEditor
	{
		#region IEditorProvider.Methods
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// The drop-down is offered only when an instance is being edited; otherwise the base
			// style applies.
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.DropDown;
			
			return base.GetEditStyle(context);
		}

		private IWindowsFormsEditorService edSvc = null;
		internal void ListBox_DoubleClick(object sender, EventArgs e)
		{
			edSvc.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{   
			edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			object instance = context.Instance;
            StiSqlSource sqlSource = ((StiDataParameter)instance).DataSource as StiSqlSource;
            // Other source types give no parameter-type enum, so the value is returned unchanged.
            if (sqlSource == null)
                return value;

            Type enumTypeParameter = sqlSource.GetParameterTypesEnum();
            #region Value Part

            Array array = Enum.GetValues(enumTypeParameter);
            object[] allDataTypes = new object[array.Length];
            array.CopyTo(allDataTypes, 0);

            #region ListBox
            StiListBox lb = new StiListBox();
            lb.Height = StiScaleUI.I(200);
            lb.Width = StiScaleUI.I(150);
            lb.Sorted = true;
            lb.BorderStyle = System.Windows.Forms.BorderStyle.None;            

            lb.Items.AddRange(allDataTypes);
            // The height fits every item, capped at a scaled 300; for example, 10 items of 16 px
            // give 160.
            lb.Height = lb.ItemHeight * lb.Items.Count;
            if (lb.Height > StiScaleUI.YYI(300))
                lb.Height = StiScaleUI.YYI(300);

			// Items are enum values compared as ints, and the index follows the sorted list order,
			// so it matches the selection position.
			int index = 0;
			foreach (object item in lb.Items)
			{
				if ((int)item == (int)value)
				{
					lb.SelectedIndex = index;
					break;
				}
				index ++;
			}
			

            lb.DoubleClick += new EventHandler(this.ListBox_DoubleClick);
            lb.Click += new EventHandler(this.ListBox_DoubleClick);

            // This call blocks until the drop-down closes, and a single click also closes it
            // through the shared handler.
            edSvc.DropDownControl(lb);
			if (lb.SelectedItem == null)
				return value;

			return (int)lb.SelectedItem;
            #endregion

            #endregion
		}
		#endregion
	}
}
