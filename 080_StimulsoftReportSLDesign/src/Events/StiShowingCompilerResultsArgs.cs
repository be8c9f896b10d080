/*
 * Carries the compiler's result messages to whatever handles showing them; the constructor is the
 * only place the field is set.
 */
using System;

namespace Stimulsoft.Report.SLDesign.Events
{
	public class StiShowingCompilerResultsArgs : EventArgs
	{	
		public readonly string[] Messages;

		public StiShowingCompilerResultsArgs(string[] messages)
		{
			Messages = messages;
		}
    }
}
