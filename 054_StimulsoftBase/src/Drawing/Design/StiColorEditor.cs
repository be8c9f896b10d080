#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;


#endregion

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// Colour editor that shows a popup form found by type name and returns the colour picked in
    /// it.
    /// </summary>
    public class StiColorEditor:UITypeEditor
    {
		IWindowsFormsEditorService edSvc = null;  
		System.Windows.Forms.Form ColorBoxPopupForm = null;
		Color color;

		/// <summary>
		/// It is used to determine whether the editor was dropdaun.
		/// </summary>
		/// <param name="context"></param>
		/// <returns>If the editor is spojen forms editor in dropdown object, return tue, if not,vraci false.</returns>
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{
			if( context != null && context.Instance != null) 
			{  
				return UITypeEditorEditStyle.DropDown;   
			}  
			return base.GetEditStyle(context);
		}

		/// <summary>
		/// Paints the value of an object using the specified Graphics object.
		/// </summary>
		/// <param name="e">A PaintValueEventArgs  that indicates what to paint and where to paint it. </param>
		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e) 
		{  
			if(e.Value != null ) 
			{  
			    using (Brush brush = new SolidBrush((Color)e.Value))
			    {
				    e.Graphics.FillRectangle(brush, e.Bounds);   
			    }
			}  
		}      
		      
		/// <summary>
		/// It is used to determine whether a editor can be espojen object.
		/// </summary>
		/// <param name="context"></param>
		/// <returns>Return true, if editor can be spojen object, return false, if not.</returns>
		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

	
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
			IServiceProvider provider, object Value) 
		{
			// A null value starts the popup at Transparent.
			if (Value == null)
			{
				color = Color.Transparent;
			}
			else
			{
				color = (Color)Value;
			}

			edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));

			// The form is looked up by name at run time, so this assembly needs no reference to
			// the one that holds it.
			Type formType = Base.StiTypeFinder.GetType("Stimulsoft.Controls.StiColorBoxPopupForm");

            this.ColorBoxPopupForm = System.Activator.CreateInstance(formType,  new object[]{color, edSvc}) as System.Windows.Forms.Form;
			edSvc.DropDownControl(ColorBoxPopupForm);

			// The pick is read back from a public field named SelectedColor on the form after the
			// drop-down closes.
			FieldInfo info = formType.GetField("SelectedColor");
			object obj = info.GetValue(ColorBoxPopupForm);

			if (obj is Color)
			{
				return (Color)obj;
			}

			// If the field does not hold a Color, the starting colour is returned unchanged.
			return color;
		}
    }
}
