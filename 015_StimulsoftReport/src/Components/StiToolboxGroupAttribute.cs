using System;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Marks a component that starts a new group in the designer's toolbox: a separator stands
	/// before its button.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class StiToolboxGroupAttribute : Attribute
	{
	}
}
