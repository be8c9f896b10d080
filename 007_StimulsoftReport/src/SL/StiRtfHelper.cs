#region Using
using Stimulsoft.Controls.SL.RichTextBoxControl;
#endregion

namespace Stimulsoft.Report.SL
{
	/// <summary>
	/// Has no members.
	/// </summary>
	public class StiRtfHelper
    {
    }
}
