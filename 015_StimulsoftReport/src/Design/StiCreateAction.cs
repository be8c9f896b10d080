/*
 * Distinguishes two steps of a creation action in the designer: creating a component (0) and
 * sizing it (1).
 */
#region Using derictives
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes StiCreateAction enum.
	/// </summary>
	public enum StiCreateAction
	{
		/// <summary>
		/// Being 0, CreateComponent is the default value of an unassigned field of this type.
		/// </summary>
		CreateComponent = 0,
		SizeComponent = 1
	}
}
