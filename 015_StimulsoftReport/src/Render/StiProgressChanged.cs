/*
 * Declares the handler signature for progress-change events, taking a sender and
 * StiProgressChangedEventArgs.
 */
#region Using directives

using Stimulsoft.Report.Design;
using Stimulsoft.Report;
#endregion

namespace Stimulsoft.Report.Render
{
	public delegate void StiProgressChangedEventHandler(object sender, StiProgressChangedEventArgs e);
}
