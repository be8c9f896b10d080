using System;

namespace Stimulsoft.Report
{
	/// <summary>
	/// The data of the event that occurs before the designer opens a report: a handler that
	/// loads it itself sets Processed, and the designer then shows no open dialog.
	/// </summary>
	public class StiLoadingObjectEventArgs: EventArgs
	{
		/// <summary>
		/// Gets or sets whether the handler loaded the report.
		/// </summary>
		public bool Processed { get; set; }
	}
}
