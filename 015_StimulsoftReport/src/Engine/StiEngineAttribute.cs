using System;

namespace Stimulsoft.Report.Engine
{
	/// <summary>
	/// Says which report engine a property, an interface or a component belongs to; the designers
	/// show it only for reports of that engine version.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Property, Inherited = true)]
	public sealed class StiEngineAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets the engine version.
		/// </summary>
		public StiEngineVersion Version { get; }
		#endregion

		/// <summary>
		/// Creates a new instance of the StiEngineAttribute class.
		/// </summary>
		public StiEngineAttribute(StiEngineVersion version)
		{
			this.Version = version;
		}
	}
}
