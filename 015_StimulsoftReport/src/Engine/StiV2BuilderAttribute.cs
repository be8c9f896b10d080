using System;

namespace Stimulsoft.Report.Engine
{
	/// <summary>
	/// Names the builder that renders a component in the second report engine.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class StiV2BuilderAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets the type name of the builder.
		/// </summary>
		public string BuilderTypeName { get; }
		#endregion

		/// <summary>
		/// Creates a new instance of the StiV2BuilderAttribute class.
		/// </summary>
		public StiV2BuilderAttribute(string builderTypeName)
		{
			this.BuilderTypeName = builderTypeName;
		}

		/// <summary>
		/// Creates a new instance of the StiV2BuilderAttribute class.
		/// </summary>
		public StiV2BuilderAttribute(Type builderType)
		{
			this.BuilderTypeName = builderType.AssemblyQualifiedName;
		}
	}
}
