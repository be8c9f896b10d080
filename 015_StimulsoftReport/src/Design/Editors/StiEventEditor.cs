/*
 * Opens a modal editor for one report event, first recording an undo point in the report's
 * designer when one is attached.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Editors
{
	/// <summary>
	/// Shows the editor of a report event.
	/// </summary>
    public sealed class StiEventEditor
	{
		public static DialogResult EditEvent(StiReport report, StiEvent ev)
		{
			using (StiEventEditorForm dialog = new StiEventEditorForm(report, ev))
			{
				// With no report or no designer, the dialog still opens, just without an undo
				// point or an owner.
				if (report != null && report.Designer != null)
				{
					report.Designer.UndoRedoSave(StiLocalization.Get("FormTitles", "EventEditorForm"));
					report.Designer.AddOwnedForm(dialog);
				}

				return dialog.ShowDialog();
			}
		}
	}
}
