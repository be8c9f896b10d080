/*
 * Event data for submitting parameters, holding the table of control variables and a Processed
 * flag.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using System.Collections;

namespace Stimulsoft.Report.Viewer.Avalonia.Events
{
	public sealed class ParametersSubmitProcessingEventArgs : EventArgs
	{
		/// <summary>
		/// Keeps the caller's Hashtable reference, so handlers work on that same table.
		/// </summary>
		public Hashtable ControlVariables { get; }
		public bool Processed { get; set; }

		public ParametersSubmitProcessingEventArgs(
			object sender,
			Hashtable controlVariables)
		{
			ControlVariables = controlVariables;
		}
	}
}
