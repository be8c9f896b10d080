using System;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Says whether a component or a designer tool is shown in the designer's toolbox.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class StiToolboxAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets a value which indicates whether the type is shown in the toolbox.
		/// </summary>
		public bool Enable { get; }
		#endregion

		/// <summary>
		/// Creates a new instance of the StiToolboxAttribute class.
		/// </summary>
		public StiToolboxAttribute(bool enable)
		{
			this.Enable = enable;
		}
	}
}
