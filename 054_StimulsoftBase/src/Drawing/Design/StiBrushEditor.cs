/*
 * Lets a property grid switch a report brush between five kinds: empty, solid, hatch, gradient and
 * glare. It paints previews both in the value cell and in a drop-down list. EditValue stores the
 * incoming value and the editor service in fields, then opens an owner-drawn list box. Each row is
 * drawn by DrawBrushItem, and a click closes the list. The editor then returns either the original
 * brush or a new default brush of the chosen kind. The click and draw handlers read these fields,
 * so they only work after EditValue has set them.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Base.Drawing.Design
{
	public class StiBrushEditor : UITypeEditor 
	{
		/// <summary>
		/// Both fields are set at the start of each EditValue call and read by the list box event
		/// handlers while the drop-down is open.
		/// </summary>
		IWindowsFormsEditorService edSvc = null;  
		object brush = null;

		/// <summary>
		/// It is used to determine whether the editor was dropdaun.
		/// </summary>
		/// <param name="context"></param>
		/// <returns>If the editor is spojen forms editor in dropdown object, return tue, if not,vraci false.</returns>
		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{
			// The drop-down style is offered only when there is an object being edited; otherwise
			// the base editor's style is used.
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
				RectangleF rect = e.Bounds;
				// The value is cast with as, so a value that is not an StiBrush reaches GetBrush
				// as null. The GDI+ brush is disposed right after it fills the preview cell.
				using (Brush drawbrush = StiBrush.GetBrush(e.Value as StiBrush, rect))
				{
					e.Graphics.FillRectangle(drawbrush, e.Bounds);   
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

        internal void OnDoubleClick(object sender, EventArgs e) 
		{  
            // Closing the drop-down ends the blocking DropDownControl call in EditValue, which
            // then reads SelectedIndex.
            edSvc.CloseDropDown();
		}      		

		private void OnDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// The brush being edited is passed in so that the row of the matching kind shows its
			// real colors; the other rows show default samples.
			DrawBrushItem((StiBrush)brush, e);
		}


		public static void DrawBrushItem(StiBrush brush, System.Windows.Forms.DrawItemEventArgs e)
		{
			System.Drawing.Rectangle bounds = e.Bounds;

			// Only rows 0 to 4 map to brush kinds; any other index, or a row with no height, draws
			// nothing.
			if ((bounds.Height < 1) || (e.Index < 0) || (e.Index > 4)) return; 

			if ((e.State & DrawItemState.Selected) > 0)
			{
				// The selected row is drawn one pixel narrower.
				bounds.Width--;
			}

			
			StiControlPaint.DrawItem(e.Graphics, bounds, e.State, 
				SystemColors.Window, SystemColors.ControlText);

			// The swatch sits 2 pixels in from the row corner, is 19 wide and Height-5 tall; for
			// the 19-pixel rows set in EditValue that is 14 pixels.
			Rectangle rect = 
				new Rectangle(bounds.X + 2, bounds.Y + 2, 19, bounds.Height - 5);

			string title = string.Empty;
			switch(e.Index)
			{
				case 0:	//EmptyBrush
					using (Brush emptyBrush = new SolidBrush(Color.White))
					{
						e.Graphics.FillRectangle(emptyBrush, rect);
					}

					// A localized caption is used when the lookup returns one; otherwise the
					// English kind name is shown.
					if (Base.Localization.StiLocalization.Get("Report", "StiEmptyBrush") != null)
						title = Base.Localization.StiLocalization.Get("Report", "StiEmptyBrush");
					else 
						title = "EmptyBrush";
					break;

				case 1:	//SolidBrush
					StiSolidBrush solidBrush = brush as StiSolidBrush;
					if (solidBrush != null)
					{	//backcolor
						using (Brush b = new SolidBrush(solidBrush.Color))
							e.Graphics.FillRectangle(b, rect);
					}
					else
					{	//white color
						using (Brush b = new SolidBrush(Color.White))
							e.Graphics.FillRectangle(b, rect);
					}
				
					if (Base.Localization.StiLocalization.Get("Report", "StiSolidBrush") != null)
						title = Base.Localization.StiLocalization.Get("Report", "StiSolidBrush");
					else
						title = "SolidBrush";
					break;

				case 2:	//HatchBrush
					StiHatchBrush hatchBrush = brush as StiHatchBrush;
					if (hatchBrush != null)
					{	//back and for colors
						using (Brush b = new HatchBrush(hatchBrush.Style, hatchBrush.ForeColor, hatchBrush.BackColor))
							e.Graphics.FillRectangle(b, rect);
					}
					else
					{	//black and white colors
						using (Brush b = new HatchBrush(HatchStyle.BackwardDiagonal, Color.Black, Color.White))
							e.Graphics.FillRectangle(b, rect);
					}

					if (Base.Localization.StiLocalization.Get("Report", "StiHatchBrush") != null)
						title = Base.Localization.StiLocalization.Get("Report", "StiHatchBrush");
					else
						title = "HatchBrush";
					break;

				case 3:	//GradientBrush
					StiGradientBrush gradientBrush = brush as StiGradientBrush;
					if (gradientBrush != null)
					{	//start and end colors
						using (Brush b = new LinearGradientBrush(rect, 
							   gradientBrush.StartColor, gradientBrush.EndColor, (float)gradientBrush.Angle))
							e.Graphics.FillRectangle(b, rect);
					}
					else
					{	//black and white colors
						using (Brush b = new LinearGradientBrush(rect, Color.White, Color.Black, LinearGradientMode.Horizontal))
							e.Graphics.FillRectangle(b, rect);
					}

					if (Base.Localization.StiLocalization.Get("Report", "StiGradientBrush") != null)
						title = Base.Localization.StiLocalization.Get("Report", "StiGradientBrush");
					else
						title = "GradientBrush";
					break;
			
				case 4:	//GlareBrush
					StiGlareBrush glareBrush = brush as StiGlareBrush;
					if (glareBrush != null)
					{	//start and end colors
						using (LinearGradientBrush b = new LinearGradientBrush(rect, 
							   glareBrush.StartColor, glareBrush.EndColor, (float)glareBrush.Angle))
						{
							// The sigma-bell blend peaks at the Focus position along the gradient
							// and scales the peak by Scale. The fallback 0.5 and 1 put a
							// full-strength peak in the middle.
							b.SetSigmaBellShape(glareBrush.Focus, glareBrush.Scale);
							e.Graphics.FillRectangle(b, rect);
						}
					}
					else
					{	//black and white colors
						using (LinearGradientBrush b = new LinearGradientBrush(rect, 
							   Color.Black, Color.White, LinearGradientMode.Horizontal))
						{
							b.SetSigmaBellShape(0.5f, 1);
							e.Graphics.FillRectangle(b, rect);
						}
					}

					if (Base.Localization.StiLocalization.Get("Report", "StiGlareBrush") != null)
						title = Base.Localization.StiLocalization.Get("Report", "StiGlareBrush");
					else
						title = "GlareBrush";
					break;
			}
			
			e.Graphics.DrawRectangle(Pens.Black, rect);

			using (Font font = new Font("Arial", 8))
			using (StringFormat sf = new StringFormat())
			{
				sf.LineAlignment = StringAlignment.Center;
			
				sf.FormatFlags = StringFormatFlags.NoWrap;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				// The caption box starts at x = swatch width + 6 (25 for a 19-wide swatch), is 10
				// pixels high, and is trimmed with an ellipsis on one line.
				e.Graphics.DrawString(title, font, Brushes.Black,
					(RectangleF)new Rectangle(rect.Width + 6, bounds.Top + 4, bounds.Width - rect.Width - 6, 10), sf);
			}
		}
		
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
			// Kept in a field so that OnDrawItem can preview the current brush while the list is
			// open.
			brush = Value;

			edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));

			ListBox listbox = new System.Windows.Forms.ListBox();
			listbox.ItemHeight = 19;
			// Five rows of 19 pixels, 95 in all, so every kind is visible without scrolling.
			listbox.Height = listbox.ItemHeight * 5;
			listbox.Width = 100;
			listbox.BorderStyle = BorderStyle.None;
			// Owner drawing makes the list raise DrawItem, which routes every row through
			// DrawBrushItem.
			listbox.DrawMode = DrawMode.OwnerDrawVariable;

			listbox.Items.Add("EmptyBrush");
			listbox.Items.Add("SolidBrush");
			listbox.Items.Add("HatchBrush");
			listbox.Items.Add("GradientBrush");
			listbox.Items.Add("GlareBrush");

			// The row for the current brush kind is preselected. A value that matches none of the
			// five kinds leaves SelectedIndex at -1.
			if (Value is StiEmptyBrush)
			{
				listbox.SelectedIndex = 0;
			}
			else if (Value is StiSolidBrush)
			{
				listbox.SelectedIndex = 1;
			}
			else if (Value is StiHatchBrush)
			{
				listbox.SelectedIndex = 2;
			}
			else if (Value is StiGradientBrush)
			{
				listbox.SelectedIndex = 3;
			}
			else if (Value is StiGlareBrush)
			{
				listbox.SelectedIndex = 4;
			}

			listbox.DoubleClick += new EventHandler(OnDoubleClick);
			// Click is wired to the same handler as DoubleClick, so a single click both selects a
			// row and closes the list.
			listbox.Click += new EventHandler(OnDoubleClick);
			listbox.DrawItem += new DrawItemEventHandler(this.OnDrawItem);

			// This call blocks until the drop-down is closed.
			edSvc.DropDownControl(listbox);
			
			// Picking the same kind returns the original object with its settings; picking another
			// kind returns a new brush with default colors.
			switch(listbox.SelectedIndex)
			{
				case 0:
					if (brush is StiEmptyBrush)
						return brush;
					else
						return new StiEmptyBrush();

				case 1:
					if (brush is StiSolidBrush)
						return brush;
					else
						return new StiSolidBrush(Color.White);

				case 2:
					if (brush is StiHatchBrush)
						return brush;
					else
						return new StiHatchBrush(HatchStyle.BackwardDiagonal, Color.Black, Color.White);

				case 3:
					if (brush is StiGradientBrush)
						return brush;
					else
						return new StiGradientBrush(Color.White, Color.Black, 0);

				// Index 4 lands here, and so does -1 when nothing was selected, so in that case a
				// new glare brush is returned.
				default:
					if (brush is StiGlareBrush)
						return brush;
					else
						return new StiGlareBrush(Color.Black, Color.White, 0, 0.5f, 1f);
			}
		}
	}
}
