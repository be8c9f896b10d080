using System;

namespace Stimulsoft.Report.Painters
{
	/// <summary>
	/// Represents a attribute of painter object.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class StiXbapIndicatorTypePainterAttribute : Attribute
	{
		#region Properties
		/// <summary>
		/// Gets a type name of painter object.
		/// </summary>
		public string PainterTypeName
		{
			get
			{
				return this.painterTypeName;
			}
		}
		/// <summary>
		/// Stays empty only if no constructor assigns it; both constructors overwrite it, so a null
		/// argument to the string overload leaves null here.
		/// </summary>
		private string painterTypeName = string.Empty;
		#endregion

		/// <summary>
		/// Creates a new instance of the StiXbapIndicatorTypePainterAttribute class.
		/// </summary>
		public StiXbapIndicatorTypePainterAttribute(string painterTypeName)
		{
			this.painterTypeName = painterTypeName;
		}

		/// <summary>
		/// Creates a new instance of the StiXbapIndicatorTypePainterAttribute class.
		/// </summary>
		public StiXbapIndicatorTypePainterAttribute(Type painterType)
		{
			// Stores the assembly-qualified name so the painter can be resolved later from the
			// string alone; a null type throws NullReferenceException here.
			this.painterTypeName = painterType.AssemblyQualifiedName;
		}
	}
}
