/*
 * Callbacks through which a code editor receives the error and the text from opening or saving
 * report script.
 */
using System;

namespace Stimulsoft.Report.SLDesign
{
	public interface IStiReportCodeEditor
	{
		#region IStiReportCodeEditor.Methods
		void ApplyResultAfterOpenReportScript(Exception error, string result);
		void ApplyResultAfterSaveReportScript(Exception error, string result);
		#endregion
	}
}
