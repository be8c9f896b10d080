/*
 * Edits a component's filters by showing the band form at its filters tab as a modal dialog. When
 * the component has a report with a designer, it first saves an undo step and makes the form owned
 * by the designer. After the dialog closes, the component's filter collection is returned as the
 * property value whatever the dialog result.
 */
#region StiFiltersCollectionEditor

#region Using

using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Design;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;

#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiFiltersCollectionEditor : UITypeEditor
	{
		#region UITypeEditor Overrides
		/// <summary>
		/// Gets the editor style used by the EditValue method.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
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

			// The form is disposed when the using block ends, after the dialog has closed and the
			// filters have been read.
			using (StiBandForm form = new StiBandForm(sti, StiDataSelectionControl.StartTab.Filters))
			{
				if (sti != null && sti.Report != null && sti.Report.Designer != null)
				{
					sti.Report.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Filters"));
					sti.Report.Designer.AddOwnedForm(form);
				}

				form.ShowDialog();

			    // The dialog result is not checked, so the component's Filters collection is
			    // returned after OK or Cancel alike.
			    return ((IStiFilter)sti).Filters;
			}
		}
		#endregion		
	}
}
#endregion
