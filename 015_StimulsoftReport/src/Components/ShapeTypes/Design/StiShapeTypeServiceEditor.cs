/*
 * Lets the property grid preview and pick a shape's type. PaintValue draws the current type as a
 * small picture inside the grid cell. EditValue drops down a list with one icon and entry per
 * registered shape-type service, preselecting the one whose class matches the current value. A
 * click closes the list. A new instance is created only when the chosen class differs, so an
 * unchanged choice keeps the existing object and its settings.
 */
#region StiShapeTypeServiceEditor Class

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Components.ShapeTypes.Design
{
	/// <summary>
	/// Defines a UITypeEditor for shape type service classes used by StiShape class.
	/// </summary>
	public class StiShapeTypeServiceEditor : UITypeEditor
	{
		public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e) 
		{
			// Insets the cell by 2 pixels at the top and left and shrinks it by 5, e.g. bounds
			// 20×16 at (0,0) give 15×11 at (2,2).
			Rectangle rect = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2,
				e.Bounds.Width - 5, e.Bounds.Height - 5);

			StiShapeTypeService serv = e.Value as StiShapeTypeService;
			if (serv == null) return;

			StiShape shape = e.Context != null ? e.Context.Instance as StiShape : null;
			// Skipped when Size is 0, since the scale 1f / shape.Size would be infinite; e.g. Size
			// 2 paints at a scale of 0.5.
			if (shape == null || shape.Size == 0) return;

			serv.Paint(e.Graphics, shape, rect, 1f / shape.Size);
		}

		public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context) 
		{
			return true;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}

			return base.GetEditStyle (context);
		}

		/// <summary>
		/// Kept in a field so OnDoubleClick, which only receives list events, can close the
		/// drop-down opened by EditValue.
		/// </summary>
		IWindowsFormsEditorService edSvc;

		internal void OnDoubleClick(object sender, EventArgs e)
		{
			edSvc.CloseDropDown();
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			StiShapeTypeService curServ = (StiShapeTypeService)Value;
		
			edSvc = (IWindowsFormsEditorService)
				provider.GetService(typeof(IWindowsFormsEditorService));
		
			StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiShapeTypeService));
        
			if (services.Count > 0)
			{
				ImageList il = new ImageList();
				il.ColorDepth = ColorDepth.Depth32Bit;
				il.ImageSize = new Size(16, 16);
				il.TransparentColor = Color.Magenta;
                
				StiListBox listBox = new StiListBox();
				listBox.BorderStyle = BorderStyle.None;
				listBox.ItemHeight = 19;
				// Fits every entry plus 20 pixels, e.g. 5 services give 19 × 5 + 20 = 115.
				listBox.Height = listBox.ItemHeight * services.Count + 20;
				listBox.Width = 200;
				listBox.ImageList = il;

				int selIndex = 0;
				int i = 0;
				foreach (StiShapeTypeService serv in services)
				{
					il.Images.Add(StiServiceBitmapAttribute.GetImage(serv.GetType()));
					listBox.Items.Add(serv);
					// Matched by class, not by reference; if nothing matches, the first entry
					// stays selected.
					if (serv != null && serv.GetType() == Value.GetType()) 
						selIndex = i;
					i++;
				}
				listBox.SelectedIndex = selIndex;

				listBox.DoubleClick += new EventHandler(OnDoubleClick);
				// Both events close the list, so a single click commits the choice.
				listBox.Click += new EventHandler(OnDoubleClick);

				edSvc.DropDownControl(listBox);

                // DropDownControl returns only after the list closes, so this reads the final
                // selection.
                if (Value.GetType() != listBox.Items[listBox.SelectedIndex].GetType())
                {
                    return StiActivator.CreateObject(listBox.Items[listBox.SelectedIndex].GetType());
                }
                else return Value;
			}
			return Value;
		}		
	}
}
#endregion
