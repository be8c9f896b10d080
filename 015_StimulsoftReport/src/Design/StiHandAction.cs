/*
 * Distinguishes two hand-tool states in the designer, Hand (0) and HandMove (1), with HandMove as
 * the only alternative to the default.
 */
#region Using derictives
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes StiHandAction enum.
	/// </summary>
	public enum StiHandAction
	{
		Hand = 0,
		HandMove = 1
	}
}
