/*
 * Delegate taking a sender and plain EventArgs; its signature matches
 * StiSetBusinessObjectFieldDelegate, but the two are distinct types and cannot be assigned to each
 * other directly.
 */
namespace Stimulsoft.Report.QuickButtons.Design
{
	public delegate void StiSetFieldDelegate(object sender, System.EventArgs e);
}
