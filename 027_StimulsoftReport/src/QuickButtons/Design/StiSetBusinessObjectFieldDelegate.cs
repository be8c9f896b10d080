/*
 * Delegate taking a sender and plain EventArgs, with no extra event data.
 */
namespace Stimulsoft.Report.QuickButtons.Design
{
	public delegate void StiSetBusinessObjectFieldDelegate(object sender, System.EventArgs e);
}
