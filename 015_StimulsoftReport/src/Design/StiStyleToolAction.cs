/*
 * Tells a style tool whether to read a style (GetStyle, 0) or apply one (SetStyle, 1).
 */
#region Using derictives
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Controls;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes StiStyleToolAction enum.
	/// </summary>
	public enum StiStyleToolAction
	{
		/// <summary>
		/// GetStyle is 0, so it is the default of an unassigned field.
		/// </summary>
		GetStyle = 0,
		SetStyle = 1
	}
}
