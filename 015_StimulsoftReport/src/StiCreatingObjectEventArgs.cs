using System;

namespace Stimulsoft.Report
{
	/// <summary>
	/// The data of the event that occurs before the designer creates a new report: a handler that
	/// creates it itself sets Processed.
	/// </summary>
	public class StiCreatingObjectEventArgs: EventArgs
	{
		/// <summary>
		/// Gets or sets whether the handler created the report.
		/// </summary>
		public bool Processed { get; set; }
	}
}
