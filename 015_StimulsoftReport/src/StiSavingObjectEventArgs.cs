using System;

namespace Stimulsoft.Report
{
	/// <summary>
	/// The data of the event that occurs before the designer saves the report: a handler that
	/// saves it itself sets Processed, and the designer then saves nothing.
	/// </summary>
	public class StiSavingObjectEventArgs: EventArgs
	{
		public StiSavingObjectEventArgs(bool saveAs, StiSaveEventSource eventSource)
		{
			SaveAs=saveAs;
			EventSource=eventSource;
		}

		/// <summary>
		/// Gets whether the report is saved under a new name.
		/// </summary>
		public bool SaveAs { get; }

		/// <summary>
		/// Gets what made the designer save the report.
		/// </summary>
		public StiSaveEventSource EventSource { get; }

		/// <summary>
		/// Gets or sets whether the handler saved the report.
		/// </summary>
		public bool Processed { get; set; }
	}
}
