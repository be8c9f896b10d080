/*
 * Offers a property-grid editor that picks an image file through a modal open-file dialog and
 * returns its path. A static helper resolves a dotted column path against a report dictionary by
 * walking parent data sources.
 */
namespace Stimulsoft.Report.Components.Design
{
	public class StiFileImageEditor : System.Drawing.Design.UITypeEditor
	{
		private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc = null;

		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			// Modal style, which shows an ellipsis button, is offered only when there is an object
			// being edited; otherwise the base style applies.
			if (context != null && context.Instance != null)
			{
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle (context);
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object Value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService) provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
				using(System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
				{
					dlg.Filter = "All image files (*.bmp,*.jpg,*.jpeg,*.gif,*.tiff,*.png,*.ico,*.wmf,*.emf)" +
						"|*.bmp;*.jpg;*.jpeg;*.gif;*.tiff;*.png;*.ico;*.wmf;*.emf" +
						"|Bitmap files (*.bmp,*.jpg,*.jpeg,*.gif,*.tiff,*.png,*.ico)" +
						"|*.bmp;*.jpg;*.jpeg;*.gif;*.tiff;*.png;*.ico" +
						"|Meta files (*.wmf,*.emf)" +
						"|*.wmf;*.emf";

					dlg.RestoreDirectory = true;
					// Cancelling, or an empty file name, leaves the current value unchanged.
					if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK && dlg.FileName.Length > 0)
					{
						return dlg.FileName;
					}
					else
					{
						return Value;
					}
				}
			}
			return null;
		}

		public static object GetDataFromDataColumn(Dictionary.StiDictionary dictionary, string column)
		{
			string columns = column;
			string[] cols = columns.Split('.');
			Dictionary.StiDataSource ds = dictionary.DataSources[cols[0]];
			int level = cols.Length - 1;
			int currentIndex = 1;
			// Middle segments climb parent relations and the last segment names the column. For
			// "Orders.Customers.Name", ds becomes the parent "Customers" and ds["Name"] is
			// returned. A path with no dot returns null.
			while (level > 0)
			{
				if (level > 1)
				{
					ds = ds.GetParentDataSource(cols[currentIndex++]);
					level--;
				}
				else
				{
					return ds[cols[currentIndex]];
				}
			}
			return null;
		}
	}
}
