/*
 * Lets a property grid show and edit an expression or string value. PaintValue draws a gradient
 * swatch with one image from the data builder's image list on it. EditValue works out the report:
 * from the edited component, or a series' parent, or the data source dictionary for data
 * parameters and calculated columns. It saves an undo step and opens the modal text editor in a
 * mode chosen by the kind of value. On OK it writes the text into an expression object in place,
 * or returns a plain string as the new value; otherwise it returns the value unchanged.
 */
#region StiExpressionEditor

#region Using

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiExpressionEditor : UITypeEditor
	{
		#region UITypeEditor Overrides
		public override void PaintValue(PaintValueEventArgs e)
		{
			if (e.Value != null)
			{			
				Rectangle r = e.Bounds;

				Graphics gr = e.Graphics;

				// The gradient runs at 45 degrees from white to gainsboro across the whole cell
				// and is disposed right after the fill.
				using (LinearGradientBrush brush =
					new LinearGradientBrush(r, Color.White, Color.Gainsboro, 45))
				{
					gr.FillRectangle(brush, r);
				}
			
				// The image is drawn two pixels smaller than the list's image size and centred in
				// the cell; e.g. 16x16 images in a 20x14 cell give w=h=14, x=r.X+3, y=r.Y+0.
				int w = Stimulsoft.Report.Dictionary.StiDataBuilder.Images.ImageSize.Width - 2;
				int h = Stimulsoft.Report.Dictionary.StiDataBuilder.Images.ImageSize.Height - 2;

				int x = r.X + (r.Width - w) / 2;
				int y = r.Y + (r.Height - h) / 2;

				Rectangle r2 = new Rectangle(x, y, w, h);

				gr.DrawImage(Stimulsoft.Report.Dictionary.StiDataBuilder.Images.Images[6], r2);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this object supports the painting of a representation of an object's value.
		/// </summary>
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Gets the editor style used by the EditValue method.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal style is used only when there is an instance to edit; with no context or
			// instance the base style is kept.
			if (context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.Modal;
			}
			return base.GetEditStyle(context);
		}

		/// <summary>
		/// Edits the specified value using the editor style indicated by the GetEditStyle method.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value) 
		{
			StiComponent sti = context.Instance as StiComponent;
			// A series is not a component, so its parent component supplies the report.
			if ((context.Instance is IStiSeries)) sti = ((IStiSeries)context.Instance).Parent;
			StiReport report = sti != null ? sti.Report : null;
			// The undo step is saved before the dialog opens, so it is recorded even if the user
			// cancels; nothing is saved when no report was found.
			if(report != null) report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Expression"));
			
			bool parameter = false;

			// For data parameters and calculated columns the report comes from the data source's
			// dictionary instead, and the code editor mode is used.
			if (context.Instance is StiDataParameter)
			{
				report = ((StiDataParameter)context.Instance).DataSource.Dictionary.Report;
				parameter = true;
			}
			if (context.Instance is StiCalcDataColumn)
			{
				report = ((StiCalcDataColumn)context.Instance).DataSource.Dictionary.Report;
				parameter = true;
			}
			
			if(Value != null)
			{
				if (parameter)
				{
					string expr = Value as string;
					if (StiTextEditor.EditText(report, ref expr, StiCodeEditorMode.EditorCode) == DialogResult.OK)
					{
						if (Value is StiExpression)
						{
							((StiExpression)Value).Value = expr;
						}
						else return expr;
					}
				}
				else
				{
					string expr = null;
					StiCodeEditorMode codeMode;

					// Expression objects are edited in expression mode, and any other value is
					// taken as a plain string in text mode.
					if (Value is StiExpression)
					{
						expr = ((StiExpression)Value).Value;
						codeMode = StiCodeEditorMode.EditorExpression;
					}
					else
					{
						expr = Value as string;
						codeMode = StiCodeEditorMode.EditorText;
					}

					if (StiTextEditor.EditText(report, ref expr, codeMode) == DialogResult.OK)
					{
						// An expression is changed in place and the same object is returned below,
						// while a string is replaced by returning the new text.
						if (Value is StiExpression)
						{
							((StiExpression)Value).Value = expr;
						}
						else return expr;
					}
				}
			}
			// Reached when Value is null, the dialog was not confirmed, or an expression was
			// changed in place.
			return Value;
		}
		#endregion

	}
}
#endregion
