using System;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Marks a property of a component that the designers show in the component's context menu.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class StiShowInContextMenuAttribute : Attribute
	{
	}
}
