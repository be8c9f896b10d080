/*
 * Lists mutually exclusive quick-info display choices as plain sequential values from 0 to 6, not
 * as combinable flags.
 */
#region Using derictives
using System.Drawing.Design;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Design;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes the StiQuickInfoType enum.
	/// </summary>
	public enum StiQuickInfoType
	{
		/// <summary>
		/// None is 0, so it is the default for an unassigned value.
		/// </summary>
		None					= 0,
		ShowComponentsNames		= 1,
		ShowAliases				= 2,
		ShowFieldsOnly			= 3,
		ShowFields				= 4,
		ShowEvents				= 5,
		ShowContent				= 6,
	}
}
