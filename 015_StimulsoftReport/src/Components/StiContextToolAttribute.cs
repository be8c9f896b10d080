using System;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Names an interface whose context tool (a designer command of the component's context menu
	/// and tree) applies to the component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class StiContextToolAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets the interface type of the context tool.
		/// </summary>
		public Type Type { get; }
		#endregion

		/// <summary>
		/// Creates a new instance of the StiContextToolAttribute class.
		/// </summary>
		public StiContextToolAttribute(Type type)
		{
			this.Type = type;
		}
	}
}
