/*
 * Bit flags for which data transformation features are restricted: sorts, filters, actions and
 * priority. They combine with bitwise OR, for example Sorts | Filters = 0x3, and None is 0.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Stimulsoft.Report.Design
{
	[Flags]
	public enum StiDataTransformationRestrictions
	{
		None = 0x0,
		Sorts = 0x1,
		Filters = 0x2,
		Actions = 0x4,
		Priority = 0x8,
		/// <summary>
		/// An old name for the Priority bit 0x8, so a value holding either name tests true for
		/// both; EditorBrowsable hides it from IntelliSense.
		/// </summary>
		[Obsolete("This option is obsolete. It will be removed in next versions. Please use the option Priority instead.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[JsonIgnore]
		ActionsBeforeGrouping = 0x8
	}
}
